using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Android.Runtime;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.FenmeLio;
using Torritix.MineLia.Mobile.FenmeLio.Activities;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Services.Utils;
using Torritix.MineLia.Mobile.ViewModels;
using Xunit;
using Xunit.Abstractions;

// The app's services are static singletons (ServiceFactory.Instance, FactoryFacade, the Android host): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
// The core's own tests run first, before device tests start the app on its own UI thread and reset it.
[assembly: TestCollectionOrderer("Torritix.Tests.CoreFirst", "Torritix.Tests")]

namespace Torritix.Tests
{
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture> { }

    // The core's own tests (JobTests, EnvelopeTests, RuleTests) get a server and a device folder of their own,
    // so that what the device tests do to the shared state (downloads, purchases, a reset) does not reach them.
    [CollectionDefinition("core")]
    public class CoreCollection : ICollectionFixture<CoreFixture> { }
    public sealed class CoreFixture : AppFixture { }

    public class CoreFirst : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections) =>
            collections.OrderBy(c => c.DisplayName == "core" ? 0 : 1).ThenBy(c => c.DisplayName);
    }

    // The backend stand-in on a free loopback port, and the app's core joined as SplashScreen.InitApp joins it,
    // with a copy of the app's config.json pointing at that port. The bootstrap runs once here.
    public class AppFixture : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "torritix-tests-" + Guid.NewGuid().ToString("N"));
        public int Port { get; private set; }
        public string Url => "http://127.0.0.1:" + Port;
        public IServiceFactory Factory { get; private set; }
        public InitialLoadViewModel Load { get; private set; }
        public readonly List<LoadEventStatusChangeArgs> LoadEvents = new List<LoadEventStatusChangeArgs>();
        public readonly string ServerData;
        Process server;

        public AppFixture()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);           // tests/Torritix.Tests/bin/<cfg>/<tfm>/
            string tfm = dir.Name, cfg = dir.Parent.Name;
            while (!File.Exists(Path.Combine(dir.FullName, "Torritix.sln"))) dir = dir.Parent;
            ServerDll = Path.Combine(dir.FullName, "stubs", "Server", "bin", cfg, tfm, "Torritix.Server.dll");
            ServerData = Path.Combine(Path.GetDirectoryName(ServerDll), "data");
            Port = FreePort();
            StartServer(ServerData);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => StopServer();
            try { JoinApp(); } catch { StopServer(); throw; }
        }

        void JoinApp()
        {

            var assets = Directory.CreateDirectory(Path.Combine(Root, "assets")).FullName;
            File.WriteAllText(Path.Combine(assets, "config.json"),
                File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Assets", "config.json")).Replace("127.0.0.1:5080", "127.0.0.1:" + Port));
            Host.DataDir = deviceDir = Path.Combine(Root, "device");
            Host.AssetsDir = assetsDir = assets;
            Host.UiContext = null;
            // String resources from the app's Resources/values/strings.xml (a string it lacks reads as its name).
            var texts = new Dictionary<string, string>();
            foreach (var e in System.Xml.Linq.XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "values", "strings.xml")).Root.Elements("string"))
                texts[(string)e.Attribute("name")] = e.Value;
            var names = new Dictionary<int, object>();
            foreach (var f in typeof(Resource.String).GetFields())
                if (f.GetValue(null) is int id) names[id] = texts.TryGetValue(f.Name, out var text) ? text : f.Name;
            Host.ResourceResolver = resolver = id => names.TryGetValue(id, out var n) ? n : null;
            ServiceFactory.SetInstance(null);

            application = new TorritixApp(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            application.OnCreate();

            // SplashScreen.InitApp, step by step (it runs on the UI thread: ViewModelFactory.Init needs a context).
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            try
            {
                Factory = ServiceFactory.Instance;
                Factory.Loger.Init();
                FactoryFacade.Factory = Factory;
                FactoryFacade.LogerFactory = LogerFactory.Instance;
                Factory.FilesDir = new Android.Content.ContextWrapper(Android.App.Application.Context).FilesDir.AbsolutePath;
                Directory.CreateDirectory(Factory.Storage.IssuesRootDirectory);
                new SQLite.SQLiteConnection(Factory.DatabasePath, true).Close();
                TorritixApp.AppRouter = MWRouterMonoDroid.Create();
                ViewModelFactory.Init(Factory, new StringProviderAndroid(TorritixApp.Context));
                Factory.Analytics.Initialize(Android.App.Application.Context);
            }
            finally { SynchronizationContext.SetSynchronizationContext(previous); }

            Load = ViewModelFactory.CreateInitLoadModel();
            Load.OnStatusChanged += (s, e) => { lock (LoadEvents) LoadEvents.Add(e); };
            Load.BootStrap();
        }

        public readonly string ServerDll;
        string deviceDir, assetsDir;
        Func<int, object> resolver;
        TorritixApp application;

        // Puts the app's statics back as the fixture joined them: a device test may have started the app on its own UI thread.
        public void Rejoin()
        {
            (Host.DataDir, Host.AssetsDir, Host.UiContext, Host.ResourceResolver, Host.Application) = (deviceDir, assetsDir, null, resolver, application);
            TorritixApp.Context = application;
            ServiceFactory.SetInstance(Factory);
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            try { ViewModelFactory.Init(Factory, new StringProviderAndroid(TorritixApp.Context)); }
            finally { SynchronizationContext.SetSynchronizationContext(previous); }
        }

        // What the server keeps of what clients posted (its state.json), as text.
        public string ServerState()
        {
            var f = Path.Combine(Root, "server", "state.json");
            try { return File.Exists(f) ? File.ReadAllText(f) : ""; } catch (IOException) { return ""; }
        }

        public static int FreePort()
        {
            var l = new TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int p = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return p;
        }

        // Starts the server's built dll with its state in Root/server; returns once it answers (30 s at most).
        public void StartServer(string dataDir)
        {
            var dotnet = Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet";
            // Under coreutils' timeout where there is one, so a server whose test host crashed ends within 20 minutes.
            bool bounded = File.Exists("/usr/bin/timeout");
            var psi = new ProcessStartInfo(bounded ? "/usr/bin/timeout" : dotnet)
            {
                RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
            };
            foreach (var a in (bounded ? new[] { "1200", dotnet } : new string[0]).Concat(new[] { ServerDll, "--urls", Url, "--state", Path.Combine(Root, "server"), "--data", dataDir }))
                psi.ArgumentList.Add(a);
            server = Process.Start(psi);
            server.OutputDataReceived += (s, e) => { };
            server.ErrorDataReceived += (s, e) => { };
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            using var http = new HttpClient { Timeout = TimeSpan.FromSeconds(2) };
            var end = DateTime.UtcNow.AddSeconds(30);
            while (DateTime.UtcNow < end)
            {
                if (server.HasExited) throw new InvalidOperationException("server exited with " + server.ExitCode);
                try { if (http.GetAsync(Url + "/terms").Result.IsSuccessStatusCode) return; }
                catch (AggregateException) { }
                Thread.Sleep(200);
            }
            StopServer();
            throw new TimeoutException("server did not answer on " + Url);
        }

        public void StopServer()
        {
            var p = server;
            if (p == null) return;
            try { if (!p.HasExited) p.Kill(true); p.WaitForExit(10000); } catch (InvalidOperationException) { }
            server?.Dispose();
            server = null;
        }

        public void Dispose()
        {
            StopServer();
            ViewModelFactory.Dispose();
            ServiceFactory.SetInstance(null);
            FactoryFacade.Factory = null;
            Host.Application = null;
            try { Directory.Delete(Root, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }
    }
}
