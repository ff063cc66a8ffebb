using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Android.Runtime;
using Xunit;

namespace Torritix.Tests
{
    // J21 refresh, J22 settings, J23 language, J26 push: each from the app's start on the device host, against the server stand-in.
    [Collection("app")]
    public class SettingsTests
    {
        readonly AppFixture app;
        public SettingsTests(AppFixture app) { this.app = app; }

        // The app started on the fixture's device; Do runs one console command and returns what the screen showed after it.
        sealed class Run : IDisposable
        {
            public readonly Device.Phone Phone;
            readonly StringWriter screen = new StringWriter();
            readonly Device.Session session;
            public readonly List<string> Started = new List<string>();
            readonly Action changed;

            public Run(AppFixture app)
            {
                changed = () => { var a = Host.CurrentActivity?.GetType().Name; if (a != null && Started.LastOrDefault() != a) Started.Add(a); };
                Host.Changed += changed;
                Phone = Device.Phone.Start(Path.Combine(app.Root, "device"), Path.Combine(app.Root, "assets"));
                session = new Device.Session(Phone, screen);
                Do("wait");
            }

            public string Do(string command)
            {
                screen.GetStringBuilder().Clear();
                session.Execute(command);
                return screen.ToString();
            }

            public void Dispose()
            {
                Phone.WaitIdle(TimeSpan.FromSeconds(30));
                Phone.Quit();
                Host.Changed -= changed;
            }
        }

        [Fact]
        public void J21_RefreshIssuesShowsAnIssueTheServerAddedAndRestartsAtTheSplash()
        {
            using (var run = new Run(app))
            {
                Assert.DoesNotContain("City Weekly 4/2026", run.Do("screen"));
                // The server is started again on a copy of its seed with one more City Weekly issue.
                var seed = JsonNode.Parse(File.ReadAllText(Path.Combine(app.ServerData, "seed.json")));
                var added = seed["Issues"].AsArray().First(i => (int)i["_id"] == 1001).DeepClone();
                added["_id"] = 1004; added["Title"] = "City Weekly 4/2026"; added["ContentFolderName"] = "city-weekly-04";
                added["DatePublished"] = "2026-12-10T08:00:00Z"; added["PaymentModels"][0]["_id"] = "pm-1004-free";
                seed["Issues"].AsArray().Add(added);
                seed["PageTexts"]["1004"] = seed["PageTexts"]["1001"].DeepClone();
                var data = Directory.CreateDirectory(Path.Combine(app.Root, "data-j21")).FullName;
                File.WriteAllText(Path.Combine(data, "seed.json"), seed.ToJsonString());
                app.StopServer();
                app.StartServer(data);
                try
                {
                    run.Started.Clear();
                    run.Do("menu Refresh issues");
                    var shown = run.Do("wait");
                    Assert.Equal(new[] { "SplashScreen", "TitlesListActivity" }, run.Started.SkipWhile(a => a != "SplashScreen"));
                    Assert.Contains("City Weekly 4/2026", shown);
                }
                finally
                {
                    app.StopServer();
                    app.StartServer(app.ServerData);
                    run.Do("menu Refresh issues");
                }
            }
        }
    }
}
