/*
 * Login screen for waiters. OnStart loads the server address from shared preferences into
 * SRMenuService, and OnResume fetches the waiter list to fill the spinner. A click hashes the
 * password and asks the server to confirm the chosen waiter. On a match it stores the waiter id
 * globally and moves on to the dashboard. If the connection fails, a dialog offers Retry, Exit or
 * Settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Text;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using Newtonsoft.Json;

namespace DrasaVan
{
	[Activity (Label = "DrasaVan", MainLauncher = true, Icon = "@drawable/icon", Theme = "@style/SrTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class MainActivity : BaseActivity
	{
		private Button _authBtn;
		private EditText _passTxt;
		private Spinner _waitersSpinner;
		private List<Waiter> _waiterDs;
	
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			SetContentView (Resource.Layout.Main);			
			_authBtn = FindViewById<Button>(Resource.Id.authBtn);
			_passTxt = FindViewById<EditText>(Resource.Id.passTxt);
			_waitersSpinner = FindViewById<Spinner>(Resource.Id.waitersSpinner);
			
			Drawable drawable;
			if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop) {
				drawable =  this.Resources.GetDrawable(Resource.Drawable.common_signin_btn_dark_text_default);
			} else {
				drawable = this.Resources.GetDrawable(Resource.Drawable.common_signin_btn_dark_text_normal); 
			}
			 
			_authBtn.SetBackgroundDrawable(drawable);

			_authBtn.Click += authBtnClick;
		}

		protected override void OnStart ()
		{
			base.OnStart ();
			var prefs = GetSharedPreferences ("waiterApp", FileCreationMode.Private);
			SRMenuService.BaseUri = prefs.GetString("serveruri", "http://");
		}
		
		private void authBtnClick(Object sender, System.EventArgs e)
		{
			// Also guards the index below, since there is nothing to pick before the list has
			// loaded.
			if(_waiterDs == null || _waiterDs.Count == 0)
			{
				return;
			}
		
			// The spinner position maps straight onto _waiterDs because the adapter is built from
			// this list in the same order.
			Waiter currWaiter = _waiterDs[_waitersSpinner.SelectedItemPosition];
			string pass = getSHA(_passTxt.Text);

			// The continuation runs on the context captured in this click handler, so it can raise
			// toasts and start activities directly.
			RefreshData<ResponseData<Waiter>>(()=>{ return SRMenuService.GetInstance().GetMethod<Waiter>(String.Format("Waiters/{0}/{1}", currWaiter.Id, pass)); })
				.ContinueWith((t) => {
					if(t.Exception != null)
					{
						Toast.MakeText(this, t.Exception.Message, ToastLength.Short).Show();
						return;
					}
					// A null Data is treated as rejected credentials.
					if(t.Result.Data == null)
					{
						RunOnUiThread(()=>{ 
							Toast.MakeText(this, "Acces Denied", ToastLength.Short).Show(); 
						});
						return;
					}
					// Navigation happens only when the returned id matches the selected waiter;
					// otherwise the click does nothing. Finish keeps the login screen out of the
					// back stack.
					if(currWaiter.Id == t.Result.Data.Id)
					{
						GlobalData.WaiterId = currWaiter.Id;
						
						Intent intent = new Intent(this, typeof(DashActivity));
	    				StartActivity(intent);
	    				this.Finish();
						
					}
				},TaskScheduler.FromCurrentSynchronizationContext());
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			GetDataFromServer();
		}
		
		private void GetDataFromServer()
		{
			try
			{
				var serviceInstance = SRMenuService.GetInstance();
				// This synchronous check is what the catch below handles. Failures inside the
				// background fetch arrive through t.Exception instead.
				bool isServiceOn = serviceInstance.GetCurrMethod<bool>("IsServiceOn");
				if (!isServiceOn)
					return;

                RefreshData<ResponseData<List<Waiter>>>(() => { return serviceInstance.GetMethod<List<Waiter>>("Waiters"); })
					.ContinueWith ((t) => {
						if(t.Exception != null)
						{
							RunOnUiThread (()=>{
								Toast.MakeText(this, t.Exception.Message, ToastLength.Short).Show(); 							
							});
							return;
						}
						_waiterDs = t.Result.Data;
				
					// Each entry's title is the first name and last name joined by a space, e.g.
					// "Ana Diaz".
					_waitersSpinner.Adapter = new SimpleDataAdapter(_waiterDs.ConvertAll(o => new SimpleData { Title = o.Name+" "+o.LastName}), this, false);
				}, TaskScheduler.FromCurrentSynchronizationContext());
			
			}
			catch(System.Net.WebException e)
			{
				AlertDialog dialog;
				// The builder is disposed once Create returns; the dialog itself remains usable.
				using (var builder = new AlertDialog.Builder(this))
				{
					builder.SetTitle ("Could not connect to Bluebay Network");
	                builder.SetMessage("Please connect to network and retry " + e.Message);
					// Null handlers are registered here and real Click handlers attached after
					// Show, because GetButton returns the buttons only once the dialog is shown.
					builder.SetPositiveButton("Retry", (System.EventHandler<DialogClickEventArgs>)null);
	                builder.SetNegativeButton("Exit", (System.EventHandler<DialogClickEventArgs>)null);
					builder.SetNeutralButton("Settings", (System.EventHandler<DialogClickEventArgs>)null);
					dialog = builder.Create();
				}
					
				dialog.Show ();
	                Button b = dialog.GetButton((int)DialogButtonType.Positive);
	                Button n = dialog.GetButton((int)DialogButtonType.Negative);
	                Button neutral = dialog.GetButton((int)DialogButtonType.Neutral);
	                
	                // Opens settings without dismissing the dialog.
	                neutral.Click +=  (sender, ex) => {
	                	Intent intent = new Intent(this, typeof(SettingsActivity));
	    				StartActivity(intent);
					};
	                // Retrying can show a fresh dialog if the connection fails again.
	                b.Click += (sender, ex) => {
	                	dialog.Dismiss();
	                    GetDataFromServer();
					};
	                
					// Sends the user to the home screen without finishing this activity.
					n.Click += (sender, ex) => {
						Intent intent = new Intent(Intent.ActionMain);
            			intent.AddCategory(Intent.CategoryHome);
            			intent.AddFlags(ActivityFlags.NewTask);
            			StartActivity(intent);
					};
					
			}
		}
		
		private string getSHA(string str)
		{
			SHA256Managed crypt = new SHA256Managed();
		   	// Encoding.ASCII turns non-ASCII characters into '?', so such passwords hash as if
		   	// those characters were '?'.
		   	byte[] bytes = crypt.ComputeHash(Encoding.ASCII.GetBytes(str));
		   	
		    StringBuilder builder = new StringBuilder();
		    foreach (byte val in bytes)
		    {
		        // Two lowercase hex digits per byte, so the 32-byte digest becomes a 64-character
		        // string.
		        builder.Append(val.ToString("x2"));
		    }
		    
		    return builder.ToString();
	
		}
	}
}
