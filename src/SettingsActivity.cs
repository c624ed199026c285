using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

namespace DrasaVan
{
	[Activity (Label = "Settings", Theme = "@style/SrTheme")]
	public class SettingsActivity : Activity
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			SetContentView (Resource.Layout.Settings);
			var prefs = GetSharedPreferences ("waiterApp", FileCreationMode.Private);
			var serverUriTxt = FindViewById<EditText>(Resource.Id.serverUriTxt);
			// The bare scheme is shown only when no address has been saved yet.
			serverUriTxt.Text = prefs.GetString("serveruri", "http://");

			FindViewById<Button>(Resource.Id.saveBtn).Click += (sender, e) => {
				// This uses the same file and key as the read above, so the next visit shows this
				// address.
				prefs.Edit().PutString("serveruri", serverUriTxt.Text).Apply();
				Finish();
			};
		}
	}
}
