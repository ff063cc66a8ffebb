// Stand-in for Android (Mono.Android): Android.App (Application, Activity, Dialog, AlertDialog, services, notifications, manifest attributes).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public enum DialogFragmentStyle { Normal = 0, NoTitle = 1, NoFrame = 2, NoInput = 3 }

    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public string Name { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly)]
    public sealed class ApplicationAttribute : Attribute
    {
        public bool Debuggable { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
        public string Name { get; set; }
        public string Permission { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
    }

    public class Application : ContextWrapper
    {
        static Application fallback;

        public Application() { Host.Application ??= this; }
        public Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Host.Application = this; }

        // The application context: the running app, or a plain one in a unit test.
        public static Context Context => (Context)Host.Application ?? (fallback ??= new Application(true));
        Application(bool plain) { }

        public override Context ApplicationContext => this;
        public virtual void OnCreate() { }
        public virtual void OnLowMemory() { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }

    }

    public class Activity : ContextThemeWrapper
    {
        Window window;
        internal Activity Caller;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        Application application;

        public Activity() { }
        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Intent Intent { get; set; } = new Intent();
        public Window Window => window ??= new Window(this);
        public virtual ActionBar ActionBar => actionBar ??= new ActionBar(this);
        ActionBar actionBar;
        public Application Application => application ?? Host.Application;
        internal void SetApplication(Application app) { application = app; }
        public LayoutInflater LayoutInflater => new LayoutInflater(this);
        public virtual MenuInflater MenuInflater => new MenuInflater(this);
        public IWindowManager WindowManager => WindowManagerImpl.Instance;
        public bool IsFinishing { get; private set; }
        public bool IsDestroyed => State == -1;
        // Lifecycle state the host keeps: -1 destroyed, 0 created/stopped, 1 started, 2 resumed.
        internal int State;
        public bool IsResumed => State == 2;
        public string Title { get; set; }
        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;
        public Android.App.Activity Parent => null;
        public override Context ApplicationContext => (Context)Application ?? this;

        // The options menu built by OnCreateOptionsMenu (null until the host or InvalidateOptionsMenu asks for it).
        public Menu OptionsMenu { get; private set; }
        public Menu BuildOptionsMenu()
        {
            var menu = new Menu(this);
            if (OnCreateOptionsMenu(menu)) OnPrepareOptionsMenu(menu);
            OptionsMenu = menu;
            return menu;
        }

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnStart() { }
        protected internal virtual void OnRestart() { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnPause() { }
        protected internal virtual void OnStop() { }
        protected internal virtual void OnDestroy() { }
        protected internal virtual void OnSaveInstanceState(Bundle outState) { }
        protected internal virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        protected internal virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        protected internal virtual void OnNewIntent(Intent intent) { }
        protected internal virtual void OnPostCreate(Bundle savedInstanceState) { }
        public virtual void OnBackPressed() => Finish();
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        // The back key is tracked on down and becomes OnBackPressed on up, as in Android.
        public virtual bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e) => keyCode == Keycode.Back;
        public virtual bool OnKeyUp([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (keyCode != Keycode.Back) return false;
            OnBackPressed();
            return true;
        }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual void OnLowMemory() { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual void OnAttachedToWindow() { }

        public void SetContentView(int layoutResID)
        {
            var view = Host.LayoutInflater?.Invoke(this, layoutResID, null);
            Window.SetContentView(view ?? new Android.Widget.FrameLayout(this) { Id = -1 });
        }
        public void SetContentView(View view) => Window.SetContentView(view);
        public void SetContentView(View view, ViewGroup.LayoutParams @params) { view.LayoutParameters = @params; Window.SetContentView(view); }

        public View FindViewById(int id) => Window.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => Window.FindViewById(id) as T;

        public void RunOnUiThread(Action action) => Host.RunOnUi(action);

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Host.Later(() => Host.FinishActivity(this));
        }
        public void FinishAffinity() { foreach (var a in Host.Activities.ToList()) a.Finish(); }
        public void Recreate() => Host.Later(() => Host.RecreateActivity(this));
        public void SetResult(Result resultCode) { ResultCode = resultCode; ResultData = null; }
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public virtual void StartActivityForResult(Intent intent, int requestCode) => Host.Later(() => Host.StartActivity(this, intent, requestCode));
        public virtual void StartActivityForResult(Type activityType, int requestCode) => StartActivityForResult(new Intent(this, activityType), requestCode);
        public void InvalidateOptionsMenu() { if (OptionsMenu != null) BuildOptionsMenu(); Host.NotifyChanged(); }
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            // Every requested permission comes back granted, with no prompt and no manifest check;
            // on Android the user is asked and may deny, and the callback comes only after the
            // prompt closes.
            var results = permissions.Select(p => Permission.Granted).ToArray();
            Host.Later(() => OnRequestPermissionsResult(requestCode, permissions, results));
        }
        public bool RequestWindowFeature(WindowFeatures featureId) => Window.RequestFeature(featureId);
        public void SetTitle(int titleId) { Title = GetString(titleId); }
    }

    public class ActionBar : Java.Lang.Object
    {
        // The activity whose window shows this bar: its FindViewById also finds views in the custom view.
        internal Activity Owner;
        public ActionBar() { }
        internal ActionBar(Activity owner) { Owner = owner; owner?.Window.Bars.Add(this); }
        public const int DisplayShowCustom = 16, DisplayShowHome = 2, DisplayHomeAsUp = 4, DisplayShowTitle = 8, DisplayUseLogo = 1;
        public bool IsShowing { get; private set; } = true;
        public View CustomView { get; set; }
        public string Title { get; set; }
        public int DisplayOptions { get; set; }
        public void Hide() { IsShowing = false; }
        public void Show() { IsShowing = true; }
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => SetFlag(DisplayHomeAsUp, showHomeAsUp);
        public void SetDisplayShowHomeEnabled(bool showHome) => SetFlag(DisplayShowHome, showHome);
        public void SetDisplayShowCustomEnabled(bool showCustom) => SetFlag(DisplayShowCustom, showCustom);
        public void SetDisplayOptions(int options) { DisplayOptions = options; }
        public void SetDisplayOptions(int options, int mask) { DisplayOptions = (DisplayOptions & ~mask) | (options & mask); }
        void SetFlag(int flag, bool on) { DisplayOptions = on ? DisplayOptions | flag : DisplayOptions & ~flag; }
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable d) { Background = d; }
        public Android.Graphics.Drawables.Drawable Background { get; private set; }
        public void SetCustomView(View view) { CustomView = view; }
        public void SetCustomView(int resId) { CustomView = Host.LayoutInflater?.Invoke((Context)Owner ?? Application.Context, resId, null); }
        /// <summary>
        /// The icon is dropped in this stub; Android shows the given resource as the bar's icon.
        /// </summary>
        public void SetIcon(int resId) { }
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        Window window;
        public Dialog(Context context) { Context = context; }
        public Dialog(Context context, int themeResId) { Context = context; ThemeResId = themeResId; }
        protected Dialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; private set; }
        public int ThemeResId { get; }
        public Window Window => window ??= new Window(Context);
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public string Title { get; private set; }
        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;
        public event EventHandler ShowEvent;

        public LayoutInflater LayoutInflater => new LayoutInflater(Context);
        public void SetContentView(int layoutResID)
        {
            var view = Host.LayoutInflater?.Invoke(Context, layoutResID, null);
            Window.SetContentView(view ?? new Android.Widget.FrameLayout(Context));
        }
        public void SetContentView(View view) => Window.SetContentView(view);
        public View FindViewById(int id) => Window.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => Window.FindViewById(id) as T;

        public virtual void Show()
        {
            if (IsShowing) return;
            IsShowing = true;
            if (!Host.Dialogs.Contains(this)) Host.Dialogs.Add(this);
            OnStart();
            ShowEvent?.Invoke(this, EventArgs.Empty);
            Host.NotifyChanged();
        }
        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            Host.Dialogs.Remove(this);
            OnStop();
            DismissEvent?.Invoke(this, EventArgs.Empty);
            Host.NotifyChanged();
        }
        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }
        public void Hide() { IsShowing = false; Host.Dialogs.Remove(this); Host.NotifyChanged(); }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
        public virtual void OnBackPressed() { if (Cancelable) Cancel(); }

        public void SetCancelable(bool flag) { Cancelable = flag; }
        public virtual void SetTitle(string title) { Title = title; }
        public virtual void SetTitle(int titleId) { Title = Context.GetString(titleId); }
        /// <summary>
        /// Both overloads report success without touching the window; Android asks the dialog's
        /// window, which can refuse a feature and return false.
        /// </summary>
        public bool RequestWindowFeature(int featureId) => true;
        public bool RequestWindowFeature(WindowFeatures featureId) => true;
    }

    public interface IDialogInterfaceOnDismissListener
    {
        void OnDismiss(IDialogInterface dialog);
    }

    public class AlertDialog : Dialog
    {
        readonly Dictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();

        protected AlertDialog(Context context) : base(context) { }
        protected AlertDialog(Context context, int themeResId) : base(context, themeResId) { }

        public string Message { get; private set; }
        public View View { get; private set; }
        public IReadOnlyDictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> Buttons => buttons;

        public void SetMessage(string message) { Message = message; }
        public void SetView(View view) { View = view; Window.SetContentView(view); }
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) { buttons[whichButton] = (text, handler); }

        // Taps a button: runs its handler, then dismisses the dialog.
        public void PerformButtonClick(int which)
        {
            if (buttons.TryGetValue(which, out var b)) b.Handler?.Invoke(this, new DialogClickEventArgs(which));
            Dismiss();
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly int theme;
            string title, message;
            View view;
            bool cancelable = true;
            readonly Dictionary<int, (string, EventHandler<DialogClickEventArgs>)> buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();

            public Builder(Context context) { this.context = context; }
            public Builder(Context context, int themeResId) { this.context = context; theme = themeResId; }

            public Context Context => context;
            public Builder SetTitle(string title) { this.title = title; return this; }
            public Builder SetTitle(int titleId) { title = context.GetString(titleId); return this; }
            public Builder SetMessage(string message) { this.message = message; return this; }
            public Builder SetMessage(int messageId) { message = context.GetString(messageId); return this; }
            public Builder SetView(View view) { this.view = view; return this; }
            public Builder SetCancelable(bool cancelable) { this.cancelable = cancelable; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { buttons[DialogButtonType.Positive] = (text, handler); return this; }
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(context.GetString(textId), handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { buttons[DialogButtonType.Negative] = (text, handler); return this; }
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(context.GetString(textId), handler);

            public AlertDialog Create()
            {
                var d = new AlertDialog(context, theme);
                d.SetTitle(title);
                d.SetMessage(message);
                if (view != null) d.SetView(view);
                d.SetCancelable(cancelable);
                foreach (var kv in buttons) d.SetButton(kv.Key, kv.Value.Item1, kv.Value.Item2);
                return d;
            }
            public AlertDialog Show() { var d = Create(); d.Show(); return d; }
        }
    }

    public enum StartCommandResult { StickyCompatibility = 0, Sticky = 1, NotSticky = 2, RedeliverIntent = 3 }
    [Flags] public enum StartCommandFlags { None = 0, Redelivery = 1, Retry = 2 }

    public abstract class Service : ContextWrapper
    {
        protected Service() { }
        protected Service(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Application Application => Host.Application;
        public override Context ApplicationContext => (Context)Host.Application ?? this;
        public virtual void OnCreate() { }
        public virtual StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
        public abstract IBinder OnBind(Intent intent);
        public virtual void OnDestroy() { }
    }

    public abstract class IntentService : Service
    {
        readonly string name;
        protected IntentService() { }
        protected IntentService(string name) { this.name = name; }
        protected IntentService(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public override IBinder OnBind(Intent intent) => null;
        protected abstract void OnHandleIntent(Intent intent);

        // Handles each intent on a worker thread, as Android's IntentService does.
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            // Each intent gets its own task, so several can run at the same time and OnDestroy
            // follows every single intent; Android's IntentService queues intents on one worker
            // thread, handles them in order, and stops the service only once the queue is empty.
            Task.Run(() =>
            {
                try { OnHandleIntent(intent); }
                catch (Exception e) { if (!AndroidEnvironment.RaiseThrowable(e)) Android.Util.Log.Error(name ?? GetType().Name, e.ToString()); }
                finally { OnDestroy(); }
            });
            return StartCommandResult.NotSticky;
        }
    }

    [Flags] public enum NotificationFlags { None = 0, ShowLights = 1, OngoingEvent = 2, Insistent = 4, OnlyAlertOnce = 8, AutoCancel = 16, NoClear = 32, ForegroundService = 64 }

    public class Notification : Java.Lang.Object
    {
        public Notification() { }
        public Notification(int icon, string tickerText) { Icon = icon; TickerText = tickerText; }
        public Notification(int icon, string tickerText, long when) { Icon = icon; TickerText = tickerText; When = when; }
        public int Icon { get; set; }
        public string TickerText { get; set; }
        public long When { get; set; }
        public NotificationFlags Flags { get; set; }
        public string ContentTitle { get; private set; }
        public string ContentText { get; private set; }
        public PendingIntent ContentIntent { get; set; }
        public void SetLatestEventInfo(Context context, string contentTitle, string contentText, PendingIntent contentIntent)
        {
            ContentTitle = contentTitle; ContentText = contentText; ContentIntent = contentIntent;
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Instance = new NotificationManager();
        readonly Dictionary<int, Notification> posted = new Dictionary<int, Notification>();
        public IReadOnlyDictionary<int, Notification> Posted { get { lock (posted) return new Dictionary<int, Notification>(posted); } }
        public void Notify(int id, Notification notification) { lock (posted) posted[id] = notification; Host.NotifyChanged(); }
        public void Cancel(int id) { lock (posted) posted.Remove(id); }
    }

    [Flags] public enum PendingIntentFlags { OneShot = 1073741824, NoCreate = 536870912, CancelCurrent = 268435456, UpdateCurrent = 134217728, Immutable = 67108864 }

    public sealed class PendingIntent : Java.Lang.Object
    {
        readonly Context context;
        public Intent Intent { get; }
        PendingIntent(Context context, Intent intent) { this.context = context; Intent = intent; }
        /// <summary>
        /// The request code and flags are ignored, so every call gives a new PendingIntent and
        /// never null; Android matches an existing one by intent and request code, applies
        /// UpdateCurrent or CancelCurrent to it, and returns null under NoCreate when none exists.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, [GeneratedEnum] PendingIntentFlags flags) => new PendingIntent(context, intent);
        // Fires the intent: starts the activity it names.
        public void Send() => Host.Later(() => Host.StartActivity(context, Intent));
    }

    public class ActivityManager : Java.Lang.Object
    {
        internal static readonly ActivityManager Instance = new ActivityManager();

        public class RunningTaskInfo : Java.Lang.Object
        {
            public ComponentName TopActivity { get; internal set; }
            public ComponentName BaseActivity { get; internal set; }
            public int NumActivities { get; internal set; }
        }

        public IList<RunningTaskInfo> GetRunningTasks(int maxNum)
        {
            var list = new List<RunningTaskInfo>();
            var acts = Host.Activities;
            if (Host.InBackground && maxNum > 0)
                list.Add(new RunningTaskInfo { TopActivity = new ComponentName("com.android.launcher", "com.android.launcher.Launcher"), NumActivities = 1 });
            else if (acts.Count > 0 && maxNum > 0)
                list.Add(new RunningTaskInfo
                {
                    TopActivity = new ComponentName(Host.PackageName, acts[acts.Count - 1].GetType().FullName),
                    BaseActivity = new ComponentName(Host.PackageName, acts[0].GetType().FullName),
                    NumActivities = acts.Count
                });
            return list;
        }
    }
}
