using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Runtime;
using Torritix.MineLia.Mobile.FenmeLio;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Services.Utils;
using Torritix.MineLia.Mobile.ViewModels;
using Xunit;

namespace Torritix.Tests
{
    // The app installed on a device folder of its own and started, with its services made afresh, as in a new phone's process:
    // no service factory or sync log of its own yet (the services keep their sync log in a static too), so what other tests
    // bought, downloaded or rated is not on it. A second one on the same folder is the app started again. Do runs console
    // commands and returns what the screen showed; Started lists the activities that came on top. The fixture's services are
    // put back afterwards, as the other tests expect them.
    public class AppOnDevice : IDisposable
    {
        public readonly Device.Phone Phone;
        public readonly string Data;
        public readonly List<string> Started = new List<string>();
        readonly StringWriter screen = new StringWriter();
        readonly Device.Session session;
        readonly Action changed;
        readonly bool wholeOutput;
        readonly string[] refused;
        readonly IServiceFactory before;
        readonly object syncLogBefore;
        // The services' sync log (when each list was last fetched) is one per process, in the first database opened.
        static readonly FieldInfo SyncLog = typeof(ValvoLin.Utilities.Services.ServiceBaseWithSyncCheck).GetField("sync", BindingFlags.Static | BindingFlags.NonPublic);

        public IServiceFactory F => ServiceFactory.Instance;

        // device: the device folder's name under the fixture's root; assets: the app's assets folder (null: the app's own assets
        // with the fixture's config.json); waitForFixture: the fixture's own start (its bootstrap, on the services about to be put
        // aside) ends first; wholeOutput: Do returns what all its commands showed, not only the last (a toast is shown after the
        // command during which it came up); refused: texts no command may show (null: a crash).
        public AppOnDevice(AppFixture app, string device, string assets = null, bool waitForFixture = false, bool wholeOutput = false, string[] refused = null)
        {
            this.wholeOutput = wholeOutput;
            this.refused = refused ?? new[] { "-- crash:" };
            if (waitForFixture)
            {
                var end = DateTime.UtcNow.AddSeconds(60);
                bool Ended() { lock (app.LoadEvents) return app.LoadEvents.Any(e => e.Type >= LoadStatusChangeType.InvalidVersion); }
                while (!Ended() && DateTime.UtcNow < end) Thread.Sleep(100);
            }
            before = ServiceFactory.Instance;
            syncLogBefore = SyncLog.GetValue(null);
            ServiceFactory.SetInstance(null);
            SyncLog.SetValue(null, null);
            changed = () => { var a = Host.CurrentActivity?.GetType().Name; if (a != null && Started.LastOrDefault() != a) Started.Add(a); };
            Host.Changed += changed;
            Data = Path.Combine(app.Root, device);
            Phone = Device.Phone.Start(Data, assets ?? AppAssets(app));
            session = new Device.Session(Phone, screen);
            Do("wait");
        }

        // The app's assets (fonts, scripts) with the fixture's config.json.
        static string AppAssets(AppFixture app)
        {
            var dir = Path.Combine(app.Root, "device-assets");
            if (!Directory.Exists(dir))
            {
                var from = Path.Combine(AppContext.BaseDirectory, "Assets");
                foreach (var f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                {
                    var to = Path.Combine(dir, Path.GetRelativePath(from, f));
                    Directory.CreateDirectory(Path.GetDirectoryName(to));
                    File.Copy(f, to);
                }
                File.Copy(Path.Combine(app.Root, "assets", "config.json"), Path.Combine(dir, "config.json"), true);
            }
            return dir;
        }

        // Runs console commands; returns what the screen showed after the last one (or after all of them).
        public string Do(params string[] commands)
        {
            screen.GetStringBuilder().Clear();
            foreach (var c in commands)
            {
                if (!wholeOutput) screen.GetStringBuilder().Clear();
                session.Execute(c);
            }
            var shown = screen.ToString();
            foreach (var text in refused)
                if (shown.Contains(text)) lock (Phone.Crashes) Assert.Fail("\"" + text + "\" shown:\n" + shown + "\n" + string.Join("\n", Phone.Crashes));
            return shown;
        }

        public T Ui<T>(Func<T> f) => Phone.Ui.Run(f);

        public void Dispose()
        {
            Phone.WaitIdle(TimeSpan.FromSeconds(30));
            Phone.Quit();
            Host.Changed -= changed;
            ServiceFactory.SetInstance(before);
            SyncLog.SetValue(null, syncLogBefore);
            FactoryFacade.Factory = before;
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            try { ViewModelFactory.Init(before, new StringProviderAndroid(TorritixApp.Context)); }
            finally { SynchronizationContext.SetSynchronizationContext(previous); }
        }

        // From the titles list: City Weekly's issues, then the issue of that title (detail screen, or the viewer once downloaded).
        public static string OpenIssue(AppOnDevice run, string title)
        {
            var shown = run.Do("tap title_label#0", "wait");
            var items = shown.Split('\n').Where(l => l.Contains("issuegriditem_title TextView")).ToList();
            int n = items.FindIndex(l => l.Contains("\"" + title + "\""));
            Assert.True(n >= 0, title + " not in the title's issues");
            return run.Do("tap issuegriditem_title#" + n, "wait");
        }

        // The activity the screen shows.
        public static string Activity(string shown) => shown.Split('\n').First(l => l.StartsWith("== activity: ")).Substring(13).Split(' ')[0].Trim();

        // The texts in the order the screen shows them.
        public static void InOrder(string shown, params string[] texts)
        {
            int at = -1;
            foreach (var t in texts)
            {
                int next = shown.IndexOf(t, at + 1, StringComparison.Ordinal);
                Assert.True(next > at, "\"" + t + "\" not after the text before it");
                at = next;
            }
        }

        // The lines of the screen that hold the text.
        public static int Count(string shown, string text) => shown.Split('\n').Count(l => l.Contains(text));
    }
}
