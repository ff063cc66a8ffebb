// Stand-in for Android (Mono.Android): Android.Runtime (Java object marker, attributes) and the host hooks the device host plugs into.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; set; }
        public string Connector { get; set; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
        public bool Conditional { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    public class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(Exception e) { Exception = e; }
        public Exception Exception { get; }
        public bool Handled { get; set; }
    }

    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

        // Hands an unhandled exception to the app's handlers; returns true when one handled it.
        public static bool RaiseThrowable(Exception e)
        {
            var args = new RaiseThrowableEventArgs(e);
            UnhandledExceptionRaiser?.Invoke(null, args);
            return args.Handled;
        }
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }

    // The one place the device host plugs in. Every field has a default that works in a plain unit test.
    public static class Host
    {
        static string dataDir;
        // Device data folder: files, shared preferences, external storage. Default: a temp folder.
        public static string DataDir
        {
            get
            {
                if (dataDir == null) dataDir = Path.Combine(Path.GetTempPath(), "android-standin");
                Directory.CreateDirectory(dataDir);
                return dataDir;
            }
            set { dataDir = value; }
        }
        // Folder that holds the app's Assets (Assets.Open reads from here).
        public static string AssetsDir = Path.Combine(AppContext.BaseDirectory, "Assets");
        public static string PackageName = "com.torritix.app";

        // UI thread: when set, RunOnUiThread/Handler.Post go through it.
        public static SynchronizationContext UiContext;

        // Resource value by id (string, Color, float dimension, int, bool, int[], Drawable); null when unknown.
        public static Func<int, object> ResourceResolver;
        // Resource id by name and type ("search_src_text", "id"); Resources.GetIdentifier uses it. 0 when unknown.
        public static Func<string, string, int> IdentifierResolver;
        // Layout inflater: (context, layout id, parent) -> view tree. SetContentView and LayoutInflater.Inflate call it.
        public static Func<Context, int, ViewGroup, View> LayoutInflater;
        // Menu inflater: (context, menu id, menu) fills the menu.
        public static Action<Context, int, IMenu> MenuInflater;
        // Creates the activity for an intent; default: the intent's component type.
        public static Func<Intent, Activity> ActivityFactory;

        public static readonly List<Activity> Activities = new List<Activity>();
        public static Activity CurrentActivity => Activities.Count > 0 ? Activities[Activities.Count - 1] : null;
        public static readonly List<Dialog> Dialogs = new List<Dialog>();
        // Popup windows and media controllers showing over their activity, in the order shown.
        public static readonly List<Android.Widget.PopupWindow> Popups = new List<Android.Widget.PopupWindow>();
        public static readonly List<Android.Widget.MediaController> MediaControllers = new List<Android.Widget.MediaController>();
        // Intents the app started that no activity of its own takes (they go to other apps); the device prints, then clears them.
        public static readonly List<Intent> SentOut = new List<Intent>();
        public static readonly List<string> Toasts = new List<string>();
        public static event Action Changed;

        public static bool Online = true;
        public static bool Wifi = true;
        // Another app (the launcher) is on top: set by the home key, cleared when one of the app's activities is started.
        public static bool InBackground;

        public static Application Application;

        public static void NotifyChanged() => Changed?.Invoke();

        public static void RunOnUi(Action action)
        {
            var ui = UiContext;
            if (ui == null || SynchronizationContext.Current == ui) action();
            else ui.Post(_ => action(), null);
        }

        // Queues work on the UI thread after the current step (as Android does for startActivity/finish);
        // with no UI thread set (unit tests) it runs at once.
        public static void Later(Action action)
        {
            var ui = UiContext;
            if (ui == null) action(); else ui.Post(_ => action(), null);
        }

        public static void PostOnUi(Action action, long delayMillis = 0)
        {
            var ui = UiContext;
            if (delayMillis <= 0)
            {
                if (ui == null) System.Threading.Tasks.Task.Run(action);
                else ui.Post(_ => action(), null);
                return;
            }
            System.Threading.Tasks.Task.Delay(TimeSpan.FromMilliseconds(delayMillis)).ContinueWith(_ =>
            {
                if (ui == null) action(); else ui.Post(__ => action(), null);
            });
        }

        public static object Resolve(int id) => ResourceResolver?.Invoke(id);

        internal static void Start(Activity a)
        {
            if (a.State == 0) { a.OnStart(); a.State = 1; }
        }
        internal static void Resume(Activity a)
        {
            Start(a);
            if (a.State == 1) { a.OnResume(); a.State = 2; }
        }
        internal static void Pause(Activity a)
        {
            if (a.State == 2) { a.OnPause(); a.State = 1; }
        }
        internal static void Stop(Activity a)
        {
            Pause(a);
            if (a.State == 1) { a.OnStop(); a.State = 0; }
        }
        static void Destroy(Activity a)
        {
            Stop(a);
            if (a.State == 0) { a.OnDestroy(); a.State = -1; }
            foreach (var d in Dialogs.ToArray()) if (d.Context == a) d.Dismiss();
            Popups.RemoveAll(p => p.ContentView?.Context == a);
            MediaControllers.RemoveAll(m => m.Context == a);
        }

        // Starts an activity: creates it, hands it the intent, runs OnCreate/OnStart/OnResume; the one below pauses, then stops.
        public static Activity StartActivity(Context from, Intent intent, int requestCode = -1)
        {
            var activity = ActivityFactory != null ? ActivityFactory(intent) : CreateActivity(intent);
            if (activity == null)
            {
                if (intent != null && intent.ComponentType == null) { lock (SentOut) SentOut.Add(intent); NotifyChanged(); }
                return null;
            }
            var below = CurrentActivity;
            activity.Intent = intent;
            activity.Caller = from as Activity ?? below;
            activity.RequestCode = requestCode;
            if (Application != null) activity.SetApplication(Application);
            if (below != null) Pause(below);
            InBackground = false;
            Activities.Add(activity);
            activity.OnCreate(null);
            if (!activity.IsFinishing)
            {
                Resume(activity);
                if (below != null) Stop(below);
                // As on a device, the action bar's options menu is built once the activity is up.
                Later(() => { if (!activity.IsFinishing && activity.OptionsMenu == null) activity.BuildOptionsMenu(); });
            }
            NotifyChanged();
            return activity;
        }

        static Activity CreateActivity(Intent intent)
        {
            var type = intent?.ComponentType;
            if (type == null || !typeof(Activity).IsAssignableFrom(type)) return null;
            return (Activity)Activator.CreateInstance(type);
        }

        // Finishes an activity: OnPause/OnStop/OnDestroy as its state needs, then delivers its result to the one below and resumes it.
        public static void FinishActivity(Activity activity)
        {
            bool wasTop = CurrentActivity == activity;
            if (!Activities.Remove(activity)) return;
            Destroy(activity);
            if (wasTop)
            {
                var below = CurrentActivity;
                if (below != null)
                {
                    if (activity.RequestCode >= 0 && activity.Caller == below)
                        below.OnActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
                    if (below.State == 0) below.OnRestart();
                    Resume(below);
                }
            }
            NotifyChanged();
        }

        // Recreates an activity (Activity.Recreate): a new instance of the same class takes its place with the saved state.
        public static Activity RecreateActivity(Activity old)
        {
            int index = Activities.IndexOf(old);
            if (index < 0) return null;
            var state = new Android.OS.Bundle();
            old.OnSaveInstanceState(state);
            bool wasResumed = old.State == 2;
            Destroy(old);
            var fresh = (Activity)Activator.CreateInstance(old.GetType());
            fresh.Intent = old.Intent;
            fresh.Caller = old.Caller;
            fresh.RequestCode = old.RequestCode;
            if (Application != null) fresh.SetApplication(Application);
            Activities[index] = fresh;
            fresh.OnCreate(state);
            Start(fresh);
            fresh.OnRestoreInstanceState(state);
            if (wasResumed) Resume(fresh);
            NotifyChanged();
            return fresh;
        }

        // The phone shuts down: every activity is stopped and destroyed (top first), so the app lets go of its handlers; dialogs and toasts go.
        public static void Quit()
        {
            for (int i = Activities.Count - 1; i >= 0; i--)
            {
                var a = Activities[i];
                Activities.RemoveAt(i);
                Destroy(a);
            }
            foreach (var d in Dialogs.ToArray()) d.Dismiss();
            Dialogs.Clear();
            Popups.Clear();
            MediaControllers.Clear();
            lock (Toasts) Toasts.Clear();
            lock (SentOut) SentOut.Clear();
            InBackground = false;
            NotifyChanged();
        }

        // Home key: the launcher comes on top; the app's top activity pauses and stops, the app keeps running.
        public static void Home()
        {
            if (CurrentActivity != null) Stop(CurrentActivity);
            InBackground = true;
            NotifyChanged();
        }

        // Back key: the top dialog gets it (cancels when cancelable), else the top activity: OnKeyDown, then OnKeyUp (which calls OnBackPressed).
        public static void Back()
        {
            var dialog = Dialogs.Count > 0 ? Dialogs[Dialogs.Count - 1] : null;
            if (dialog != null) { dialog.OnBackPressed(); return; }
            var a = CurrentActivity;
            if (a == null) return;
            a.OnKeyDown(Keycode.Back, new KeyEvent(KeyEventActions.Down, Keycode.Back));
            a.OnKeyUp(Keycode.Back, new KeyEvent(KeyEventActions.Up, Keycode.Back));
        }

        // Starts a service: IntentService gets OnHandleIntent on a worker thread; other services OnStartCommand.
        public static Func<Context, Intent, ComponentName> ServiceStarter;
        public static ComponentName StartService(Context from, Intent intent)
        {
            if (ServiceStarter != null) return ServiceStarter(from, intent);
            var type = intent?.ComponentType;
            if (type == null || !typeof(Service).IsAssignableFrom(type)) return null;
            var service = (Service)Activator.CreateInstance(type);
            service.OnCreate();
            service.OnStartCommand(intent, 0, 0);
            return new ComponentName(PackageName, type.FullName);
        }
    }
}
