/*
 * Runs caller-supplied work on a background task while a loading overlay is shown on the UI
 * thread, hiding the overlay when the work ends or throws. The overlay is looked up in
 * SetContentView, so a subclass must call SetContentView before RefreshData.
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.Support.V7.App;
using Android.Util;
using Java.Lang;
using Android.Views.InputMethods;

using Newtonsoft.Json;


namespace DrasaVan
{
	[Activity (Label = "BaseActivity")]			
	public class BaseActivity : ActionBarActivity
	{
		private RelativeLayout _layout;
	
	
		public Task RefreshData(Action a)
		{
			// Paired with the toggle in finally: one show before the work starts and one hide
			// after it, even when the delegate throws.
			toggleLoading();
			return Task.Factory.StartNew(()=>{ 
				try { a(); }
				finally { toggleLoading(); }});
		} 
		
		
		public Task<T> RefreshData<T>(Func<T> a)
		{
			toggleLoading();
			return Task.Factory.StartNew(()=>{
				try { return a(); }
				finally { toggleLoading(); }
			});
		} 
		
		/// <summary>
		/// Flips between Visible and Invisible only; an overlay set to Gone is left unchanged.
		/// </summary>
		private void toggleLoading()
		{
			RunOnUiThread(()=> {
				if(_layout.Visibility == ViewStates.Invisible)
				{
					_layout.Visibility = ViewStates.Visible;
					return;
				}
				
				if(_layout.Visibility == ViewStates.Visible)
				{
					_layout.Visibility = ViewStates.Invisible;
					return;
				}
			});
		}
		
		public override void SetContentView (int layoutResID)
		{
			base.SetContentView (layoutResID);
			_layout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
		}
		
		
	}
}
