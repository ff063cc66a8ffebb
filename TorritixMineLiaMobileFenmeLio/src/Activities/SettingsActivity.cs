/*
 * Shows the settings screen with two actions. One row toggles downloading publications only over
 * Wi-Fi and writes the choice straight into the application settings. The other row asks for
 * confirmation, then wipes the app's data behind a progress dialog and restarts at SplashScreen.
 * On phones the text in both rows is resized recursively.
 */
#region Using Directives
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Torritix.MineLia.Mobile.FenmeLio.Utils;
using System.Timers;
using Torritix.MineLia.Mobile.Services.Utils;
using Android.Runtime;
using Android.Graphics;
using Android.Renderscripts;
using Android.Graphics.Drawables;
using System.Threading.Tasks;

#endregion


namespace Torritix.MineLia.Mobile.FenmeLio.Activities
{
    [Activity(Label = "My Activity", Theme = "@style/TorriTix.Theme.Light")]
    public class SettingsActivity : BaseActionBarActivity
    {
        protected override int ContentViewId
        {
            get { return Resource.Layout.settings; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

			LinearLayout llRemoveAllPersonalData = FindViewById<LinearLayout> (Resource.Id.llRemoveAllPersonalData);
			llRemoveAllPersonalData.Click += delegate {

				AlertDialog dlg = new AlertDialog.Builder(this)
					.SetTitle("Remove Application Data")
					.SetMessage("This action will remove all personal data in this app. Are you sure you want to clear the data?")
					.SetPositiveButton("Remove", async (object sender, DialogClickEventArgs args) => {                        
						
						CleanUpApp ();
					})					
                    .SetCancelable(true)
					.Create();

				dlg.Show ();
			};

			CheckBox cbWifiOnly = FindViewById<CheckBox> (Resource.Id.cbDownloadPublicationsWifiOnly);
			cbWifiOnly.Checked = Factory.Configuration.ApplicationSettings.DownloadIssueOnWifi;

			LinearLayout llDownloadWifiOnly = FindViewById<LinearLayout> (Resource.Id.llDownloadPublicationsWifiOnly);
			// The whole row is the click target, so the checkbox is flipped by hand and the new
			// value is written to DownloadIssueOnWifi at once; there is no separate save step.
			llDownloadWifiOnly.Click += delegate {
				cbWifiOnly.Checked = !cbWifiOnly.Checked;
				Factory.Configuration.ApplicationSettings.DownloadIssueOnWifi = cbWifiOnly.Checked;
			};

            if (this.IsPhone())
            {
                int textSize = this.ConvertToPixels(5);

                SetTextSize(llRemoveAllPersonalData, textSize);
                SetTextSize(llDownloadWifiOnly, textSize);
            }
        }

		private async Task CleanUpApp ()
		{
			var progress = new AlertDialog.Builder(this)
				.SetTitle("Removing Application Data")
				.SetMessage("Operation in progress...")
				.Create ();
			
			progress.Show ();

			// The clearing runs on a thread-pool task so the UI thread stays free to draw the
			// progress dialog; Factory.Reset runs last, after the router, database and preferences
			// have been cleared.
			await Task.Factory.StartNew(() => {
				AppRouter.Clear();
				Factory.Administration.CleanDb();
				Factory.Preferences.Clear();
				Factory.Reset();

				return true;
			});
			
			progress.Dismiss ();		

			var intent = new ActivityIntent (this, typeof(SplashScreen));
			intent.Start ();
		}

        /// <summary>
        /// Recurses only into nested LinearLayouts, so views inside any other container type keep
        /// their size; CheckBox derives from TextView, so the Wi-Fi checkbox is resized too.
        /// </summary>
        private void SetTextSize(LinearLayout rootElement, int textSize)
        {
            for (int i = 0; i < rootElement.ChildCount; i++)
            {
                var view = rootElement.GetChildAt(i);
                if (view is TextView)
                {
                    ((rootElement.GetChildAt(i) as TextView)).TextSize = textSize;
                }
                else if (view is LinearLayout)
                {
                    SetTextSize(view as LinearLayout, textSize);
                }
            }
        }
    }
}
