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
using static Torritix.Tests.AppOnDevice;

namespace Torritix.Tests
{
    // Download and read jobs, find in the PDF and the re-download of changed content: each from the app's start on the device
    // host, against the server stand-in. Each test has a device folder of its own and the app's services made afresh on it, as in
    // a new phone's process (the sync log the services keep in a static too), so that what one downloads or syncs is not in the
    // next one's device; the fixture's services are put back afterwards.
    [Collection("app")]
    public class ReaderTests
    {
        readonly AppFixture app;
        public ReaderTests(AppFixture app) { this.app = app; }

        sealed class Run : AppOnDevice
        {
            public Run(AppFixture app, string name) : base(app, "reader-" + name, waitForFixture: true) { }

            // Where the app keeps an issue's file on the device.
            public string IssueFile(int id, IssueFileItemTypes type, int index = -1) =>
                ServiceFactory.Instance.Storage.GetIssueItemPath(ServiceFactory.Instance.Issues.ById(id), type, index);
        }

        static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        static IssueViewerActivity Viewer(Run run) => Assert.IsType<IssueViewerActivity>(run.Ui(() => Host.CurrentActivity));

        // From the app's start: City Weekly 1/2026 (free) downloaded; the viewer opens on it.
        static string DownloadAndOpen1001(Run run)
        {
            OpenIssue(run, "City Weekly 1/2026");
            run.Do("tap BTM_PaymentAdapterItem");
            var shown = run.Do("wait");
            Assert.Equal("IssueViewerActivity", Activity(shown));
            return shown;
        }

        static MWPdfViewCtrl Pdf(Run run) => Field<MWPdfViewCtrl>(Viewer(run), "pdfViewControl");
        static PdfViewModel PdfModel(Run run) => Field<PdfViewModel>(Viewer(run), "model");

        // A tap in the middle of the page's overlay n as the screen shows it ("at X,Y size WxH"), in the order of the
        // server's annotations for page 2 of 1001: 0 link, 1 e-mail, 2 video, 3 TOC hot-spot, 4 HTML.
        static string TapOverlay(Run run, int n)
        {
            var m = System.Text.RegularExpressions.Regex.Matches(run.Do("screen"), @" at (\d+),(\d+) size (\d+)x(\d+)")[n];
            int v(int g) => int.Parse(m.Groups[g].Value);
            return run.Do("tap MWPdfViewCtrl " + (v(1) + v(3) / 2) + " " + (v(2) + v(4) / 2)) + run.Do("wait");
        }

        [Fact]
        public void FreeIssueDownloadsAndOpens_CancelStopsIt_OfflineAndWifiOnlyRefuse_PaidOffersNoDownload()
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
                finally { Host.Wifi = true; }
                Assert.Contains("-- toast: \"You have set that you can download issues only over Wifi Connection\"", shown);
                settings.DownloadIssueOnWifi = false;   // the Wi-Fi-only setting off: the next downloads go over any network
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

                // The server gone during a download: the download ends, its bar goes and Download can be tapped again.
                app.StopServer();
                try { shown = run.Do("tap BTM_PaymentAdapterItem", "wait"); }
                finally { app.StartServer(app.ServerData); }
                Assert.Equal("IssueDetailActivity", Activity(shown));
                Assert.Contains("pb_issue_download ProgressBar invisible", shown);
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
        [Fact]
        public void ViewerTurnsPagesJumpsByThumbnailAndTocRemembersThePageAndLeavesThroughTheRouter()
        {
            using (var run = new Run(app, "j10"))
            {
                var shown = DownloadAndOpen1001(run);
                Assert.Contains("MWPdfViewCtrl page=1/4", shown);       // the page count is the file's
                Assert.Contains("EcoGallery (4 items)", shown);
                Assert.Contains("SeekBar value=0/3", shown);

                Assert.Contains("MWPdfViewCtrl page=2/4", run.Do("swipe MWPdfViewCtrl left", "wait"));    // next
                Assert.Contains("MWPdfViewCtrl page=1/4", run.Do("swipe MWPdfViewCtrl right", "wait"));   // previous
                Assert.Contains("MWPdfViewCtrl page=1/4", run.Do("swipe MWPdfViewCtrl right", "wait"));   // nothing before the first

                Assert.Contains("MWPdfViewCtrl page=3/4", run.Do("tap imgThumb#2", "wait"));
                Assert.Equal(3, PdfModel(run).CurrentPage);

                // The TOC slider (home button) jumps to an entry's page.
                run.Do("tap ibHome");
                shown = run.Do("tap pageTitle#3", "wait");
                Assert.Contains("pageTitle TextView \"Events\"", shown);
                Assert.Contains("MWPdfViewCtrl page=4/4", shown);

                // The page is remembered; leaving goes back through the router to the title's issues.
                var prefs = ServiceFactory.Instance.Preferences;
                Assert.Equal((1001, 4), (prefs.LastVisitedIssue, prefs.LastVisitedIssuePage));
                Assert.Equal("IssueGridViewList", Activity(run.Do("back", "wait")));

                // Read (bottom bar) reopens it at that page.
                shown = run.Do("tap \"Read\"", "wait");
                Assert.Equal("IssueViewerActivity", Activity(shown));
                Assert.Contains("MWPdfViewCtrl page=4/4", shown);
            }
        }

        [Fact]
        public void PageOverlaysOpenTheLinkTheMailChooserTheVideoShowHtmlAndJumpToTheTocPage()
        {
            using (var run = new Run(app, "j11"))
            {
                DownloadAndOpen1001(run);
                var shown = run.Do("tap imgThumb#1", "wait");
                Assert.Contains("MWPdfViewCtrl page=2/4", shown);
                // The HTML annotation is shown in its own view over the page.
                Assert.Contains("HtmlAnnotationView url=data:text/html, html=\"<html><head><style>.note{font-weight:bold}</style></head><body><div class=\"note\">Ferries every hour</div>", shown);
                // A contents entry's page shows that page's overlays (page 3 has none), then back to page 2's.
                run.Do("tap ibHome");
                shown = run.Do("tap pageTitle#2", "wait");
                Assert.Contains("MWPdfViewCtrl page=3/4", shown);
                Assert.DoesNotContain("HtmlAnnotationView", shown);
                Assert.Contains("HtmlAnnotationView", run.Do("tap imgThumb#1", "wait"));

                // E-mail: a mail app is asked for (an intent outside the app), to the annotation's address.
                shown = TapOverlay(run, 1);
                Assert.Equal(1, Count(shown, "-- intent: "));
                Assert.Contains("-- intent: android.intent.action.SEND message/rfc822 android.intent.extra.EMAIL=[letters@example.com]", shown);

                // Video: the player shows the annotation's source.
                shown = TapOverlay(run, 2);
                Assert.Contains("video=" + app.Url + "/cdn/video-harbour.mp4", shown);
                run.Do("back");

                // TOC hot-spot: jumps to its page.
                Assert.Contains("MWPdfViewCtrl page=4/4", TapOverlay(run, 3));

                // Link: the web viewer on the annotation's URL.
                run.Do("tap imgThumb#1", "wait");
                shown = TapOverlay(run, 0);
                Assert.Equal("WebViewActivity", Activity(shown));
                Assert.Contains("url=https://example.com/ferry-timetable", shown);
            }
        }
        [Fact]
        public void TextViewShowsThePageHtmlChangesAndKeepsSizeAndThemeAndBackReturnsThePage()
        {
            using (var run = new Run(app, "j12"))
            {
                DownloadAndOpen1001(run);
                var shown = run.Do("tap buttonTextView", "wait");
                Assert.Equal("TextViewActivity", Activity(shown));
                Assert.Contains("viewpager ViewPager (page 0 of 4)", shown);
                Assert.Contains("webView ExtendedWebView url=" + app.Url + "/cdn/city-weekly-01-page-1.html", shown);

                // A tap on the page shows the bar; its settings pop-up: text bigger, then sepia.
                Assert.Contains("toolbar RelativeLayout\n", run.Do("tap webView 100 100"));
                Assert.Contains("-- popup:", run.Do("tap tb_settings"));
                var settings = TextViewViewSettings.Default;
                int zoom = settings.ZoomLevel;
                string Size(object times) => "js: fontSize=(parseInt(current.replace('px',''))*" + times + ")";
                shown = run.Do("tap btnZoomPlus", "tap btnSepiaTheme", "wait");
                Assert.Contains(Size(settings.ZoomFactor), shown);
                Assert.Contains("js: background='#F4E9DC'", shown);
                // Kept: opened again, the page gets the bigger text and sepia at once.
                run.Do("back", "wait");
                shown = run.Do("tap buttonTextView", "wait");
                Assert.Contains(Size(zoom + 1), shown);
                Assert.Contains("js: background='#F4E9DC'", shown);

                // Another page, then back: the viewer shows that page.
                Assert.Contains("url=" + app.Url + "/cdn/city-weekly-01-page-3.html", run.Do("tap viewpager 2", "wait"));
                shown = run.Do("back", "wait");
                Assert.Equal("IssueViewerActivity", Activity(shown));
                Assert.Contains("MWPdfViewCtrl page=3/4", shown);
            }
        }

        [Fact]
        public void ArticleViewShowsTheIssuesArticlesPlaysTheAudioAndBackReturnsTheArticlesFirstPage()
        {
            using (var run = new Run(app, "j13"))
            {
                DownloadAndOpen1001(run);
                run.Do("tap imgThumb#1", "wait");                 // page 2 belongs to an article
                var shown = run.Do("tap buttonTextView", "wait");
                Assert.Equal("ArticleViewActivity", Activity(shown));
                Assert.Contains("vpReaderPages ViewPager (page 0 of 2)", shown);
                Assert.Contains("reader_web_view ExtendedWebView url=" + app.Url + "/cdn/articles/art-1001-harbour.html", shown);
                Assert.Contains("reader_web_view ExtendedWebView url=" + app.Url + "/cdn/articles/art-1001-market.html", shown);

                // The article's audio track: the controller's play and pause.
                var model = Field<Torritix.MineLia.Mobile.ViewModels.Shared.ArticleViewPageModel>(run.Ui(() => Host.CurrentActivity), "model");
                Assert.EndsWith(".mp3", model.GetMusicUrlForArticle(0));
                Assert.Contains("player_view SurfaceView", shown);
                Assert.DoesNotContain("player_view SurfaceView invisible", shown);
                Assert.Contains("-- media controller: MusicMediaController  [pause: paused]", run.Do("tap player_view"));
                Assert.Contains("-- media controller: MusicMediaController  [pause: playing]", run.Do("tap pause"));
                Assert.Contains("-- media controller: MusicMediaController  [pause: paused]", run.Do("tap pause"));

                // The second article (no audio), styles as in the text view, then back: the viewer on that article's first page.
                shown = run.Do("tap vpReaderPages 1", "wait");
                Assert.Contains("player_view SurfaceView invisible", shown);
                Assert.Contains("lblPageNumber TextView \"2. Autumn market\"", run.Do("tap reader_web_view 100 100"));
                Assert.Contains("-- popup:", run.Do("tap options_background"));
                Assert.Contains("js: background='#303030'", run.Do("tap btnWhiteTheme"));   // white on black
                run.Do("tap btnBlackTheme");
                shown = run.Do("back", "wait");
                Assert.Equal("IssueViewerActivity", Activity(shown));
                Assert.Contains("MWPdfViewCtrl page=3/4", shown);
                Assert.DoesNotContain("HtmlAnnotationView", shown);   // page 2's overlays left with page 2
            }
        }
        // The action bar's search box: opened, typed into and submitted; or (text null) emptied and closed.
        static string Search(Run run, string text)
        {
            run.Phone.Ui.Run(() =>
            {
                var a = Host.CurrentActivity;
                int id(string name) => a.Resources.GetIdentifier(name, "id", a.PackageName);
                var box = (Android.Support.V7.Widget.SearchView)a.OptionsMenu.FindItem(id("menu_search")).ActionView;
                if (text == null) { box.FindViewById(id("search_close_btn")).PerformClick(); box.FindViewById(id("search_close_btn")).PerformClick(); return; }
                box.FindViewById(id("search_button")).PerformClick();
                var field = (Android.Widget.EditText)box.FindViewById(id("search_src_text"));
                field.Text = text;
                field.PerformEditorAction(Android.Views.InputMethods.ImeAction.Search);
            });
            return run.Do("wait");
        }

        [Fact]
        public void SearchInThePdfFindsTheWordOnItsPageAndClearsOnClose()
        {
            using (var run = new Run(app, "j4"))
            {
                DownloadAndOpen1001(run);
                var results = Field<SearchResults>(Pdf(run), "searchResults");

                // "market" is on page 3 only: the viewer turns there and marks it.
                Assert.Contains("MWPdfViewCtrl page=3/4", Search(run, "market"));
                Assert.True(results.HasResults);
                Assert.Equal(3, results.CurrentPage);
                Assert.Equal(3, PdfModel(run).CurrentPage);

                // Closing the search clears the marks.
                Search(run, null);
                Assert.False(results.HasResults);

                // A word not in the issue: nothing found, the page stays.
                Assert.Contains("MWPdfViewCtrl page=3/4", Search(run, "zebra"));
                Assert.False(results.HasResults);
            }
        }
        [Fact]
        public void AnIssueOptimisedAfterItsDownloadAsksFirst_CancelOpensTheOldCopy_ConfirmDeletesItForANewDownload()
        {
            using (var run = new Run(app, "j27"))
            {
                DownloadAndOpen1001(run);
                // That download was three hours ago: the library entry's date is set back.
                using (var db = new SQLite.SQLiteConnection(ServiceFactory.Instance.DatabasePath, false))
                    Assert.Equal(1, db.Execute("update MyLibraryItem set DateModified=? where IssueId=?", DateTime.UtcNow.AddHours(-3), 1001));
            }

            // The server has optimised 1001's content since (a minute ago, more than an hour after that download).
            var seed = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Path.Combine(app.ServerData, "seed.json")));
            var issue = seed["Issues"].AsArray().First(i => (int)i["_id"] == 1001);
            issue["DateOptimized"] = DateTime.UtcNow.AddMinutes(-1).ToString("o");
            issue["DateModified"] = DateTime.UtcNow.ToString("o");
            var data = Directory.CreateDirectory(Path.Combine(app.Root, "data-optimised")).FullName;
            File.WriteAllText(Path.Combine(data, "seed.json"), seed.ToJsonString());
            app.StopServer();
            app.StartServer(data);
            try
            {
                using (var run = new Run(app, "j27"))
                {
                    // The app's start synced the issues minutes ago; Refresh issues fetches them again.
                    Assert.Contains("-- toast: \"Issues refreshed", run.Do("menu Refresh issues") + run.Do("wait"));
                    var shown = OpenIssue(run, "City Weekly 1/2026");
                    Assert.Contains("-- dialog: ", shown);
                    Assert.Contains("tv_message TextView \"" + run.Ui(() => Host.CurrentActivity.GetString(Resource.String.can_not_open_issue_version_update_needed)), shown);

                    // Cancel: the copy on the device opens.
                    shown = run.Do("tap btn_cancel", "wait");
                    Assert.Equal("IssueViewerActivity", Activity(shown));
                    Assert.Contains("MWPdfViewCtrl page=1/4", shown);
                    run.Do("back", "wait");

                    // Confirm: the files are deleted and the issue shows its details, to be downloaded again.
                    var doc = run.IssueFile(1001, IssueFileItemTypes.Document);
                    shown = run.Do("tap issuegriditem_title#1", "wait");
                    Assert.Contains("-- dialog: ", shown);
                    shown = run.Do("tap btn_ok", "wait");
                    Assert.False(File.Exists(doc));
                    Assert.Equal("IssueDetailActivity", Activity(shown));
                    Assert.Contains("BTM_PaymentAdapterItem ButtonTriangleMark \"Download\"", shown);
                    run.Do("tap BTM_PaymentAdapterItem");
                    shown = run.Do("wait");
                    Assert.Equal("IssueViewerActivity", Activity(shown));
                    Assert.True(File.Exists(doc));
                    // The new copy opens without asking.
                    run.Do("back", "wait");
                    shown = run.Do("tap issuegriditem_title#1", "wait");
                    Assert.DoesNotContain("-- dialog: ", shown);
                    Assert.Equal("IssueViewerActivity", Activity(shown));
                }
            }
            finally
            {
                app.StopServer();
                app.StartServer(app.ServerData);
            }
        }
    }
}
