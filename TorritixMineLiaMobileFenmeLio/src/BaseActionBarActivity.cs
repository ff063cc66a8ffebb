/*
 * Base Android activity that the app's screens derive from: it sets up a custom action bar, the
 * navigation bar model, the options menu and a local broadcast receiver for push messages, and
 * sends back and home presses to the app router. OnCreate fixes the setup order: orientation,
 * locale, content view, nav bar, push receiver, then action bar. Menu, search and purchase
 * callbacks are wired to the router's view models. Push messages arriving by broadcast, or stored
 * in shared preferences, end in HandlePushMessage, which builds the text on a task and shows it in
 * an alert. OnDestroy undoes the subscriptions made during creation.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.FenmeLio.Activities;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.ViewModels;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    [Activity(Label = "BaseActionBarActivity")]
    public abstract class BaseActionBarActivity : ActionBarActivity, IRouterActivity
    {
        #region Events
        /// <summary>
        /// Public callback fields that OnCreateOptionsMenu forwards the search view's close and
        /// submit events to, with this activity as sender; a null field means the event is ignored.
        /// </summary>
        public Action<object, Android.Support.V7.Widget.SearchView.CloseEventArgs> OnCloseSearchMenu;

        public Action<object, Android.Support.V7.Widget.SearchView.QueryTextSubmitEventArgs> OnSearchTextChange;

        public Action OnPurchaseRequested;
        #endregion

        #region Variables
        private NavBarViewModel navBarmodel;
        NotificationReciever notificationReciever;
        AlertMessage dialogNotification;
        private IServiceFactory factory;
        private TorritixConfiguration _config;
        private PushNotificationMessage lastMessage;
        #endregion

        #region Properties
        
        /// <summary>
        /// Layout resource that the default SetContentView inflates; each subclass supplies it.
        /// </summary>
        protected abstract int ContentViewId { get; }

        public NavBarViewModel NavBarModel
        {
            get
            {
                return navBarmodel;
            }
            set
            {
                navBarmodel = value;
            }
        }
        public NavigationBar NavBarControl { get; set; }
        public IActionBarMenu ActionBarMenu { get; set; }
        /// <summary>
        /// Created on first read from ServiceFactory.Instance and cached, so every later access in
        /// this activity uses the same factory.
        /// </summary>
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
        }

        /// <summary>
        /// The configuration is read once through Factory and cached for the life of the activity.
        /// </summary>
        public TorritixConfiguration Config
        {
            get
            {
                if (_config == null)
                {
                    _config = Factory.Configuration.GetConfig();
                }

                return _config;
            }
        }
        public IViewModel CurrentViewModel
        {
            get
            {
                return AppRouter.Current.ViewModel;
            }
        }
        /// <summary>
        /// Cast with "as", so this is null when TorritixApp.AppRouter is some other router type.
        /// </summary>
        public MWRouterMonoDroid AppRouter
        {
            get
            {
                return TorritixApp.AppRouter as MWRouterMonoDroid;
            }
        }
        public ActionBarButtons ActionBarHomeButton { get; set; }
        public TextView ActionBarTitle { get; set; }

        public int ActionBarLayout { get; set; }
        #endregion

        /// <summary>
        /// Only this constructor sets the default menu and action bar layout; the JNI constructor
        /// leaves ActionBarMenu null, which the null checks in the menu methods allow for.
        /// </summary>
        public BaseActionBarActivity()
        {
            ActionBarMenu = new DefaultActionBarMenu(this);
            ActionBarLayout = Resource.Layout.action_bar_layout;
        }

        public BaseActionBarActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #region Mehods
        /// <summary>
        /// Order matters: the locale is loaded before SetContentView, so any locale it applies is
        /// in place when the layout is inflated. CreateNavBarModel and InitActionBar look up views,
        /// so they need the content view set first.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetRequestedOrientation();
            ((ApplicationLocale)Factory.ApplicationLocale).LoadLocale(this);
            SetContentView();
            CreateNavBarModel();
            InitPushMessagesHandler();

            InitActionBar();
        }

        protected virtual void SetContentView()
        {
            SetContentView(ContentViewId);
        }

        /// <summary>
        /// When the isTablet resource is false, orientation is left unspecified; on tablets this
        /// property is not changed here.
        /// </summary>
        protected virtual void SetRequestedOrientation()
        {
            if (!Resources.GetBoolean(Resource.Boolean.isTablet))
            {
                RequestedOrientation = ScreenOrientation.Unspecified;
            }
        }

        /// <summary>
        /// The custom layout is set first, because the home button and title looked up below are
        /// part of that layout.
        /// </summary>
        public void InitActionBar()
        {
            SupportActionBar.SetCustomView(ActionBarLayout);
            // The custom display flag is cleared here and set again by
            // SetDisplayShowCustomEnabled(true) below, after the home and up icons are turned off.
            SupportActionBar.SetDisplayOptions(0, Android.Support.V7.App.ActionBar.DisplayShowCustom);
            SupportActionBar.SetDisplayHomeAsUpEnabled(false);
            SupportActionBar.SetDisplayShowHomeEnabled(false);
            SupportActionBar.SetDisplayShowCustomEnabled(true);
            Color backgroundColor = new Color(ContextCompat.GetColor(this, Resource.Color.headerBackgroundColor));
            SupportActionBar.SetBackgroundDrawable(new ColorDrawable(backgroundColor));
            ActionBarHomeButton = FindViewById<ActionBarButtons>(Resource.Id.ibHome);
            ActionBarHomeButton.Click += OnHomeButtonClickEventHandler;
            ActionBarHomeButton.SetIconSize();

            ActionBarTitle = FindViewById<TextView>(Resource.Id.actionBarTitle);

            if (ActionBarTitle != null)
            {
                // The title is shown only when the device is not a phone.
                ActionBarTitle.Visibility = (!this.IsPhone()).ToViewState();
            }

            Factory.Administration.ResetRequested += OnResetRequested;
        }

        /// <summary>
        /// A reset clears the router's stack, closes this activity and starts the splash screen
        /// again.
        /// </summary>
        private void OnResetRequested(object sender, EventArgs args)
        {
            AppRouter.Clear();
            Finish();
            var splash = new Intent(this, typeof(Activities.SplashScreen));
            StartActivity(splash);
        }

        private void OnHomeButtonClickEventHandler(object sender, EventArgs e)
        {
            OnHomeClick();
        }


        public virtual void OnHomeClick()
        {
            Pop();
        }


        /// <summary>
        /// Base OnBackPressed is not called, so whether the activity closes is left to the router's
        /// Pop.
        /// </summary>
        public override void OnBackPressed()
        {
            Pop();
        }

        /// <summary>
        /// The menu is built from the router's state, and the search callbacks are wrapped so that
        /// subscribers to the public fields get this activity as sender.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            if (ActionBarMenu != null)
            {
                ActionBarMenu.Initialize(menu, AppRouter);
                ActionBarMenu.OptionMenuVM.OnMenuItemBeforeInvoke += OnBeforeInvokeMenuItem;
                ActionBarMenu.SetSearchAction((s, e) =>
                {
                    if (OnSearchTextChange != null)
                    {
                        OnSearchTextChange(this, e);
                    }
                });

                ActionBarMenu.SetCloseSearchAction((s, e) =>
                    {
                        if (OnCloseSearchMenu != null)
                        {
                            OnCloseSearchMenu(this, e);
                        }
                    });
            }

            return base.OnCreateOptionsMenu(menu);
        }



        /// <summary>
        /// Prepares the chosen item's view model before it runs: RestorePurchases gets a Play Store
        /// purchase manager bound to this activity, a logout rebuilds the options menu once it
        /// succeeds, and PublisherInfo gets a fresh view model from ViewModelFactory.
        /// </summary>
        public virtual void OnBeforeInvokeMenuItem(object sender, OptionsMenuBeforeInvokeEventArgs e)
        {
            if (e.SelectedItem.NavigationItem != null)
            {
                if (e.SelectedItem.NavigationItem.Screen == Screens.RestorePurchases)
                {
                    var restoreVM = e.SelectedItem.NavigationItem.ViewModel as RestorePurchasesViewModel;
                    restoreVM.PurchaseManager = new PlayStoreInAppPurchaseManager(this, restoreVM.Factory);
                }
                else if (e.SelectedItem.NavigationItem.ViewModel is LogoutViewModel)
                {
                    (e.SelectedItem.NavigationItem.ViewModel as LogoutViewModel).OnCompleted += (s, ce) =>
                    {
                        if (ce.Status == CompletionStatus.Succeed)
                        {
                            InvalidateOptionsMenu();
                        }
                    };
                }
                else if (e.SelectedItem.NavigationItem.Screen == Screens.PublisherInfo)
                {
                    e.SelectedItem.NavigationItem.ViewModel = ViewModelFactory.PublisherInfoViewModel();
                }
            }

            // Accept is set to false for every item, including items that have no navigation item.
            e.Accept = false;
        }


        protected override void OnDestroy()
        {
            DetachEventHandlers();
            base.OnDestroy();
        }

        /// <summary>
        /// The nav bar model is linked to the same router as the activity. The last viewed issues
        /// entry gets only a weak reference to this activity, so that reference does not keep the
        /// activity alive.
        /// </summary>
        protected virtual void CreateNavBarModel()
        {
            navBarmodel = ViewModelFactory.CreateDefaultNavBarViewModel(true, AppRouter);
            navBarmodel.LinkRouter(AppRouter);

            var lastViewedIssuesVM = navBarmodel.FirstOrDefault(p => p.ViewModel is LastViewedIssueViewModel);

            if (lastViewedIssuesVM != null)
            {
                (lastViewedIssuesVM.ViewModel as LastViewedIssueViewModel).Context = new WeakReference<object>(this);
            }

            // The nav bar view is optional; layouts that lack it still get a model but nothing to
            // show it in.
            NavBarControl = FindViewById<NavigationBar>(Resource.Id.navBar);

            if (NavBarControl != null)
            {
                NavBarControl.SetModel(navBarmodel);
            }
        }

        /// <summary>
        /// The menu item's id is used as an index into the displayed items. With 3 items, id 2
        /// invokes the third item and id 3 is ignored. True is returned in every case.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (ActionBarMenu != null && item.ItemId < ActionBarMenu.OptionMenuVM.DisplayedMenuItems.Count)
            {
                var menuItem = ActionBarMenu.OptionMenuVM.DisplayedMenuItems[item.ItemId];
                ActionBarMenu.OptionMenuVM.InvokeItem(menuItem, this);
            }

            return true;
        }

        public void Pop()
        {
            AppRouter.Pop(this);
        }

        public void GoTo(MWNavItem item)
        {
            AppRouter.GoTo(item, false, this);
        }

        /// <summary>
        /// Results are passed to the shared purchase manager, if one exists, so purchase flows
        /// started from any screen finish here.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (InAppPurchaseManager.Instance != null)
            {
                (InAppPurchaseManager.Instance as PlayStoreInAppPurchaseManager).HandleActivityResult(requestCode, resultCode, data);
            }
        }

        /// <summary>
        /// Registers with the local broadcast manager for the activity message filter;
        /// DetachEventHandlers unregisters the same receiver instance.
        /// </summary>
        public void InitPushMessagesHandler()
        {
            notificationReciever = new NotificationReciever();
            notificationReciever.Receive += PushNotificationRecieved;
            IntentFilter intentFilter = new Android.Content.IntentFilter(ConstKeys.GCM_ACTIVITY_MESSAGE_FILTER);
            LocalBroadcastManager.GetInstance(this).RegisterReceiver(notificationReciever, intentFilter);
        }

        /// <summary>
        /// Undoes the subscriptions from InitActionBar, OnCreateOptionsMenu and
        /// InitPushMessagesHandler, and discards the shared purchase manager, if there is one,
        /// through the purchases service.
        /// </summary>
        public void DetachEventHandlers()
        {
            Factory.Administration.ResetRequested -= OnResetRequested;
            ActionBarHomeButton.Click -= OnHomeButtonClickEventHandler;

            if (ActionBarMenu != null && ActionBarMenu.OptionMenuVM != null)
            {
                ActionBarMenu.OptionMenuVM.OnMenuItemBeforeInvoke -= OnBeforeInvokeMenuItem;
            }


            notificationReciever.Receive -= PushNotificationRecieved;
            LocalBroadcastManager.GetInstance(this).UnregisterReceiver(notificationReciever);

            if (InAppPurchaseManager.Instance != null)
            {
                Factory.Purchases.DiscardInAppPurchaseManager(InAppPurchaseManager.Instance);
            }

            if (ActionBarMenu != null && ActionBarMenu.OptionMenuVM != null)
            {
                ActionBarMenu.OptionMenuVM.OnMenuItemBeforeInvoke -= OnBeforeInvokeMenuItem;
            }
        }

        /// <summary>
        /// A message equal to the last one handled, by the == operator (same type and content,
        /// receive times under one second apart), is dropped. For example, a second broadcast of
        /// the same message 0.4 s later is not shown again.
        /// </summary>
        protected virtual void PushNotificationRecieved(Context context, Intent intent)
        {
            PushNotificationMessage message = intent.ToPushNotficiationMessage();
            if (message != lastMessage)
            {
                lastMessage = message;
                HandlePushMessage(message);
            }
        }

        /// <summary>
        /// Text is built on a task and shown in an alert by the continuation. A publisher message
        /// is shown as it is. An issue-published message gives publication title, notice and issue
        /// title. Any other type, or empty content, gives an empty text that is still shown.
        /// </summary>
        public void HandlePushMessage(PushNotificationMessage message)
        {
            // Only one notification dialog is shown at a time; a visible earlier one is dismissed
            // first.
            if (dialogNotification != null)
            {
                if (dialogNotification.IsVisible)
                {
                    dialogNotification.Dismiss();
                }
            }

            Task<string>.Factory.StartNew(() =>
            {
                var result = string.Empty;

                if (message.MessageType == PushNotificationMessageType.PublisherMessage)
                {
                    result = message.MessageContent;
                }
                else if (message.MessageType == PushNotificationMessageType.IssuePublished)
                {
                    // The content is parsed as an issue id, so non-numeric content faults the
                    // task. The view models in the back stack are refreshed so that they can pick
                    // up the new issue.
                    if (!string.IsNullOrEmpty(message.MessageContent))
                    {
                        var issueId = int.Parse(message.MessageContent);
                        var issue = Factory.Issues.ById(issueId);
                        var publ = Factory.Publications.ById(issue.PublicationId);
                        AppRouter.RefreshViewModelsInBackstackAsync();
                        result = publ.Title + "\n" + Resources.GetString(Resource.String.push_new_issue_publish_message) + "\n\n"
                            + Resources.GetString(Resource.String.push_issue_notification) + " " + issue.Title + " " + Resources.GetString(Resource.String.push_is_ready);
                    }
                }


                return result;
            }).ContinueOnCurrentThread(rez =>
            {
                // A fault is only logged and no dialog is shown.
                if (rez.IsFaulted)
                {
                    Factory.Loger.LogException("HandlePushMessage", rez.Exception);
                    return;
                }

                var appName = Factory.Configuration.GetConfig().ApplicationTitle;
                dialogNotification = AlertMessage.Create(this, appName, rez.Result);
                dialogNotification.Start();
            });
        }

        /// <summary>
        /// Does nothing here; subclasses may override it.
        /// </summary>
        protected virtual void RefreshData()
        {

        }

        protected void HideHomeButton()
        {
            FindViewById(Resource.Id.ibHome).Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// The invoker runs asynchronously; a failure is logged and does not reach the caller.
        /// </summary>
        protected void LoginOnFirstStartUpIfNeeded()
        {
            LoginScreenAutoInvoker loginAutoInvoker = new LoginScreenAutoInvoker(Factory, AppRouter, this);
            loginAutoInvoker.RunAsync().ContinueOnCurrentThread(r =>
            {
                if (r.IsFaulted)
                {
                    Factory.Loger.LogException("LoginScreenAutoInvoker", r.Exception);
                }

                loginAutoInvoker = null;
            });
        }

        /// <summary>
        /// Handles a message stored under the GCM keys in shared preferences, then removes both
        /// keys so it is shown once. HandlePushMessage is called directly, so the lastMessage
        /// duplicate check does not apply.
        /// </summary>
        protected void CheckForPushMessage()
        {
            string pushMessageType = Factory.SharedPreferences.StringForKey(ConstKeys.GCM_MESSAGE_TYPE);
            if (!string.IsNullOrEmpty(pushMessageType))
            {
                PushNotificationMessage message = new PushNotificationMessage();
                message.MessageType = pushMessageType;
                message.MessageContent = Factory.SharedPreferences.StringForKey(ConstKeys.GCM_MESSAGE_CONTENT);
                this.HandlePushMessage(message);
                Factory.SharedPreferences.RemoveKey(ConstKeys.GCM_MESSAGE_TYPE);
                Factory.SharedPreferences.RemoveKey(ConstKeys.GCM_MESSAGE_CONTENT);
            }
        }
        #endregion


        public Android.Support.V4.App.FragmentActivity GetContext()
        {
            return this;
        }

        /// <summary>
        /// Explicit interface member that forwards to the activity's own GetString.
        /// </summary>
        string IRouterActivity.GetString(int id)
        {
            return GetString(id);
        }
    }
}
