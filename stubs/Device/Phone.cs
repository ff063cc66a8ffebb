// Device host (stand-in for the phone): the main looper (one UI thread with a SynchronizationContext), the host hooks of
// the Android stand-in, and the app's start: its [Application] class, then its MainLauncher activity.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Device
{
    // The main looper: a thread that runs posted callbacks one at a time, in order.
    public sealed class Looper : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback Callback, object State, ManualResetEventSlim Done)> queue =
            new BlockingCollection<(SendOrPostCallback, object, ManualResetEventSlim)>();
        readonly Thread thread;
        int running;

        public Looper()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public bool IsIdle => queue.Count == 0 && Volatile.Read(ref running) == 0;
        public bool OnLooperThread => Thread.CurrentThread == thread;
        public event Action<Exception> Crashed;

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var item in queue.GetConsumingEnumerable())
            {
                Interlocked.Exchange(ref running, 1);
                try { item.Callback(item.State); }
                catch (Exception e) { Report(e); }
                finally { Interlocked.Exchange(ref running, 0); item.Done?.Set(); }
            }
        }

        // An exception nobody caught (on the UI thread, or a service's thread): the app's handlers get it first, as on Android.
        public void Report(Exception e)
        {
            bool handled = false;
            try { handled = AndroidEnvironment.RaiseThrowable(e); } catch (Exception inner) { e = new AggregateException(e, inner); }
            Crashed?.Invoke(e);
            Console.Error.WriteLine("E/AndroidRuntime: " + (handled ? "(handled by the app) " : "FATAL EXCEPTION: ") + e);
        }

        // Once the phone is switched off, what is posted is dropped.
        public override void Post(SendOrPostCallback d, object state)
        {
            try { queue.Add((d, state, null)); } catch (InvalidOperationException) when (queue.IsAddingCompleted) { }
        }

        // Runs on the UI thread and waits; the caller gets the exception.
        public override void Send(SendOrPostCallback d, object state)
        {
            if (OnLooperThread) { d(state); return; }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                queue.Add((s => { try { d(s); } catch (Exception e) { error = e; } }, state, done));
                done.Wait();
            }
            if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        }

        public T Run<T>(Func<T> f) { T r = default; Send(_ => r = f(), null); return r; }
        public void Run(Action a) => Send(_ => a(), null);

        public override SynchronizationContext CreateCopy() => this;

        public void Quit() => queue.CompleteAdding();
    }

    // A phone with the app installed: device folder, resources, UI thread, the app started.
    public sealed class Phone
    {
        public const string AppAssembly = "FenmeLio", CoreAssembly = "Torritix";
        public Looper Ui { get; }
        public ResourceTable Resources { get; }
        public Inflater Inflater { get; }
        public IReadOnlyList<Assembly> Assemblies { get; }
        public Application App { get; private set; }
        // The MainLauncher activity as started.
        public Activity Launcher { get; private set; }
        public readonly List<Exception> Crashes = new List<Exception>();

        readonly Action restoreHost;

        Phone(string dataDir, string appDir, string assetsDir)
        {
            var saved = (Host.DataDir, Host.AssetsDir, Host.UiContext, Host.ResourceResolver, Host.IdentifierResolver,
                         Host.LayoutInflater, Host.MenuInflater, Host.Application);
            restoreHost = () => (Host.DataDir, Host.AssetsDir, Host.UiContext, Host.ResourceResolver, Host.IdentifierResolver,
                                 Host.LayoutInflater, Host.MenuInflater, Host.Application) = saved;
            Assemblies = new[] { CoreAssembly, AppAssembly, "Vendors", "Mono.Android" }
                .Select(n => { try { return Assembly.Load(new AssemblyName(n)); } catch (FileNotFoundException) { return null; } })
                .Where(a => a != null).ToList();
            var app = Assemblies.First(a => a.GetName().Name == AppAssembly);
            appDir ??= Path.GetDirectoryName(app.Location);
            var resourceClass = app.GetType("Torritix.MineLia.Mobile.FenmeLio.Resource", true);

            Host.DataDir = dataDir;
            Directory.CreateDirectory(dataDir);
            Host.AssetsDir = assetsDir ?? Path.Combine(appDir, "Assets");
            Resources = new ResourceTable(resourceClass, Path.Combine(appDir, "Resources"));
            Inflater = new Inflater(Resources, Assemblies);
            Host.ResourceResolver = Resources.Resolve;
            Host.IdentifierResolver = (name, type) => Resources.ParseReference("@" + type + "/" + name) ?? Resources.ParseReference("@android:" + type + "/" + name) ?? 0;
            Host.LayoutInflater = Inflater.Inflate;
            Host.MenuInflater = Inflater.InflateMenu;

            baseline = Enumerable.Range(0, 3).Select(_ => { Thread.Sleep(5); return BusyWorkers(); }).Min();
            Ui = new Looper();
            Ui.Crashed += e => { lock (Crashes) Crashes.Add(e); };
            Host.UiContext = Ui;
            TaskScheduler_Unobserved();
        }

        static bool unobservedHooked;
        static void TaskScheduler_Unobserved()
        {
            if (unobservedHooked) return;
            unobservedHooked = true;
            System.Threading.Tasks.TaskScheduler.UnobservedTaskException += (s, e) =>
                Console.Error.WriteLine("W/Device: a background task failed and nobody looked: " + e.Exception.InnerException);
        }

        // Installs the app on a device folder and starts it: returns once the launcher activity is created.
        public static Phone Start(string dataDir, string assetsDir = null, string appDir = null)
        {
            var phone = Install(dataDir, assetsDir, appDir);
            phone.Launch();
            return phone;
        }

        // The device with the app's resources and the UI thread, nothing started yet. Assets and resources come from the
        // app's output folder (appDir, default: where the app's assembly is); assetsDir replaces its Assets folder.
        public static Phone Install(string dataDir, string assetsDir = null, string appDir = null) => new Phone(Path.GetFullPath(dataDir), appDir, assetsDir);

        // Creates the [Application] class and calls OnCreate, then starts the MainLauncher activity.
        public void Launch()
        {
            Ui.Run(() =>
            {
                App = CreateApplication();
                App.OnCreate();
                var launcher = FindClass(t => typeof(Activity).IsAssignableFrom(t) && (t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher ?? false))
                    ?? throw new InvalidOperationException("no [Activity(MainLauncher = true)] class in the app");
                var intent = new Intent(App, launcher);
                intent.SetAction("android.intent.action.MAIN");
                Launcher = Host.StartActivity(App, intent);
            });
        }

        Application CreateApplication()
        {
            var type = FindClass(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>() != null)
                       ?? typeof(Application);
            var app = type.GetConstructor(Type.EmptyTypes) != null
                ? (Application)Activator.CreateInstance(type)
                : (Application)Activator.CreateInstance(type, IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            Host.Application = app;
            return app;
        }

        public Type FindClass(Func<Type, bool> match) =>
            Assemblies.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .FirstOrDefault(t => t.IsClass && !t.IsAbstract && match(t));

        // Pool threads busy before the app ran (a test runner's own), not counted as the app's work.
        readonly int baseline;

        // Lets background work and the UI queue settle: true once the UI queue is empty and no pool thread is busy with
        // the app's work for a quiet period; false when the timeout ends first.
        public bool WaitIdle(TimeSpan timeout, TimeSpan? quiet = null)
        {
            var q = quiet ?? TimeSpan.FromMilliseconds(600);
            var end = DateTime.UtcNow + timeout;
            DateTime? idleSince = null;
            while (DateTime.UtcNow < end)
            {
                if (Ui.IsIdle && BusyWorkers() <= baseline)
                {
                    idleSince ??= DateTime.UtcNow;
                    if (DateTime.UtcNow - idleSince >= q) return true;
                }
                else idleSince = null;
                Thread.Sleep(25);
            }
            return false;
        }

        static int BusyWorkers()
        {
            ThreadPool.GetMaxThreads(out var max, out _);
            ThreadPool.GetAvailableThreads(out var available, out _);
            return max - available - (Thread.CurrentThread.IsThreadPoolThread ? 1 : 0);
        }

        // Switches the phone off: the UI thread ends, the screen is cleared and the host hooks are as before Install.
        public void Quit()
        {
            Ui.Run(Host.Quit);   // activities stopped and destroyed, dialogs and toasts gone
            Ui.Quit();
            restoreHost();
        }
    }
}
