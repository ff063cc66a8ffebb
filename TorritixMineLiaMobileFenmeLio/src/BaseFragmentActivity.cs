/*
 * Base activity for the app's fragment screens: it connects each instance to app-wide services and
 * runs the shared chrome. OnCreate applies a saved or global theme, loads configuration and
 * subscribes to service errors. It also registers a local receiver for "Notification" broadcasts,
 * whose data ends up in ShowDialog. OnResume and OnPause add and remove the network-state handler,
 * so only a resumed activity hears network changes; OnDestroy undoes the receiver and error
 * subscriptions. The settings popup is driven by the clicked flag, which is true while the popup
 * is hidden, and the theme id and help visibility survive recreation through the saved-instance
 * bundle.
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

using ValvoLin.Utilities;

using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.FenmeLio.Activities;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Services.Utils;

namespace Torritix.MineLia.Mobile.FenmeLio
{

    public abstract class BaseFragmentActivity : FragmentActivity, IFactoryEnabled
    {

        private IServiceFactory factory;

        /// <summary>
        /// True while the settings popup is hidden; TogglePopupMenu and HidePopUpMenu flip it each
        /// time they show or dismiss the popup.
        /// </summary>
        public bool clicked = true;

        /// <summary>
        /// Display density, set in OnCreate; ConvertInPixels multiplies by it.
        /// </summary>
        public float scale;

        /// <summary>
        /// Theme resource id restored from the saved bundle; -1 means none, and -1 is what
        /// OnSaveInstanceState writes when no theme was restored.
        /// </summary>
        public int themeId = -1;

        /// <summary>
        /// Request code that OnActivityResult answers by recreating the activity.
        /// </summary>
        private int changeLanguageCode = 5;

        private PopupWindow popupMenu;

        public Button buttonLoginLogout;
        private View buttonShowSettings;

        public bool helpShowed;

        public bool language;

        public RelativeLayout rlHelp;

        private ImageView imageViewHelp;

        private DisplayMetrics metrics;

        private Type type;

        /// <summary>
        /// Screen width and height in pixels, captured once in OnCreate from the default display.
        /// </summary>
        public float width;

        public float height;

        public Dialog dialogRestorePurchases;

        /// <summary>
        /// Created and registered in OnCreate and unregistered in OnDestroy, so OnDestroy expects
        /// OnCreate to have run.
        /// </summary>
        public NotificationReciever notificationReciever;

        private LocalBroadcastManager bManager;
        private IntentFilter intentFilter;

        public IServiceFactory Factory
        {
            get
            {
                if (factory == null)
                {
                    factory = ServiceFactory.Instance;
                }

                return factory;
            }
            protected set
            {
                factory = value;
            }
        }

        public bool IsActive
        {
            get;
            protected set;
        }

        public PopupWindow PopUpMenuInstance
        {
            get { return popupMenu; }
            set { popupMenu = value; }
        }

        public View SettingsButton
        {
            get { return buttonShowSettings; }
            set { buttonShowSettings = value; }
        }

        /// <summary>
        /// Returns the clicked flag as it is, so it is true while the popup is closed.
        /// </summary>
        public bool IsMenuActive
        {
            get { return clicked; }
        }

        /// <summary>
        /// Set when an IssuePublished notification arrives; false from construction.
        /// </summary>
        protected bool NeedRefresh
        {
            get;
            set;
        }

        public BaseFragmentActivity() : base()
        {
            this.NeedRefresh = false;
        }

        /// <summary>
        /// Logs through the private factory field, which holds a value only after Factory has been
        /// read once; OnCreate reads it.
        /// </summary>
        public virtual void OnServiceError(object sender, ServiceErrorEventArgs e)
        {
            this.factory.Loger.LogException("SERVICE_EXCEPTION", e.Error, true);
        }

        protected override void OnPause()
        {
            base.OnPause();
            IsActive = false;
            // Removed here and added again in OnResume, so network changes reach only a resumed
            // activity; subclasses override OnNetworkStateChanged to react.
            Torritix.MineLia.Mobile.Services.ServiceFactory.Instance.NetworkStateListener.OnNetworkStateChanged -= OnNetworkStateChanged;
        }

        protected override void OnResume()
        {
            base.OnResume();
            IsActive = true;
            Torritix.MineLia.Mobile.Services.ServiceFactory.Instance.NetworkStateListener.OnNetworkStateChanged += OnNetworkStateChanged;
            
            // OnCreate has already subscribed, so removing first leaves the handler attached
            // exactly once, whether the resume follows creation or a pause.
            ServiceErrorListener.Instance.OnServiceError -= this.OnServiceError;
            ServiceErrorListener.Instance.OnServiceError += this.OnServiceError;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Releases the local broadcast registration made in OnCreate.
            bManager.UnregisterReceiver(notificationReciever);
            ServiceErrorListener.Instance.OnServiceError -= this.OnServiceError;
        }


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The app-wide theme id in State is applied first; a theme saved in the bundle, when
            // present, overrides it and becomes the new app-wide value.
            if (State.themeId != -1)
            {
                SetTheme(State.themeId);
            }

            if (bundle != null && bundle.GetInt("ThemeId", -1) != -1)
            {

                themeId = bundle.GetInt("ThemeId");
                Application.SetTheme(themeId);

                SetTheme(themeId);
                State.themeId = themeId;

                helpShowed = bundle.GetBoolean("helpShowed", false);
            }


            // Reading Factory here fills the private factory field that OnServiceError relies on.
            this.Factory.Configuration.GetConfig();

            ServiceErrorListener.Instance.OnServiceError += this.OnServiceError;

            notificationReciever = new NotificationReciever();
            notificationReciever.Receive += PushNotificationRecieved;

            // The local broadcast manager delivers only intents sent within this app, and the
            // filter passes just the "Notification" action, which PushNotificationRecieved checks
            // again.
            bManager = LocalBroadcastManager.GetInstance(this);
            intentFilter = new IntentFilter();
            intentFilter.AddAction("Notification");
            bManager.RegisterReceiver(notificationReciever, intentFilter);

            scale = Resources.DisplayMetrics.Density;

            // helpShowed falls back to false when the bundle lacks it, which happens whenever
            // rlHelp was null at save time.
            if (bundle != null)
            {
                helpShowed = bundle.GetBoolean("helpShowed", false);
            }
            type = base.GetType();

            // The metrics object is needed only to copy width and height, so it is disposed right
            // after.
            metrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(metrics);
            width = metrics.WidthPixels;
            height = metrics.HeightPixels;
            metrics.Dispose();
        }

        /// <summary>
        /// Reads the three string extras and passes them to ShowDialog; subclasses can override
        /// this to handle notifications another way.
        /// </summary>
        protected virtual void PushNotificationRecieved(Context context, Intent intent)
        {
            if (intent.Action == "Notification")
            {
                string messageType = intent.Extras.GetString("MessageType");
                string value = intent.Extras.GetString("Value");
                string messageText = intent.Extras.GetString("MessageText");

                this.ShowDialog(messageType, value, messageText);
            }
        }

        /// <summary>
        /// Only one notification dialog is tracked at a time; ShowDialog dismisses a visible one
        /// before it builds the next.
        /// </summary>
        Dialog dialogNotification;

        /// <summary>
        /// With an empty value, only a PublisherMessage is shown, using its text as sent, and any
        /// other type leaves the dialog built but unshown. With a value, that value is parsed as an
        /// integer issue id on a background task. The issue and its publication are loaded there,
        /// then the text is set and the dialog shown on the UI thread. For example, IssuePublished
        /// with value "42" shows the publication title, the new-edition line and issue 42's title.
        /// </summary>
        public void ShowDialog(string messageType, string value, string messageText)
        {
            if (dialogNotification != null && dialogNotification.IsShowing)
            {
                dialogNotification.Dismiss();
            }

            dialogNotification = new Dialog(this, Resource.Style.Torritix_Theme);
            dialogNotification.SetContentView(Resource.Layout.push_notification_dialog);
            dialogNotification.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            var textViewHeaderText = dialogNotification.FindViewById<TextView>(Resource.Id.textViewHeaderText);
            var textViewMessageText = dialogNotification.FindViewById<TextView>(Resource.Id.textViewMessageText);
            var buttonClose = dialogNotification.FindViewById<Button>(Resource.Id.buttonClose);
            buttonClose.Click += delegate
            {
                dialogNotification.Dismiss();
            };
            textViewHeaderText.Text = this.Factory.Configuration.GetConfig().ApplicationTitle;
            // NeedRefresh is set for IssuePublished whether or not the dialog ends up shown.
            if (messageType == "IssuePublished")
            {
                this.NeedRefresh = true;
            }
            if (string.IsNullOrEmpty(value))
            {
                if (messageType == "PublisherMessage")
                {
                    textViewMessageText.Text = messageText;
                    dialogNotification.Show();
                }
            }
            else
            {
                // Service lookups run off the UI thread and so does the continuation, so every
                // view update goes through RunOnUiThread.
                Task.Factory.StartNew<Issue>(() => this.Factory.Issues.ById(Int32.Parse(value)))
                        .ContinueWith((r) =>
                        {
                            var issue = r.Result;
                            var publication = this.Factory.Publications.ById(issue.PublicationId);
                            this.RunOnUiThread(() =>
                            {
                                if (messageType == "IssuePublished")
                                {
                                    textViewMessageText.Text = publication.Title + "\n" + Resources.GetString(Resource.String.push_notification_new_edition_msg) + "\n\n" + Resources.GetString(Resource.String.push_notification_title) + " " + issue.Title + " " + Resources.GetString(Resource.String.push_notification_available);

                                }
                                else
                                {
                                    textViewMessageText.Text = Resources.GetString(Resource.String.push_notification_header) + messageText;
                                }
                                dialogNotification.Show();
                            });
                        });
            }
        }

        /// <summary>
        /// Subclasses should implement this in order to get the notification. This method is being called if the app has active applicatoin status.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected virtual void OnNetworkStateChanged(object sender, NetworkStateChangedEventArgs args)
        {
        }

        /// <summary>
        /// Opens settings, closes the popup and resets clicked to the hidden state.
        /// </summary>
        private void buttonSettings_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(SettingsActivity));
            StartActivity(intent);
            popupMenu.Dismiss();
            clicked = true;
        }

        private void buttonShowSettings_Click(object sender, EventArgs e)
        {
            TogglePopupMenu();
        }

        /// <summary>
        /// When the popup is hidden, shows it under the settings button and labels the login button
        /// Logout unless the user's provider is facebook; when it is shown, dismisses it. popupMenu
        /// and SettingsButton must be set beforehand.
        /// </summary>
        public void TogglePopupMenu()
        {
            if (clicked)
            {
                popupMenu.ShowAsDropDown(this.buttonShowSettings);

                if (buttonLoginLogout != null)
                {
                    if (this.Factory.Users.GetUser().Provider != AuthProviders.facebook.ToString())
                    {
                        buttonLoginLogout.Text = this.Resources.GetString(Resource.String.Logout);
                    }
                }
            }
            else
            {
                popupMenu.Dismiss();
            }
            clicked = !clicked;
        }

        /// <summary>
        /// Dismisses only when the popup is open, so calling it never opens a closed popup.
        /// </summary>
        public void HidePopUpMenu()
        {
            if (!clicked)
            {
                popupMenu.Dismiss();
                clicked = !clicked;
            }
        }

        /// <summary>
        /// Converts density-independent units to pixels, rounding half up: at scale 1.5, 3 becomes
        /// (int)(4.5 + 0.5) = 5 and 10 becomes (int)15.5 = 15.
        /// </summary>
        public int ConvertInPixels(int value)
        {
            return (int)(value * scale + 0.5f);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            if (rlHelp != null)
            {
                // helpShowed is written only when a help layout exists.
                outState.PutBoolean("helpShowed", rlHelp.IsShown);
            }
            // Always written, so OnCreate can tell a restored theme from the -1 default.
            outState.PutInt("ThemeId", themeId);
        }

        public override void OnConfigurationChanged(global::Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            // Assigning the current locale back to itself runs the CurrentLocale setter again
            // after a configuration change.
            var language = this.Factory.ApplicationLocale.CurrentLocale;
            this.Factory.ApplicationLocale.CurrentLocale = language;
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Any result for request code 5, whatever its resultCode, recreates the activity,
            // which reloads its resources.
            if (requestCode.Equals(changeLanguageCode))
            {
                this.Recreate();
            }
        }

        /// <summary>
        /// Uses the top edge of the window's visible display frame as the status bar height.
        /// </summary>
        protected int StatusBarHeight
        {
            get
            {
                Rect rect = new Rect();
                this.Window.DecorView.GetWindowVisibleDisplayFrame(rect);

                return rect.Top;
            }
        }

        /// <summary>
        /// Null when the app router is not an MWRouterMonoDroid, because of the as cast.
        /// </summary>
        public MWRouterMonoDroid AppRouter
        {
            get
            {
                return TorritixApp.AppRouter as MWRouterMonoDroid;
            }
        }

    }

}
