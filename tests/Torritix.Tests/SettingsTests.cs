/*
 * Drives the app through text commands on its own device folder and checks the screen text each
 * command returns, restarting or reading the fixture's server where a test needs it. Run's Do
 * sends commands and returns what is shown. Its Started list records activities as they start, so
 * tests clear it before an action and read what followed. State the tests change, such as the
 * server's seed, the connection type and the language, is restored in finally blocks. Two Runs
 * with the same device name share a folder, which lets a setting be checked across a restart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using System.Threading;
using Android.Runtime;
using Torritix.MineLia.Mobile.FenmeLio;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Services.Utils;
using Torritix.MineLia.Mobile.ViewModels;
using Xunit;
using static Torritix.Tests.AppOnDevice;

namespace Torritix.Tests
{
    // Refreshing issues, settings, language and push: each from the app's start on the device host, against the server stand-in.
    [Collection("app")]
    public class SettingsTests
    {
        readonly AppFixture app;
        public SettingsTests(AppFixture app) { this.app = app; }

        // The app on a device folder of its own (AppOnDevice), on the fixture's assets; its commands' screens are not checked.
        sealed class Run : AppOnDevice
        {
            /// <summary>
            /// Each device name gets its own folder with the settings- prefix, so tests do not
            /// share app data, while one test can reopen the same folder.
            /// </summary>
            public Run(AppFixture app, string device) : base(app, "settings-" + device, Path.Combine(app.Root, "assets"), refused: new string[0]) { }
        }

        [Fact]
        public void RefreshIssuesShowsAnIssueTheServerAddedAndRestartsAtTheSplash()
        {
            using (var run = new Run(app, "j21"))
            {
                // The issue that is added later must be absent now, so its appearance afterwards
                // proves the refresh fetched it.
                Assert.DoesNotContain("City Weekly 4/2026", run.Do("screen"));
                // City Weekly 1/2026 (downloaded the first time) and its page 2's articles, fetched and cached; the refresh removes them.
                string Articles()
                {
                    // An issue that is not yet downloaded opens its detail screen first, and
                    // tapping the payment item downloads it before the reader opens.
                    if (Activity(OpenIssue(run, "City Weekly 1/2026")) == "IssueDetailActivity")
                        run.Do("tap BTM_PaymentAdapterItem", "wait");
                    // Opens the first thumbnail and then the article view, and the screen text
                    // returned here is what the assertions inspect.
                    var articles = run.Do("tap imgThumb#1", "wait", "tap buttonTextView", "wait");
                    // Three backs return to the starting screen, so the helper can run again after
                    // the refresh.
                    run.Do("back", "wait", "back", "wait", "back", "wait");
                    return articles;
                }
                Assert.Contains("vpReaderPages ViewPager (page 0 of 2)", Articles());
                // The server is started again on a copy of its seed with one more City Weekly issue.
                var seed = JsonNode.Parse(File.ReadAllText(Path.Combine(app.ServerData, "seed.json")));
                // Cloning issue 1001 keeps its structure, and the id, title, folder, date and
                // payment model id are changed so that none clashes with the original.
                var added = seed["Issues"].AsArray().First(i => (int)i["_id"] == 1001).DeepClone();
                added["_id"] = 1004; added["Title"] = "City Weekly 4/2026"; added["ContentFolderName"] = "city-weekly-04";
                added["DatePublished"] = "2026-12-10T08:00:00Z"; added["PaymentModels"][0]["_id"] = "pm-1004-free";
                seed["Issues"].AsArray().Add(added);
                // The new issue gets the same page texts, keyed by its own id.
                seed["PageTexts"]["1004"] = seed["PageTexts"]["1001"].DeepClone();
                // The edited seed goes to a separate folder, leaving the fixture's own seed
                // unchanged.
                var data = Directory.CreateDirectory(Path.Combine(app.Root, "data-j21")).FullName;
                File.WriteAllText(Path.Combine(data, "seed.json"), seed.ToJsonString());
                app.StopServer();
                app.StartServer(data);
                try
                {
                    // Clearing the list first means only the activities started by the refresh are
                    // checked.
                    run.Started.Clear();
                    run.Do("menu Refresh issues");
                    var shown = run.Do("wait");
                    // Anything started before SplashScreen is skipped, and after it the app must
                    // go straight to the titles list.
                    Assert.Equal(new[] { "SplashScreen", "TitlesListActivity" }, run.Started.SkipWhile(a => a != "SplashScreen"));
                    Assert.Contains("City Weekly 4/2026", shown);
                    // The articles come from the server again: the article view, not the plain text view.
                    Assert.Contains("vpReaderPages ViewPager (page 0 of 2)", Articles());
                }
                finally
                {
                    // Restarts the server on its original data even when an assertion failed, so
                    // other tests in the collection see the usual seed.
                    app.StopServer();
                    app.StartServer(app.ServerData);
                }
            }
        }
        [Fact]
        public void WifiOnlyIsKeptAcrossARestartAndHonouredThenRemovingPersonalDataStartsAfresh()
        {
            using (var run = new Run(app, "j22"))
            {
                // On a fresh device folder, Wi-Fi only starts out checked.
                Assert.Contains("cbDownloadPublicationsWifiOnly CheckBox checked", run.Do("menu Settings"));
                Assert.Contains("cbDownloadPublicationsWifiOnly CheckBox unchecked", run.Do("tap llDownloadPublicationsWifiOnly"));
            }
            // The same device name means the same folder, so the unchecked setting must survive
            // the new start.
            using (var run = new Run(app, "j22"))
            {
                Assert.Contains("cbDownloadPublicationsWifiOnly CheckBox unchecked", run.Do("menu Settings"));
                run.Do("tap llDownloadPublicationsWifiOnly");
                // Wi-Fi only again: over mobile data the free issue's Download is refused, as in the download test.
                run.Do("back");
                run.Do("tap issuesGrid#0 0");
                // Collects the grid's title lines to find the row index of the wanted issue, since
                // its position is not fixed.
                var grid = run.Do("wait").Split('\n').Where(l => l.TrimStart().StartsWith("issuegriditem_title ")).ToList();
                run.Do("tap issuegriditem_title#" + grid.FindIndex(l => l.Contains("\"City Weekly 1/2026\"")));
                run.Do("wait");
                run.Do("mobile");
                // Wi-Fi is restored in the finally, so later steps are not refused if this
                // assertion fails.
                try { Assert.Contains("only over Wifi", run.Do("tap BTM_PaymentAdapterItem")); }
                finally { run.Do("wifi"); }
                // Over Wi-Fi it downloads, into My Library.
                Assert.Equal("IssueViewerActivity", Activity(run.Do("tap BTM_PaymentAdapterItem", "wait")));
                // A single item shows that the download landed in My Library.
                Assert.Contains("gvIssues GridView (1 items)", run.Do("tap \"My Library\"", "wait"));

                run.Do("menu Settings");
                Assert.Contains("\"Remove Application Data\"", run.Do("tap llRemoveAllPersonalData"));
                run.Started.Clear();
                // Confirms the Remove Application Data dialog, after which the app starts again
                // from the splash.
                run.Do("tap positive");
                var shown = run.Do("wait");
                Assert.Equal(new[] { "SplashScreen", "TitlesListActivity" }, run.Started.SkipWhile(a => a != "SplashScreen"));
                // A first start: the emptied database is migrated from version 0.
                Assert.Contains("-- toast: \"Updating the app\"", shown);
                // The user's library went with the data; the issue downloads and opens again.
                Assert.Contains("gvIssues GridView (0 items)", run.Do("tap \"My Library\"", "wait"));
                run.Do("tap \"Home\"", "wait", "tap issuesGrid#0 2", "wait");
                shown = run.Do("tap BTM_PaymentAdapterItem", "wait");
                Assert.Equal("IssueViewerActivity", Activity(shown));
                Assert.DoesNotContain("-- crash:", shown);
            }
        }

        [Fact]
        public void PickingALanguageAppliesItsStringsAndKeepsIt()
        {
            using (var run = new Run(app, "j23"))
            {
                try
                {
                    Assert.Contains("language_item_title TextView \"Deutsch\"", run.Do("menu Languages"));
                    // Item 1 is the second language in the list, and picking it switches the app
                    // at once and reloads the titles list.
                    var shown = run.Do("tap listViewLanguageList 1");
                    Assert.Contains("== activity: TitlesListActivity", shown);
                    Assert.Contains("NavigationBarButton \"Meine Bibliothek\"", shown);
                    Assert.Contains("\"Einstellungen\"", run.Do("menu"));
                }
                finally
                {
                    // The menu entry now carries its German name, so the reset taps Sprachen and
                    // then item 0.
                    run.Do("menu Sprachen");
                    run.Do("tap listViewLanguageList 0");
                }
                // The English label shows that the choice was kept and then reset.
                Assert.Contains("NavigationBarButton \"My Library\"", run.Do("screen"));
            }
        }

        [Fact]
        public void TheTokenIsRegisteredAndPushesShowInTheAppOrAsANotificationThatOpensTheSplash()
        {
            using (var run = new Run(app, "j26"))
            {
                // Reads the registration id the app stored in its private shared preferences,
                // which the server state must hold as the Token.
                var prefs = Android.App.Application.Context.GetSharedPreferences("com.google.android.gcm", Android.Content.FileCreationMode.Private);
                Assert.Contains("\"Token\":\"" + prefs.GetString("regId", "") + "\"", app.ServerState());

                // With the app in the foreground, the push is shown inside it as a message view.
                run.Do("push MessageType=PublisherMessage MessageText=Harbour festival on Sunday");
                Assert.Contains("tv_message TextView \"Harbour festival on Sunday\"", run.Do("wait"));
                run.Do("tap btn_close");

                // Once the app is in the background, the next push becomes notification 100
                // instead.
                run.Do("home");
                run.Do("push MessageType=IssuePublished Value=1003 MessageText=City Weekly");
                Assert.Contains("-- notification 100: \"City Weekly\"", run.Do("wait"));
                run.Started.Clear();
                // Opening the notification starts the app from the splash, which then shows the
                // ready-to-download message for issue 1003.
                run.Do("notification 100");
                var shown = run.Do("wait");
                Assert.Equal(new[] { "SplashScreen", "TitlesListActivity" }, run.Started.SkipWhile(a => a != "SplashScreen"));
                Assert.Contains("Issue City Weekly 3/2026 is ready to download.", shown);
            }
        }
    }
}
