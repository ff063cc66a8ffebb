using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.FenmeLio;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Services.Utils;
using Torritix.MineLia.Mobile.ViewModels;
using Xamarin.InAppBilling;
using Xunit;
using static Torritix.Tests.AppOnDevice;

namespace Torritix.Tests
{
    // Bookmarks, My Library and Read: each from the app's start on the device host, against the server stand-in.
    // Each test has a device folder of its own (a new device, so a new user): nothing read, bookmarked or downloaded yet.
    [Collection("app")]
    public class LibraryTests
    {
        readonly AppFixture app;
        public LibraryTests(AppFixture app) { this.app = app; }

        // The app on a new device of its own (AppOnDevice), once the fixture's bootstrap has ended; no command may show a "!! " line.
        sealed class Run : AppOnDevice
        {
            public Run(AppFixture app) : base(app, "library-" + Guid.NewGuid().ToString("N"), waitForFixture: true, refused: new[] { "-- crash:", "!! " }) { }
        }

        static IServiceFactory F => ServiceFactory.Instance;

        static string Activity(string shown) => shown.Split('\n').Last(l => l.StartsWith("== activity: ")).Substring(13).Split(' ')[0].Trim();

        // The viewer's page as the screen shows it ("3/4").
        static string Page(string shown) => shown.Split('\n').Single(l => l.Contains("MWPdfViewCtrl page=")).Split("page=")[1].Trim();

        // The bookmark button in the viewer's menu, and whether it is drawn set.
        static bool BookmarkSet(Run run)
        {
            var line = run.Do("menu").Split('\n').Single(l => l.Contains("action_bookmark"));
            Assert.Contains("[BookmarkDrawable", line);
            return line.Contains(" selected]");
        }

        // The pages of this user's bookmarks for the issue, on the device and on the server.
        static List<int> LocalPages(int issue) => F.Bookmarks.GetUsersBookmarks().Where(b => b.IssueId == issue).Select(b => b.PageNumber).OrderBy(p => p).ToList();
        List<int> ServerPages(int issue)
        {
            var user = F.Users.GetUser().Id;
            return JsonNode.Parse(app.ServerState())["Bookmarks"].AsArray()
                .Where(b => (string)b["UserId"] == user && (int)b["IssueId"] == issue).Select(b => (int)b["PageNumber"]).OrderBy(p => p).ToList();
        }

        // The rows of the Bookmarks / My Library grid as "text of the row's lines", empty filler cells left out.
        static List<string> Rows(string shown)
        {
            var rows = new List<string>();
            foreach (var l in shown.Split('\n'))
            {
                if (l.Contains("] BookmarksGridViewItem") || l.Contains("] IssueGridViewItem")) rows.Add("");
                else if (l.Contains("] EmptyGridItem") || l.Contains("navBar")) break;
                else if (rows.Count > 0) rows[rows.Count - 1] += l.Trim() + "\n";
            }
            return rows;
        }

        static int RowOf(string shown, string text)
        {
            int n = Rows(shown).FindIndex(r => r.Contains(text));
            Assert.True(n >= 0, text + " not in the grid");
            return n;
        }

        // City Weekly 1/2026 (free) from the titles list: downloaded and open in the viewer at its first page.
        static string Download1001(Run run)
        {
            var shown = run.Do("tap \"Home\"", "wait", "tap issuesGrid 2", "wait", "tap BTM_PaymentAdapterItem", "wait");
            Assert.Equal("IssueViewerActivity", Activity(shown));
            Assert.Equal("1/4", Page(shown));
            return shown;
        }

        // City Weekly 2/2026 (2.99), bought through the store (the test's own purchase), downloaded and open in the viewer.
        static string BuyAndDownload1002(Run run)
        {
            InAppBillingServiceConnection.RegisterCompletedPurchase("demo.issue.1002");
            try
            {
                var shown = run.Do("tap \"Home\"", "wait", "tap issuesGrid 1", "wait");
                Assert.Contains("\"Buy for 2.99\"", shown);
                // The app first says the issue is not in a subscription; OK goes on to the store.
                Assert.Contains("-- dialog", run.Do("tap BTM_PaymentAdapterItem", "wait"));
                shown = run.Do("tap btn_ok", "wait");
                Assert.Contains("BTM_PaymentAdapterItem ButtonTriangleMark \"Download\"", shown);
                shown = run.Do("tap BTM_PaymentAdapterItem", "wait");
                Assert.Equal("IssueViewerActivity", Activity(shown));
                return shown;
            }
            finally { InAppBillingServiceConnection.ClearRegisteredPurchases(); }
        }

        [Fact]
        public void TheViewersBookmarkButtonSetsAndClearsTheCurrentPagesBookmarkHereAndOnTheServer()
        {
            using (var run = new Run(app))
            {
                Download1001(run);
                Assert.False(BookmarkSet(run));

                // Page 1, then page 3: each is bookmarked and the button shows it set.
                run.Do("menu action_bookmark", "wait");
                Assert.True(BookmarkSet(run));
                Assert.Equal("3/4", Page(run.Do("tap lvToc 2", "wait")));
                Assert.False(BookmarkSet(run));
                run.Do("menu action_bookmark", "wait");
                Assert.True(BookmarkSet(run));
                Assert.Equal(new[] { 1, 3 }, LocalPages(1001));
                Assert.Equal(new[] { 1, 3 }, ServerPages(1001));

                // Back on page 1 the button shows its bookmark; tapping again removes it, here and on the server.
                Assert.Equal("1/4", Page(run.Do("tap lvToc 0", "wait")));
                Assert.True(BookmarkSet(run));
                run.Do("menu action_bookmark", "wait");
                Assert.False(BookmarkSet(run));
                Assert.Equal(new[] { 3 }, LocalPages(1001));
                Assert.Equal(new[] { 3 }, ServerPages(1001));
            }
        }

        [Fact]
        public void BookmarksTabListsThePagesOpensOneAndDeletesThePickedOnes()
        {
            using (var run = new Run(app))
            {
                // None yet: the grid is empty, its "no items" panel shows and Select is off.
                var shown = run.Do("tap \"Bookmarks\"", "wait");
                Assert.Equal("BookmarksActivity", Activity(shown));
                Assert.Contains("gvIssues GridView (0 items)", shown);
                Assert.Contains("btnSelect Button \"Select\" disabled", shown);
                Assert.DoesNotContain("llNoItems LinearLayout gone", shown);

                Download1001(run);
                foreach (var toc in new[] { 0, 1, 3 })   // pages 1, 2 and 4
                    run.Do("tap lvToc " + toc, "wait", "menu action_bookmark", "wait");

                shown = run.Do("tap \"Bookmarks\"", "wait");
                var rows = Rows(shown);
                Assert.Equal(3, rows.Count);
                Assert.All(rows, r => Assert.Contains("\"Issue: City Weekly 1/2026\"", r));
                Assert.Equal(new[] { "1", "2", "4" }, rows.Select(r => r.Split("\"Page: ")[1].Split('"')[0]).OrderBy(p => p));
                Assert.Contains("llNoItems LinearLayout gone", shown);

                // A bookmark opens the viewer at its page.
                shown = run.Do("tap gvIssues " + RowOf(shown, "\"Page: 2\""), "wait");
                Assert.Equal("IssueViewerActivity", Activity(shown));
                Assert.Equal("2/4", Page(shown));

                // Select, pick pages 1 and 4, Remove, confirm: only page 2 is left, here and on the server.
                shown = run.Do("tap \"Bookmarks\"", "wait", "tap btnSelect");
                Assert.Contains("btnSelect Button \"Cancel\"", shown);
                run.Do("tap gvIssues " + RowOf(shown, "\"Page: 1\""));
                shown = run.Do("tap gvIssues " + RowOf(shown, "\"Page: 4\""));
                Assert.Equal(2, shown.Split('\n').Count(l => l.Contains("CC_IssueGridChecked") && !l.Contains(" gone")));
                Assert.Contains("llConfirmRemove LinearLayout\n", run.Do("tap ivRemove"));
                shown = run.Do("tap btnConfirmRemove", "wait");
                rows = Rows(shown);
                Assert.Single(rows);
                Assert.Contains("\"Page: 2\"", rows[0]);
                Assert.Contains("btnSelect Button \"Select\"", shown);
                Assert.Equal(new[] { 2 }, LocalPages(1001));
                Assert.Equal(new[] { 2 }, ServerPages(1001));
            }
        }

        [Fact]
        public void MyLibraryListsTheDownloadedIssuesOpensOneAndDeletesThePickedOneWithItsFiles()
        {
            using (var run = new Run(app))
            {
                var shown = run.Do("tap \"My Library\"", "wait");
                Assert.Equal("MyLibraryActivity", Activity(shown));
                Assert.Contains("gvIssues GridView (0 items)", shown);
                Assert.Contains("btnSelect Button \"Select\" disabled", shown);
                Assert.DoesNotContain("llNoItems LinearLayout gone", shown);

                Download1001(run);
                BuyAndDownload1002(run);
                var pdf1001 = F.Storage.GetIssueItemPath(F.Issues.ById(1001), IssueFileItemTypes.Document);
                var pdf1002 = F.Storage.GetIssueItemPath(F.Issues.ById(1002), IssueFileItemTypes.Document);
                Assert.True(File.Exists(pdf1001) && File.Exists(pdf1002));

                shown = run.Do("tap \"My Library\"", "wait");
                var rows = Rows(shown);
                Assert.Equal(2, rows.Count);
                Assert.Contains(rows, r => r.Contains("issuegriditem_title TextView \"City Weekly 1/2026\""));
                Assert.Contains(rows, r => r.Contains("issuegriditem_title TextView \"City Weekly 2/2026\""));

                // A tap opens the downloaded issue in the viewer.
                shown = run.Do("tap gvIssues " + RowOf(shown, "\"City Weekly 1/2026\""), "wait");
                Assert.Equal("IssueViewerActivity", Activity(shown));
                Assert.Contains("pageTitle TextView \"Harbour opens\"", shown);   // 1001's contents

                // Select, pick 2/2026, Remove, confirm: it leaves the library and its document leaves the device.
                shown = run.Do("tap \"My Library\"", "wait", "tap btnSelect");
                run.Do("tap gvIssues " + RowOf(shown, "\"City Weekly 2/2026\""), "tap ivRemove");
                shown = run.Do("tap btnConfirmRemove", "wait");
                rows = Rows(shown);
                Assert.Single(rows);
                Assert.Contains("\"City Weekly 1/2026\"", rows[0]);
                Assert.False(File.Exists(pdf1002));
                Assert.True(File.Exists(pdf1001));
                Assert.Equal(new[] { 1001 }, F.Issues.GetMyLibraryIssues(false).Select(i => i.Id));
            }
        }

        [Fact]
        public void ReadReopensTheLastIssueReadAtItsLastPage()
        {
            using (var run = new Run(app))
            {
                // Nothing read yet: the app says so and stays where it is.
                var shown = run.Do("tap \"Read\"") + run.Do("wait");   // the toast, shown at once or after the lookup
                Assert.Equal("TitlesListActivity", Activity(shown));
                Assert.Contains("-- toast: \"There is no issue to read yet\"", shown);

                // 1001 read to page 3: Read brings it back at page 3.
                Download1001(run);
                run.Do("tap lvToc 2", "wait");
                // From another screen, while the viewer is still in the history.
                shown = run.Do("tap \"My Library\"", "wait", "tap \"Read\"", "wait");
                Assert.Equal("IssueViewerActivity", Activity(shown));
                Assert.Equal("3/4", Page(shown));
                Assert.Contains("pageTitle TextView \"Harbour opens\"", shown);

                // Then 1002 read to page 2: Read now brings back 1002 at page 2.
                BuyAndDownload1002(run);
                run.Do("tap lvToc 1", "wait");
                shown = run.Do("tap \"Home\"", "wait", "tap \"Read\"", "wait");
                Assert.Equal("IssueViewerActivity", Activity(shown));
                Assert.Equal("2/4", Page(shown));
                Assert.DoesNotContain("pageTitle TextView \"Harbour opens\"", shown);
            }
        }
    }
}
