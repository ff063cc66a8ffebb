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
    // Download and read jobs J9-J13, J4 (find in the PDF) and J27: each from the app's start on the device host, against the
    // server stand-in. Each test has a device folder of its own and the app's services made afresh on it, as in a new phone's
    // process (the sync log the services keep in a static too), so that what one downloads or syncs is not in the next one's
    // device; the fixture's services are put back afterwards.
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

        // From the titles list: City Weekly's issues, then the issue of that title (detail screen, or the viewer once downloaded).
        static string OpenIssue(Run run, string title)
        {
            var shown = run.Do("tap title_label#0", "wait");
            var items = shown.Split('\n').Where(l => l.Contains("issuegriditem_title TextView")).ToList();
            int n = items.FindIndex(l => l.Contains("\"" + title + "\""));
            Assert.True(n >= 0, title + " not in the title's issues");
            return run.Do("tap issuegriditem_title#" + n, "wait");
        }

        static System.Collections.Generic.IEnumerable<View> Views(View v)
        {
            yield return v;
            if (v is ViewGroup g)
                foreach (var c in g.Children.ToList())
                    foreach (var d in Views(c)) yield return d;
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


        // From the app's start: City Weekly 1/2026 (free) downloaded; the viewer opens on it.
        static string DownloadAndOpen1001(Run run)
        {
            OpenIssue(run, "City Weekly 1/2026");
            run.Do("tap BTM_PaymentAdapterItem");
            var shown = run.Do("wait");
            Assert.Equal("IssueViewerActivity", Activity(shown));
            // The device host has no layout pass: the viewer is given the screen, as a layout would give it.
            var pdf = Pdf(run);
            run.Phone.Ui.Run(() =>
            {
                var m = pdf.Resources.DisplayMetrics;
                pdf.Layout(0, 0, m.WidthPixels, m.HeightPixels);
            });
            return shown;
        }

        static MWPdfViewCtrl Pdf(Run run) => Field<MWPdfViewCtrl>(Viewer(run), "pdfViewControl");
        static PdfViewModel PdfModel(Run run) => Field<PdfViewModel>(Viewer(run), "model");

        // A finger drawn across the page from x0 to x1 at mid height.
        static string Swipe(Run run, float x0, float x1)
        {
            var pdf = Pdf(run);
            run.Phone.Ui.Run(() =>
            {
                float y = pdf.Height / 2f;
                pdf.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, x0, y));
                pdf.DispatchTouchEvent(new MotionEvent(MotionEventActions.Move, (x0 + x1) / 2, y));
                pdf.DispatchTouchEvent(new MotionEvent(MotionEventActions.Move, x1, y));
                pdf.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, x1, y));
            });
            return run.Do("wait");
        }

        // A tap on the middle of the page's overlay for the server's annotation (the overlays lie over the PDF view).
        static string TapOverlay(Run run, string annotationId)
        {
            var viewer = Viewer(run);
            var overlays = Field<System.Collections.Generic.List<OverlayFactoryDroid>>(viewer, "overlays");
            var o = overlays.Single(x => x._annotation.Id == annotationId);
            var v = o.OverlayView;
            TouchAt(run, Pdf(run), v.GetX() + v.LayoutParameters.Width / 2f, v.GetY() + v.LayoutParameters.Height / 2f);
            return run.Do("wait");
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
        public void J10_ViewerTurnsPagesJumpsByThumbnailAndTocRemembersThePageAndLeavesThroughTheRouter()
        {
            using (var run = new Run(app, "j10"))
            {
                var shown = DownloadAndOpen1001(run);
                Assert.Contains("MWPdfViewCtrl page=1/4", shown);       // the page count is the file's
                Assert.Contains("EcoGallery (4 items)", shown);
                Assert.Contains("SeekBar value=0/3", shown);

                int w = run.Ui(() => Pdf(run).Width);
                Assert.Contains("MWPdfViewCtrl page=2/4", Swipe(run, w * 0.9f, w * 0.1f));   // next
                Assert.Contains("MWPdfViewCtrl page=1/4", Swipe(run, w * 0.1f, w * 0.9f));   // previous
                Assert.Contains("MWPdfViewCtrl page=1/4", Swipe(run, w * 0.1f, w * 0.9f));   // nothing before the first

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
                run.Phone.Ui.Run(() => Views(Host.CurrentActivity.Window.DecorView).OfType<Android.Widget.TextView>().First(t => t.Text == "Read").PerformClick());
                shown = run.Do("wait");
                Assert.Equal("IssueViewerActivity", Activity(shown));
                Assert.Contains("MWPdfViewCtrl page=4/4", shown);
            }
        }

        [Fact]
        public void J11_PageOverlaysOpenTheLinkTheMailChooserTheVideoShowHtmlAndJumpToTheTocPage()
        {
            using (var run = new Run(app, "j11"))
            {
                DownloadAndOpen1001(run);
                var shown = run.Do("tap imgThumb#1", "wait");
                Assert.Contains("MWPdfViewCtrl page=2/4", shown);
                // The HTML annotation is shown in its own view over the page.
                var html = run.Ui(() => Views(Pdf(run)).OfType<HtmlAnnotationView>().Single().Data);
                Assert.Contains("<div class=\"note\">Ferries every hour</div>", html);
                // A contents entry's page shows that page's overlays (page 3 has none), then back to page 2's.
                run.Do("tap ibHome");
                shown = run.Do("tap pageTitle#2", "wait");
                Assert.Contains("MWPdfViewCtrl page=3/4", shown);
                Assert.DoesNotContain("HtmlAnnotationView", shown);
                Assert.Contains("HtmlAnnotationView", run.Do("tap imgThumb#1", "wait"));

                // E-mail: a mail app is asked for (an intent outside the app), to the annotation's address.
                var sent = new System.Collections.Generic.List<Android.Content.Intent>();
                Host.ActivityFactory = i =>
                {
                    sent.Add(i);
                    return i.ComponentType != null ? (Android.App.Activity)Activator.CreateInstance(i.ComponentType) : null;
                };
                try { TapOverlay(run, "ann-1001-2-email"); }
                finally { Host.ActivityFactory = null; }
                var mail = sent.Single();
                Assert.Equal(Android.Content.Intent.ActionSend, mail.Action);
                Assert.Equal("message/rfc822", mail.Type);
                Assert.Equal(new[] { "letters@example.com" }, mail.Extras.GetStringArray(Android.Content.Intent.ExtraEmail));

                // Video: the player shows the annotation's source.
                shown = TapOverlay(run, "ann-1001-2-video");
                Assert.Contains("video=" + app.Url + "/cdn/video-harbour.mp4", shown);
                run.Do("back");

                // TOC hot-spot: jumps to its page.
                Assert.Contains("MWPdfViewCtrl page=4/4", TapOverlay(run, "ann-1001-2-toc"));

                // Link: the web viewer on the annotation's URL.
                run.Do("tap imgThumb#1", "wait");
                shown = TapOverlay(run, "ann-1001-2-link");
                Assert.Equal("WebViewActivity", Activity(shown));
                Assert.Contains("url=https://example.com/ferry-timetable", shown);
            }
        }
        // The web view of the pager's current page.
        static ExtendedWebView CurrentWebPage(Run run, string pager) => run.Ui(() =>
        {
            var a = Host.CurrentActivity;
            var vp = (Android.Support.V4.View.ViewPager)a.FindViewById(a.Resources.GetIdentifier(pager, "id", a.PackageName));
            return Views(vp).OfType<ExtendedWebView>().First(w => ((View)w.Parent).Visibility == ViewStates.Visible);
        });

        // The reader's settings pop-up (font size, theme): its button by id.
        static void TapSetting(Run run, string id) => run.Phone.Ui.Run(() =>
        {
            var a = (BaseFragmentActivity)Host.CurrentActivity;
            a.PopUpMenuInstance.ContentView.FindViewById(a.Resources.GetIdentifier(id, "id", a.PackageName)).PerformClick();
        });

        [Fact]
        public void J12_TextViewShowsThePageHtmlChangesAndKeepsSizeAndThemeAndBackReturnsThePage()
        {
            using (var run = new Run(app, "j12"))
            {
                DownloadAndOpen1001(run);
                var shown = run.Do("tap buttonTextView", "wait");
                Assert.Equal("TextViewActivity", Activity(shown));
                Assert.Contains("viewpager ViewPager (page 0 of 4)", shown);
                Assert.Contains("webView ExtendedWebView url=" + app.Url + "/cdn/city-weekly-01-page-1.html", shown);

                // A tap on the page shows the bar; its settings: text bigger, then sepia.
                var page = CurrentWebPage(run, "viewpager");
                TouchAt(run, page, 100, 100);
                Assert.Contains("toolbar RelativeLayout\n", run.Do("screen"));
                run.Do("tap tb_settings");
                var settings = TextViewViewSettings.Default;
                int zoom = settings.ZoomLevel;
                TapSetting(run, "btnZoomPlus");
                TapSetting(run, "btnSepiaTheme");
                run.Do("wait");
                Assert.Contains(page.EvaluatedScripts, js => js.Contains("fontSize=(parseInt(current.replace('px',''))*" + settings.ZoomFactor + ")"));
                Assert.Contains(page.EvaluatedScripts, js => js.Contains("document.body.style.background='#F4E9DC'"));
                // Kept in the app's preferences.
                var kept = ServiceFactory.Instance.SharedPreferences.ObjectForKey<TextViewViewSettings>("TextViewViewSettings");
                Assert.Equal(zoom + 1, kept.ZoomLevel);
                Assert.Equal(Torritix.MineLia.Mobile.Domain.Themes.TextViewStyles.TextViewStyleCode.SepiaStyle, kept.ColorThemeCode);
                TapSetting(run, "btnWhiteTheme");
                TapSetting(run, "btnZoomMinus");

                // Another page, then back: the viewer shows that page.
                Assert.Contains("url=" + app.Url + "/cdn/city-weekly-01-page-3.html", run.Do("tap viewpager 2", "wait"));
                shown = run.Do("back", "wait");
                Assert.Equal("IssueViewerActivity", Activity(shown));
                Assert.Contains("MWPdfViewCtrl page=3/4", shown);
            }
        }

        [Fact]
        public void J13_ArticleViewShowsTheIssuesArticlesPlaysTheAudioAndBackReturnsTheArticlesFirstPage()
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
                var activity = (ArticleViewActivity)run.Ui(() => Host.CurrentActivity);
                var model = Field<Torritix.MineLia.Mobile.ViewModels.Shared.ArticleViewPageModel>(activity, "model");
                Assert.StartsWith("1. ", run.Ui(() => Field<Android.Widget.TextView>(activity, "tvPageNumber").Text));
                Assert.EndsWith(".mp3", model.GetMusicUrlForArticle(0));
                Assert.Contains("player_view SurfaceView", shown);
                Assert.DoesNotContain("player_view SurfaceView invisible", shown);
                run.Do("tap player_view");
                var controller = Field<MusicMediaController>(activity, "mController");
                Assert.True(run.Ui(() => controller.IsShowing));
                run.Phone.Ui.Run(() => controller.Player.Start());
                Assert.True(run.Ui(() => activity.IsPlaying));
                run.Phone.Ui.Run(() => controller.Player.Pause());
                Assert.False(run.Ui(() => activity.IsPlaying));

                // The second article (no audio), styles as in the text view, then back: the viewer on that article's first page.
                shown = run.Do("tap vpReaderPages 1", "wait");
                Assert.Contains("player_view SurfaceView invisible", shown);
                var page = CurrentWebPage(run, "vpReaderPages");
                TouchAt(run, page, 100, 100);
                run.Do("tap options_background");
                TapSetting(run, "btnWhiteTheme");                   // white on black
                Assert.Contains(page.EvaluatedScripts, js => js.Contains("document.body.style.background='#303030'"));
                TapSetting(run, "btnBlackTheme");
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
        public void J4_SearchInThePdfFindsTheWordOnItsPageAndClearsOnClose()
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
        public void J27_AnIssueOptimisedAfterItsDownloadAsksFirst_CancelOpensTheOldCopy_ConfirmDeletesItForANewDownload()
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
