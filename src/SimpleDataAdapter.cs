using Android.Content;
using Android.Views;
using Android.Widget;

namespace DrasaVan
{
	public class SimpleDataAdapter : BaseAdapter
	{
		private List<SimpleData> _dataSource;
		private Context _context;

		public SimpleDataAdapter(List<SimpleData> dataSource, Context context, bool unused)
		{
			_dataSource = dataSource;
			_context = context;
		}

		public override int Count => _dataSource.Count;

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			return new TextView(_context) { Text = _dataSource[position].Title };
		}
	}
}
