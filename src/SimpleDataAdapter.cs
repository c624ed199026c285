/*
 * Feeds a list of SimpleData to a list widget, making a fresh TextView holding the item's Title on
 * every GetView call instead of reusing convertView.
 */
using Android.Content;
using Android.Views;
using Android.Widget;

namespace DrasaVan
{
	public class SimpleDataAdapter(List<SimpleData> dataSource, Context context, bool unused) : BaseAdapter
	{
		public override int Count => dataSource.Count;

		public override View GetView(int position, View convertView, ViewGroup parent) => new TextView(context) { Text = dataSource[position].Title };
	}
}
