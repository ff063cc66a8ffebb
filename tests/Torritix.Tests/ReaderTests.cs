using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.Runtime;
using Android.Views;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.FenmeLio;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.ViewModels;
using Xunit;

namespace Torritix.Tests
{
    // Download and read jobs J9-J13, J4 (find in the PDF) and J27: each from the app's start on the device host, against the
    // server stand-in. Each test has a device folder of its own, so that what one downloads is not in the next one's library.
    [Collection("app")]
    public class ReaderTests
    {
        readonly AppFixture app;
        public ReaderTests(AppFixture app) { this.app = app; }

        sealed class Run : IDisposable
        {
            public readonly Device.Phone Phone;
            public readonly string Data;
            readonly StringWriter screen = new StringWriter();
            readonly Device.Session session;

            public Run(AppFixture app, string name)
            {
                Data = Path.Combine(app.Root, "reader-" + name);
                Phone = Device.Phone.Start(Data, Path.Combine(app.Root, "assets"));
                session = new Device.Session(Phone, screen);
                Do("wait");
            }

            // Runs console commands; returns what the screen showed after the last one.
            public string Do(params string[] commands)
            {
                foreach (var c in commands)
                {
                    screen.GetStringBuilder().Clear();
                    session.Execute(c);
                }
                var shown = screen.ToString();
                Assert.DoesNotContain("-- crash:", shown);
                return shown;
            }

            public T Ui<T>(Func<T> f) => Phone.Ui.Run(f);

            // Where the app keeps an issue's file on the device.
            public string IssueFile(int id, IssueFileItemTypes type, int index = -1) =>
                ServiceFactory.Instance.Storage.GetIssueItemPath(ServiceFactory.Instance.Issues.ById(id), type, index);

            public void Dispose()
            {
                Phone.WaitIdle(TimeSpan.FromSeconds(30));
                Phone.Quit();
            }
        }

        static string Activity(string shown) => shown.Split('\n').First(l => l.StartsWith("== activity: ")).Substring(13).Split(' ')[0].Trim();

        // From the titles list: City Weekly's issues, then the issue of that title (detail screen, or the viewer once downloaded).
        static string OpenIssue(Run run, string title)
        {
            var shown = run.Do("tap title_label#0", "wait");
            var items = shown.Split('\n').Where(l => l.Contains("issuegriditem_title TextView")).ToList();
            int n = items.FindIndex(l => l.Contains("\"" + title + "\""));
            Assert.True(n >= 0, title + " not in the title's issues");
            return run.Do("tap issuegriditem_title#" + n, "wait");
        }

        static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        static IssueViewerActivity Viewer(Run run) => Assert.IsType<IssueViewerActivity>(run.Ui(() => Host.CurrentActivity));

        // A finger's tap at (x, y) of the view: Down then Up through its touch handling.
        static void TouchAt(Run run, View v, float x, float y)
        {
            run.Phone.Ui.Run(() =>
            {
                v.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, x, y));
                v.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, x, y));
            });
        }

        [Fact]
        public void J9_FreeIssueDownloadsAndOpens_CancelStopsIt_OfflineAndWifiOnlyRefuse_PaidOffersNoDownload()
        {
            using (var run = new Run(app, "j9"))
            {
                // The newest issue heads the title's list: paid and not bought, it offers Buy and no Download.
                var shown = run.Do("tap title_label#0", "wait");
                Assert.Contains("BTM_PaymentAdapterItem ButtonTriangleMark \"Buy for 3.49\"", shown);
                Assert.DoesNotContain("\"Download\"", shown);
                run.Do("back", "wait");

                shown = OpenIssue(run, "City Weekly 1/2026");
                Assert.Equal("IssueDetailActivity", Activity(shown));
                Assert.Contains("BTM_PaymentAdapterItem ButtonTriangleMark \"Download\"", shown);

                // Offline: the app says a connection is needed and starts nothing.
                run.Do("offline");
                Assert.Contains("-- toast: \"A network connection is required\"", run.Do("tap BTM_PaymentAdapterItem"));
                run.Do("online");

                // Wi-Fi only, on the mobile network: refused with the code's reason.
                var settings = ServiceFactory.Instance.Configuration.ApplicationSettings;
                settings.DownloadIssueOnWifi = true;
                Host.Wifi = false;
                try { shown = run.Do("tap BTM_PaymentAdapterItem") + run.Do("wait"); }
                finally { Host.Wifi = true; settings.DownloadIssueOnWifi = false; }
                Assert.Contains("-- toast: \"You have set that you can download issues only over Wifi Connection\"", shown);
                Assert.False(File.Exists(run.IssueFile(1001, IssueFileItemTypes.Document)));

                // Cancel right after Download: the document never lands and the issue is not downloaded.
                run.Phone.Ui.Run(() =>
                {
                    var a = Host.CurrentActivity;
                    int id(string name) => a.Resources.GetIdentifier(name, "id", a.PackageName);
                    a.FindViewById(id("BTM_PaymentAdapterItem")).PerformClick();
                    a.FindViewById(id("btn_cancel_download")).PerformClick();
                });
                shown = run.Do("wait");
                Assert.Equal("IssueDetailActivity", Activity(shown));
                Assert.Contains("downloaded_indicator CircleView gone", shown);
                Assert.False(File.Exists(run.IssueFile(1001, IssueFileItemTypes.Document)));

                // Download: progress, then the viewer on the file; PDF and thumbnails in the issue's folder, the issue in My Library,
                // the download counted on the server.
                Assert.Contains("pb_issue_download ProgressBar", run.Do("tap BTM_PaymentAdapterItem"));
                shown = run.Do("wait");
                Assert.Equal("IssueViewerActivity", Activity(shown));
                Assert.Contains("MWPdfViewCtrl page=1/4", shown);
                Assert.True(File.Exists(run.IssueFile(1001, IssueFileItemTypes.Document)));
                Assert.All(Enumerable.Range(1, 4), p => Assert.True(File.Exists(run.IssueFile(1001, IssueFileItemTypes.PageThumb, p))));
                Assert.True(ServiceFactory.Instance.Issues.ById(1001).IsInMyLibrary);
                Assert.Contains("\"Kind\":\"download\",\"IssueId\":1001", app.ServerState());
            }
        }
    }
}
