using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android.Runtime;
using Android.Widget;
using Torritix.MineLia.Mobile.FenmeLio;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Services.Utils;
using Torritix.MineLia.Mobile.ViewModels;
using Xunit;
using static Torritix.Tests.AppOnDevice;

namespace Torritix.Tests
{
    // Browse jobs (titles, issues, filters, details, previews, contents, rating, web pages, sharing): each from the app's start on the device host, against the server stand-in.
    [Collection("app")]
    public class BrowseTests
    {
        readonly AppFixture app;
        public BrowseTests(AppFixture app) { this.app = app; }

        // The app on a new device of its own (AppOnDevice), on the app's own assets.
        sealed class Run : AppOnDevice { public Run(AppFixture app) : base(app, "browse-" + Guid.NewGuid().ToString("N")) { } }

        [Fact]
        public void TitlesListShowsEachTitleWithAllItsIssuesAndOpensATitleOrAnIssue()
        {
            using (var run = new Run(app))
            {
                var shown = run.Do("screen");
                Assert.Equal("TitlesListActivity", Activity(shown));
                // Each title's strip holds every issue the server has for it, newest first.
                InOrder(shown, "\"City Weekly\"", "issuesGrid HorizontalListView (3 items)", "\"City Weekly 3/2026\"", "\"City Weekly 2/2026\"", "\"City Weekly 1/2026\"",
                        "\"Garden Monthly\"", "issuesGrid HorizontalListView (2 items)", "\"Garden Monthly November\"", "\"Garden Monthly October\"");

                // An issue in the second title's strip opens its details; back returns to the titles.
                shown = run.Do("tap issuesGrid#1 1", "wait");
                Assert.Equal("IssueDetailActivity", Activity(shown));
                Assert.Contains("tv_issue_name TextView \"Garden Monthly October\"", shown);
                Assert.Equal("TitlesListActivity", Activity(run.Do("back", "wait")));

                // A title's name opens that title's issues.
                shown = run.Do("tap title_label", "wait");
                Assert.Equal("IssueGridViewList", Activity(shown));
                Assert.Contains("tvTitleLastIssueName TextView \"City Weekly\"", shown);
            }
        }

        [Fact]
        public void TitleGridShowsItsIssuesNewestFirstAndOpensTheTappedOne()
        {
            using (var run = new Run(app))
            {
                var shown = run.Do("tap title_label#1", "wait");
                Assert.Equal("IssueGridViewList", Activity(shown));
                // The newest issue on top, expanded; the older ones below it; none owned or downloaded yet.
                InOrder(shown, "tvLastIssueName TextView \"Garden Monthly November\"", "issuegriditem_title TextView \"Garden Monthly October\"");
                Assert.Contains("ckIsDownloaded CircleView gone", shown);
                Assert.Contains("imgCover IssueImageView image", shown);   // fetched and shown on this first visit
                Assert.DoesNotContain("City Weekly", shown);

                shown = run.Do("tap issuegriditem_title", "wait");
                Assert.Equal("IssueDetailActivity", Activity(shown));
                Assert.Contains("tv_issue_name TextView \"Garden Monthly October\"", shown);
            }
        }

        [Fact]
        public void IssueDetailsShowTheIssueThePublisherAndItsPaymentButtons()
        {
            using (var run = new Run(app))
            {
                // A paid issue: its price.
                var shown = run.Do("tap issuesGrid 1", "wait");
                Assert.Equal("IssueDetailActivity", Activity(shown));
                InOrder(shown, "\"City Weekly\"", "tv_issue_name TextView \"City Weekly 2/2026\"", "\"New tram lines and the lantern festival.\"",
                        "\"Pages: 4\"", "\"Published: 01.11.26\"", "\"Publisher: Harbour Press\"", "\"Website: https://example.com/harbour-press\"",
                        "BTM_PaymentAdapterItem ButtonTriangleMark \"Buy for 2.99\"");
                Assert.Contains("iv_issue_cover IssueImageView image", shown);   // fetched and shown on this first visit

                // A free issue: Download; an issue of the subscribed title: the title's subscription as well.
                shown = run.Do("back", "wait", "tap issuesGrid 2", "wait");
                Assert.Contains("tv_issue_name TextView \"City Weekly 1/2026\"", shown);
                Assert.Contains("BTM_PaymentAdapterItem ButtonTriangleMark \"Download\"", shown);
                shown = run.Do("back", "wait", "tap issuesGrid#1 1", "wait");
                InOrder(shown, "\"Subscribe for 4.99\"", "\"Buy for 2.49\"");
            }
        }

        [Fact]
        public void PreviewPagesAreDownloadedOnDemandAndTheDialogCloses()
        {
            using (var run = new Run(app))
            {
                var shown = run.Do("tap issuesGrid 1", "wait", "tap btn_issue_preview", "wait");
                Assert.Contains("-- dialog", shown);
                Assert.Contains("pager ViewPager (page 0 of 2)", shown);
                shown = run.Do("tap pager 1", "wait");
                Assert.Contains("pager ViewPager (page 1 of 2)", shown);
                // Both of 1002's preview pages were fetched from the server and are shown.
                for (var end = DateTime.UtcNow.AddSeconds(10); Count(shown, "page_image ImageView image") < 2 && DateTime.UtcNow < end; ) shown = run.Do("wait");
                Assert.Equal(2, Count(shown, "page_image ImageView image"));

                shown = run.Do("tap BackButton");
                Assert.DoesNotContain("-- dialog", shown);
                Assert.Equal("IssueDetailActivity", Activity(shown));
            }
        }

        // The search box in the action bar: opened, typed into and submitted with the keyboard's action key; or closed
        // (the close button clears the text first, then closes the box).
        static string Search(Run run, string text) => text == null
            ? run.Do("tap search_close_btn", "tap search_close_btn", "wait")
            : run.Do("tap search_button", "type search_src_text " + text, "enter search_src_text", "wait");

        [Fact]
        public void TheSearchBoxFiltersTitlesAndIssuesAndClosingItClearsTheFilter()
        {
            using (var run = new Run(app))
            {
                var shown = Search(run, "garden");
                Assert.Contains("\"Garden Monthly\"", shown);
                Assert.DoesNotContain("\"City Weekly\"", shown);
                shown = Search(run, "no such title");
                Assert.DoesNotContain("title_label", shown);
                shown = Search(run, null);
                InOrder(shown, "\"City Weekly\"", "\"Garden Monthly\"");

                // In a title's issues: the match alone, without the newest issue on top; no match leaves only the spacer row.
                run.Do("tap title_label", "wait");
                shown = Search(run, "1/2026");
                Assert.Contains("issuegriditem_title TextView \"City Weekly 1/2026\"", shown);
                Assert.DoesNotContain("2/2026", shown);
                Assert.DoesNotContain("tvLastIssueName", shown);
                shown = Search(run, "zzz");
                Assert.Contains("listViewIssues ListView (1 items)", shown);
                Assert.DoesNotContain("issuegriditem_title", shown);
                shown = Search(run, null);
                InOrder(shown, "tvLastIssueName TextView \"City Weekly 3/2026\"", "\"City Weekly 2/2026\"", "\"City Weekly 1/2026\"");
            }
        }
        [Fact]
        public void ATappedStarIsRecordedAndShownWhenTheIssueIsOpenedAgain()
        {
            using (var run = new Run(app))
            {
                var shown = run.Do("tap issuesGrid 1", "wait");
                Assert.Contains("tv_issue_name TextView \"City Weekly 2/2026\"", shown);
                // The user taps the fourth star.
                Assert.Contains("rating_control CustomRatingBar rating=4", run.Do("tap rating_control 4", "wait"));
                var rating = (Torritix.MineLia.Mobile.Domain.UserItemRating)ServiceFactory.Instance.Statistics
                    .GetItemRatingAsync(Torritix.MineLia.Mobile.Domain.ProductItemType.Issue, "1002").Result;
                Assert.Equal(4, rating.UserRating);

                shown = run.Do("back", "wait", "tap issuesGrid 1", "wait");
                Assert.Contains("rating_control CustomRatingBar rating=4", shown);
            }
        }

        [Fact]
        public void MenuWebPagesOpenTheConfiguredUrlsAndBackLeavesThem()
        {
            using (var run = new Run(app))
            {
                foreach (var (item, path) in new[] { ("Publisher info", "/publisher/demo"), ("Terms and privacy", "/terms"), ("Help", "/help") })
                {
                    var shown = run.Do("menu " + item, "wait");
                    Assert.Equal("WebViewActivity", Activity(shown));
                    Assert.Contains("contentWebApagePreview ExtendedWebView url=" + app.Url + path, shown);
                    // The first request carries the app's id and the app's language.
                    Assert.Contains(path + " headers: AppId=demo-app Locale=" + ServiceFactory.Instance.ApplicationLocale.CurrentLocale + "\n", shown);
                    Assert.Equal("TitlesListActivity", Activity(run.Do("back", "wait")));
                }
                // The publisher's website from the issue view.
                var page = run.Do("tap issuesGrid 1", "wait", "tap tv_issue_website", "wait");
                Assert.Contains("url=https://example.com/harbour-press", page);
            }
        }

        [Fact]
        public void ShareSendsTheAppUrlAsText()
        {
            using (var run = new Run(app))
            {
                // The user picks a target app from the share action; the text is the app's share URL.
                Assert.Contains("-- intent: android.intent.action.SEND text/plain \"" + app.Url + "/app/demo\"", run.Do("menu menu_share"));
                Assert.Contains("-- intent: android.intent.action.SEND text/plain \"" + app.Url + "/app/demo\"", run.Do("tap title_label", "wait", "menu menu_share"));
                Assert.Contains("-- intent: android.intent.action.SEND text/plain \"" + app.Url + "/app/demo\"", run.Do("tap issuegriditem_title", "wait", "menu menu_share"));
            }
        }
        [Fact]
        public void TheTableOfContentsDialogListsTheIssuesEntriesFromTheServer()
        {
            using (var run = new Run(app))
            {
                var shown = run.Do("tap issuesGrid 1", "wait", "tap btn_issue_toc", "wait");
                Assert.Contains("-- dialog", shown);
                InOrder(shown, "lvToc ListView (3 items)", "pageNumber TextView \"1\"", "pageTitle TextView \"Cover\"",
                        "pageTitle TextView \"Tram lines\"", "pageNumber TextView \"3\"", "pageTitle TextView \"Lantern festival\"");
                shown = run.Do("tap BackButton");
                Assert.DoesNotContain("-- dialog", shown);
                Assert.Equal("IssueDetailActivity", Activity(shown));

                // The newest City Weekly issue has no table of contents: its button is hidden and does nothing.
                shown = run.Do("back", "wait", "tap title_label", "wait");
                Assert.Contains("btnOpenTOC ButtonTriangleMark invisible disabled", shown);
                Assert.DoesNotContain("-- dialog", run.Do("tap btnOpenTOC"));
            }
        }
    }
}
