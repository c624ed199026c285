/*
 * Fetches JSON from the menu server by appending a route name to the static BaseUri and
 * deserializing the UTF-8 reply with Newtonsoft.Json; GetMethod expects the payload under a Data
 * property.
 */
using System.Net;
using System.Text;

using Newtonsoft.Json;

namespace DrasaVan
{
	public class SRMenuService
	{
		private static SRMenuService _instance;

		public static string BaseUri { get; set; }

		public static SRMenuService GetInstance() => _instance ??= new SRMenuService();

		public T GetCurrMethod<T>(string method)
		{
			using var client = new WebClient { Encoding = Encoding.UTF8 };
			return JsonConvert.DeserializeObject<T>(client.DownloadString(BaseUri + method));
		}

		public ResponseData<T> GetMethod<T>(string method) => GetCurrMethod<ResponseData<T>>(method);
	}
}
