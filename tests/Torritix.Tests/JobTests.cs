using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.FenmeLio;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.ViewModels;
using Torritix.MineLia.Mobile.ViewModels.Shared;
using Xunit;

namespace Torritix.Tests
{
    // The start's bootstrap, and the branches under the preview (both preview namings) and the rating (a re-rate replaces the
    // rating), through the core's services and view models as the app joins them, against the server stand-in. The other jobs'
    // tests run on the device.
    [Collection("core")]
    public class JobTests
    {
        readonly AppFixture app;
        IServiceFactory F => app.Factory;
        public JobTests(CoreFixture app) { this.app = app; app.Rejoin(); }

        static void WaitFor(Func<bool> done, int seconds = 15)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!done()) { Assert.True(DateTime.UtcNow < end, "timed out"); Thread.Sleep(100); }
        }

        [Fact]
        public void BootstrapMigratesLoadsTitlesAndSignsTheDeviceIn()
        {
            Assert.Equal(LoadStatusChangeType.Stop, app.LoadEvents.Last().Type);
            Assert.Contains(app.LoadEvents, e => e.Type == LoadStatusChangeType.MigrationInfoMessage);
            Assert.True(File.Exists(F.DatabasePath));
            Assert.Equal("01.00.00", F.VersionCheck.DbVersionString);
            Assert.False(F.VersionCheck.MigrationIsRequired);
            Assert.Equal(new[] { 101, 102 }, app.Load.Titles.Select(t => t.Id).OrderBy(i => i));
            Assert.True(app.Load.IsMultiTitleApp);
            Assert.Equal("demo", F.BrandedApps.App.Code);
            // Read before anything has stored it (a first start's analytics event does), the app is loaded then.
            new BrandedAppServiceLocal(F.DatabasePath).App = null;
            Assert.Equal("demo", F.BrandedApps.App.Code);
            WaitFor(() => F.Users.AuthorisationToken != null);
            Assert.Equal(AuthProviders.autologin.ToString(), F.Users.GetUser().Provider);
        }

        // Lists answer from the local cache and refresh it from the server in the background; the screens then read
        // again (OnRepositoryDataChanged). This reads again until the answer is there.
        static T Eventually<T>(Func<T> read, Func<T, bool> ok, int seconds = 15)
        {
            T r = default;
            WaitFor(() => ok(r = read()), seconds);
            return r;
        }

        IssueViewModel IssueVM(int titleId, int issueId)
        {
            var grid = ViewModelFactory.IssueGridViewModelForTitle(F.Publications.ById(titleId));
            return Eventually(() => { grid.RefreshItems(); return grid.IssueVMS.FirstOrDefault(i => i.Issue.Id == issueId); }, i => i != null);
        }

        [Fact]
        public async Task RatingIsRecordedAndARerateReplacesIt()
        {
            await F.Statistics.RateItemAsync(ProductItemType.Issue, "1002", 4);
            await F.Statistics.RateItemAsync(ProductItemType.Issue, "1002", 2);
            var r = await F.Statistics.GetItemRatingAsync(ProductItemType.Issue, "1002");
            Assert.Equal(2, ((UserItemRating)r).UserRating);
        }

        [Theory]
        [InlineData(1001)]   // optimizer 1.5.0: v2 preview images
        [InlineData(1003)]   // optimizer 1.0.0: the older names
        public void APreviewPageIsDownloadedWhenFirstShown(int issueId)
        {
            var preview = ViewModelFactory.PreviewIssueViewModel(IssueVM(101, issueId).Issue);
            preview.CurrentPage = preview.Issue.PreviewPages[0];
            string shown = null;
            preview.FileDownloadedEventHandler += (s, e) => shown = (string)e.UserState;
            Assert.Equal("", preview.GetLocalFilePathOrSyncIfNeeded());
            WaitFor(() => shown != null);
            Assert.True(File.Exists(shown));
            Assert.Equal(shown, preview.GetLocalFilePathOrSyncIfNeeded());
        }

        [Fact]
        public void APreviewPageThatCannotBeFetchedIsReportedWithItsError()
        {
            var preview = ViewModelFactory.PreviewIssueViewModel(IssueVM(101, 1001).Issue);
            var settings = preview.Issue.GetSettings();
            var cdnUrl = settings.CdnUrl;
            settings.CdnUrl = "no address";
            try
            {
                preview.CurrentPage = preview.Issue.PreviewPages[1];
                Exception error = null;
                preview.FileDownloadedEventHandler += (s, e) => error = e.Error;
                Assert.Equal("", preview.GetLocalFilePathOrSyncIfNeeded());
                WaitFor(() => error != null);
                Assert.IsType<UriFormatException>(error);
            }
            finally { settings.CdnUrl = cdnUrl; }
        }
    }
}
