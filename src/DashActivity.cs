/*
 * Shows the server's tables as a vertical list each time the activity comes to the front, and
 * toasts a table's name and waiter when a row is tapped. On resume it passes the Tables route call
 * to RefreshData, then builds a fresh TableBoAdapter from the reply; a failed request only shows
 * the error message in a toast.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Widget;

namespace DrasaVan
{
	[Activity (Label = "DashActivity", Theme = "@style/SrTheme")]
	public class DashActivity : BaseActivity
	{
		private RecyclerView _tablesView;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.Dash);
			_tablesView = FindViewById<RecyclerView>(Resource.Id.tablesView);
			_tablesView.SetLayoutManager(new LinearLayoutManager(this));
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			RefreshData<ResponseData<List<TableBo>>>(() => SRMenuService.GetInstance().GetMethod<List<TableBo>>("Tables"))
				.ContinueWith((t) => {
					if(t.Exception != null)
					{
						Toast.MakeText(this, t.Exception.Message, ToastLength.Short).Show();
						return;
					}
					var adapter = new TableBoAdapter(t.Result.Data, this, _tablesView);
					adapter.ItemClicked += (sender, e) => {
						// A free table has no Waiter, so the toast holds only the table name; a
						// taken one appends ": " and the waiter's first and last name.
						string waiter = e.Waiter == null ? "" : ": " + e.Waiter.Name + " " + e.Waiter.LastName;
						Toast.MakeText(this, "მაგიდა - " + e.Table.Name + waiter, ToastLength.Short).Show();
					};
					_tablesView.SetAdapter(adapter);
				}, TaskScheduler.FromCurrentSynchronizationContext());
		}
	}
}
