/*
 * Launch activity that makes sure storage and phone-state permissions are granted, then prepares
 * logging, the files directory, the database, the router and the view-model factory. After that it
 * runs the initial-load model on a separately started task. Control flows OnCreate, then
 * HasRequiredPermissions, then Bootstrap, then InitApp, then model.BootStrap. When permissions are
 * missing, the flow resumes from OnRequestPermissionsResult instead. InitApp must finish before
 * model.BootStrap, because it creates the model and subscribes OnStatusChanged. That handler
 * reacts to migration, error and Stop events, and on Stop records load timing and navigates to a
 * title grid or an issue grid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Gms.Common;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.ViewModels;
using Torritix.MineLia.Mobile.Services.Utils;
using SQLite;
using Torritix.MineLia.Mobile.FenmeLio.Utils;
using Android.Support.V4.App;
using Android.Support.V4.Content;

namespace Torritix.MineLia.Mobile.FenmeLio.Activities
{
    [Activity(MainLauncher = true,
        ScreenOrientation = ScreenOrientation.Portrait,
        Theme = "@style/TorriTix.Theme.Splash",
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class SplashScreen : ActivityBase, ActivityCompat.IOnRequestPermissionsResultCallback
    {
        /// <summary>
        /// Created in InitApp. It stays null if InitApp throws, which is why Bootstrap returns
        /// before starting the model in that case.
        /// </summary>
        InitialLoadViewModel model;
        /// <summary>
        /// Set when a migration message arrives and read on Stop to decide whether the title list
        /// is force-refreshed before navigating.
        /// </summary>
        bool isAppMigrated = false;
        /// <summary>
        /// Passed to RequestPermissions and compared in OnRequestPermissionsResult so only this
        /// request's callback triggers bootstrap.
        /// </summary>
        const int PERMISSION_REQUEST_CODE = 100;
        DateTime timeStarted;
        DateTime timeLoaded;

        protected override async void OnCreate(Bundle bundle)	    
        {
            // On phones this replaces the Portrait orientation from the Activity attribute with
            // Unspecified.
            SetRequestedOrientation();
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Splash);

            // Taken before the permission check, so any time the user spends in the permission
            // prompt is counted in LastLoadingTime.
            timeStarted = DateTime.UtcNow;
            // When permissions are missing, a request is made and bootstrap waits for
            // OnRequestPermissionsResult.
            if(HasRequiredPermissions())
            {
                await Bootstrap();
            }			
        }

        /// <summary>
        /// If InitApp throws, only a toast is shown and model.BootStrap is not called.
        /// </summary>
        private Task Bootstrap()
        {
            try
            {
                InitApp();
            }
            catch(Exception e)
            {
                Toast.MakeText(this, e.Message, ToastLength.Long).Show();
                // Returns an already completed task so the awaiting OnCreate simply continues.
                return Task.FromResult(0);
            }
            // The model runs on its own task, so its status events can arrive off the UI thread.
            // OnStatusChanged therefore wraps UI work in RunOnUiThread.
            return Task.Factory.StartNew( () => 
            {
                model.BootStrap();
            });
        }

        public void InitApp()
        {
            // The registration service only starts when Play Services report success. Otherwise
            // the check shows a toast and may call Finish, but the rest of InitApp still runs.
            if (IsPlayServicesAvailable())
            {
                var intent = new Intent(this, typeof(RegistrationIntentService));
                StartService(intent);            
            }

            Factory.Loger.Init();
            // Publishes the same singletons through the static facade. The push listener service
            // checks this facade and sets it up itself when it is still null.
            FactoryFacade.Factory = ServiceFactory.Instance;
            FactoryFacade.LogerFactory = LogerFactory.Instance;


            ContextWrapper cw = new ContextWrapper(Android.App.Application.Context);
            // Points the factory at the app's private files directory before the issues directory
            // and database steps below read from it.
            Factory.FilesDir = cw.FilesDir.AbsolutePath;
            if (!System.IO.Directory.Exists(Factory.Storage.IssuesRootDirectory))
            {
                System.IO.Directory.CreateDirectory(Factory.Storage.IssuesRootDirectory);
            }

            // The database and the static services are set up before analytics and before the
            // model is created.
            EnsureDatabaseExists();
            InitStaticServices();
            FactoryFacade.Factory.Analytics.Initialize(Android.App.Application.Context);
            FactoryFacade.Factory.Analytics.TrackItem(AnalyticEvents.ApplicationOpened.ToString());
            FactoryFacade.Factory.Loger.Flush();

            // The model is created and subscribed last, before Bootstrap starts it, so no status
            // event is raised before the handler is attached.
            model = ViewModelFactory.CreateInitLoadModel();
            model.OnStatusChanged += OnStatusChanged;
          }

        private void EnsureDatabaseExists()
        {
            // Opening the connection creates the database file at Factory.DatabasePath if it is
            // absent. Path.Combine with a single element returns that path unchanged. The second
            // argument is sqlite-net's store-DateTime-as-ticks flag.
            var connection = new SQLite.SQLiteConnection(
                System.IO.Path.Combine(new string[] { Factory.DatabasePath }), true);
            connection.Commit();
            connection.Close();
        }

        private bool HasRequiredPermissions()
        {
            try 
            {
                // Collects the permissions still denied. Any entry causes a request and a false
                // return.
                var permissionsList = new List<String> ();
                if (ContextCompat.CheckSelfPermission (this, Android.Manifest.Permission.WriteExternalStorage) == 
                    Permission.Denied) {
                    permissionsList.Add (Android.Manifest.Permission.WriteExternalStorage);
                }

                var phoneStatePermissionResult = ContextCompat.CheckSelfPermission (this, Android.Manifest.Permission.ReadPhoneState);
                if (phoneStatePermissionResult == Permission.Denied) {
                    permissionsList.Add (Android.Manifest.Permission.ReadPhoneState);
                }

                if (phoneStatePermissionResult == Permission.Denied) {
                    permissionsList.Add(Android.Manifest.Permission.WriteExternalStorage);
                }

                // RequestPermissions does not block; the answer comes back through
                // OnRequestPermissionsResult with PERMISSION_REQUEST_CODE.
                if (permissionsList.Count > 0) {
                    ActivityCompat.RequestPermissions (this, permissionsList.ToArray(), PERMISSION_REQUEST_CODE);
                    return false;
                } 

                return true;
            }
            catch 
            {
                // An exception counts as not granted. If it happens before the request is made, no
                // callback follows and bootstrap does not start from OnCreate.
                return false;
            }
        }
        private void InitStaticServices()
		{
            // The router is created here and read through ActivityBase.AppRouter, so this must
            // happen before any navigation in OnStatusChanged.
            TorritixApp.AppRouter = MWRouterMonoDroid.Create();
            StringProviderAndroid sp = new StringProviderAndroid(TorritixApp.Context);
            ViewModelFactory.Init(Factory, sp);

        }

        /// <summary>
        /// Handles progress events from the initial load model. A migration sets a flag so the
        /// title list is force-refreshed, errors show a dialog that closes the activity, and
        /// Stop records timing and navigates.
        /// </summary>
        private async void OnStatusChanged(object sender, LoadEventStatusChangeArgs e)
        {
            // Event types other than migration, the two error types and Stop are ignored.
            if(e.Type == LoadStatusChangeType.MigrationInfoMessage)
            {
                isAppMigrated = true;
                //Migrated successfully!
                RunOnUiThread(() =>
                {
                    Toast.MakeText(this, e.Message, ToastLength.Long).Show();
                });
            }
            else if(e.Type == LoadStatusChangeType.ApplicationServicesError || e.Type == LoadStatusChangeType.InvalidVersion)
            {
                // Service errors and an invalid version both show a dialog whose dismissal
                // finishes the splash activity.
                RunOnUiThread(() =>
                {
                    ConfirmCloseDialog(e.Message);
                });
            }
            else if(e.Type == LoadStatusChangeType.Stop)
            {
                	           
				timeLoaded = DateTime.UtcNow;

				Factory.Preferences.LastStartTime = timeLoaded;
				// Elapsed time is truncated to whole seconds. For example, a gap of 7.9 seconds is
				// stored as 7.
				Factory.Preferences.LastLoadingTime = (int)(timeLoaded - timeStarted).TotalSeconds;

                // Copies any push extras from the launching intent into shared preferences on the
                // UI thread.
                RunOnUiThread(() =>
                {
                    CheckForPushMessages();
                });

                MWNavItem vm = null;
                // Multi-title apps open the title grid. Otherwise the issue grid for
                // model.FirstTitle opens directly.
                if (model.IsMultiTitleApp)
                {
                    TitleListViewModel titlesListVM = new TitleListViewModel(Factory);
                    if (isAppMigrated)
                    {
                        // Awaited before GoTo, so after a migration the grid opens with the
                        // refreshed title list.
                        await titlesListVM.ForceRefresh();
                    }
                    vm = new MWNavItem(Screens.TitleGrid, titlesListVM, false);
                    AppRouter.GoTo(vm, false, this);
                }
                else
                {
                    BaseIssueGridViewModel igvm = ViewModelFactory.IssueGridViewModelForTitle(model.FirstTitle, false);
                    vm = new MWNavItem(Screens.IssueGrid, igvm, false);
                    AppRouter.GoTo(vm, false, this);
                }

            }
        }

        public void CheckForPushMessages()
        {
            // These extras are set by the push service's notification intents. Both values are
            // stored only when a message type is present.
            var messageType = this.Intent.GetStringExtra(ConstKeys.GCM_MESSAGE_TYPE);
            if (!string.IsNullOrEmpty(messageType))
            {
                Factory.SharedPreferences.SetString(ConstKeys.GCM_MESSAGE_TYPE, messageType);
                string messageContent = this.Intent.GetStringExtra(ConstKeys.GCM_MESSAGE_CONTENT);
                Factory.SharedPreferences.SetString(ConstKeys.GCM_MESSAGE_CONTENT, messageContent);
            }
        }


        private void ConfirmCloseDialog(string Message)
        {
            // Dismissing this dialog finishes the splash activity.
            Dialog dlg = (Dialog)UIHelpers.CreateAlertDialog(this, Message, this.Resources.GetString(Resource.String.Ok));
            dlg.DismissEvent += (object sender, EventArgs evt) =>
            {
                Finish();
            };
            dlg.Show();
        }

        public bool IsPlayServicesAvailable()
        {
            int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            // Three outcomes are possible. Success returns true. A user-resolvable error shows its
            // error string and returns false. Any other code shows an unsupported-device toast,
            // finishes the activity and returns false.
            if (resultCode != ConnectionResult.Success)
            {
                if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                {
                    Toast.MakeText(this, GoogleApiAvailability.Instance.GetErrorString(resultCode), ToastLength.Long).Show();
                }
                else
                {
                    Toast.MakeText(this, "Sorry, this device is not supported", ToastLength.Long).Show();
                    Finish();
                }
                return false;
            }
            else
            {
                return true;
            }
        }



        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, 
            [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            if (requestCode == PERMISSION_REQUEST_CODE) 
            {
                // A permission counts as held if it is already granted or if this result grants
                // it.
                bool hasStorageAccess = HasPermission(Android.Manifest.Permission.WriteExternalStorage)
                                         || IsPermissionApproved(Android.Manifest.Permission.WriteExternalStorage, permissions, grantResults);
                bool hasPhoneAcess = HasPermission(Android.Manifest.Permission.ReadPhoneState)
                                     || IsPermissionApproved(Android.Manifest.Permission.ReadPhoneState, permissions, grantResults);
                if (!hasStorageAccess || !hasPhoneAcess) 
                {
					// The confirmation action calls HasRequiredPermissions again, which
					// re-requests what is still denied. Its return value is dropped, so bootstrap
					// only starts from a later callback that reports both permissions.
					ConfirmAction(()=>{HasRequiredPermissions();}, "Cannot continue without the storage and phone state permission", "YES");
                }
                else
                {
                    // Bootstrap runs on the UI thread, and the model work then continues on its
                    // own task.
                    this.RunOnUiThread(()=>{ Bootstrap(); });
                }
            }
        }

        private bool IsPermissionApproved(string permissionName, string[] permissionsList, Permission[] grantResultsList)
        {
            // FindIndex gives -1 when the name is absent. The length check also covers a grant
            // array shorter than the permissions array. For example, permissions [storage, phone]
            // with grants [Granted, Denied] gives true for storage and false for phone.
            int index = Array.FindIndex(permissionsList, obj => obj == permissionName);
            return index >= 0 && index < grantResultsList.Length && grantResultsList[index] == Permission.Granted;
        }

        private bool HasPermission(string permission)
        {
            return CheckSelfPermission (permission) == Permission.Granted;
        }
    }
}
