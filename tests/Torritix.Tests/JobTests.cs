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
    // One test per job, through the core's services and view models as the app joins them, against the server stand-in.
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
        public void J1_BootstrapMigratesLoadsTitlesAndSignsTheDeviceIn()
        {
            Assert.Equal(LoadStatusChangeType.Stop, app.LoadEvents.Last().Type);
            Assert.Contains(app.LoadEvents, e => e.Type == LoadStatusChangeType.MigrationInfoMessage);
            Assert.True(File.Exists(F.DatabasePath));
            Assert.Equal("01.00.00", F.VersionCheck.DbVersionString);
            Assert.False(F.VersionCheck.MigrationIsRequired);
            Assert.Equal(new[] { 101, 102 }, app.Load.Titles.Select(t => t.Id).OrderBy(i => i));
            Assert.True(app.Load.IsMultiTitleApp);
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
        public void J2_TitlesListShowsBothTitlesAndFiltersByName()
        {
            var list = ViewModelFactory.TitleListViewModel();
            list.RefreshItems();
            Assert.Equal(new[] { "City Weekly", "Garden Monthly" }, list.Items.Select(t => t.TitleName).OrderBy(n => n));
            Assert.Equal(1003, list.Items.Single(t => t.Title.Id == 101).LastIssue.Id);
            list.Filter = "GARDEN";
            Assert.Equal(102, list.Items.Single().Title.Id);
        }

        [Fact]
        public void J3_IssueGridListsATitlesIssuesNewestFirst()
        {
            var grid = ViewModelFactory.IssueGridViewModelForTitle(F.Publications.ById(101));
            Eventually(() => { grid.RefreshItems(); return grid.IssueVMS.Count; }, n => n == 3);
            Assert.Equal(new[] { 1003, 1002, 1001 }, grid.IssueVMS.Select(i => i.Issue.Id));
            Assert.Equal(1003, grid.LastIssue.Issue.Id);
        }

        [Fact]
        public void J7_TableOfContentsComesFromTheServer()
        {
            var toc = Eventually(() => ViewModelFactory.TableOfContentsViewModel(1001, true, null), t => t.TocList.Count > 0);
            Assert.Equal(new[] { "Cover", "Harbour opens", "Autumn market", "Events" }, toc.TocList.OrderBy(t => t.PageNumber).Select(t => t.Title));
        }

        [Fact]
        public void J9_FreeIssueDownloadsAndIsCountedWhileAPaidOneOffersOnlyPurchase()
        {
            var paid = IssueVM(101, 1003);
            Assert.All(paid.PaymentModelsViewModel.DisplayedPaymentModels, m => Assert.Equal(PaymentModelActionType.Purchase, m.Action));

            var free = IssueVM(101, 1001);
            if (free.IsDownloaded)   // an earlier test downloaded it: removed as My Library removes it
            {
                F.Issues.RemoveFromMyLibrary(1001);
                free.DeleteIssueContents();
                free = IssueVM(101, 1001);
            }
            var model = free.PaymentModelsViewModel.DisplayedPaymentModels.Single();
            Assert.Equal(PaymentModelActionType.Download, model.Action);
            free.DownloadFullIssue(model);
            WaitFor(() => !F.CDN.IsFullIssueDownloading(free.Issue) && F.Storage.IsIssueDocumentDownloaded(free.Issue), 30);
            Assert.True(File.Exists(free.IssueFilePath));
            Assert.Contains(F.Issues.GetMyLibraryIssues(), i => i.Id == 1001);
            WaitFor(() => app.ServerState().Contains("\"Kind\":\"download\""));
        }

        [Fact]
        public async Task J14_J15_BookmarkIsSavedLocallyAndOnTheServerThenDeletedFromTheList()
        {
            var issue = IssueVM(101, 1001).Issue;
            var pdf = ViewModelFactory.PdfViewModelForIssue(issue, 2);
            await pdf.ToggleBookmarkOnCurrentPage();
            Assert.True(pdf.HasBookmarkOnPage);
            Assert.Single(F.Bookmarks.GetBookmarksByIssueAndPage(1001, 2));
            WaitFor(() => app.ServerState().Contains("\"PageNumber\":2"));

            var list = ViewModelFactory.BookmarksViewModel();
            list.RefreshItems();
            var item = (IssueBookmarkViewModel)list.IssueVMS.Single(i => i.Issue.Id == 1001);
            Assert.Equal(2, item.Bookmark.PageNumber);
            list.IsEditing = true;
            list.TappedItem = item;
            list.DeleteSelected();
            Assert.Empty(list.IssueVMS);
            WaitFor(() => F.Bookmarks.GetUsersBookmarks().Count == 0 && !app.ServerState().Contains("\"PageNumber\":2"));
        }

        [Fact]
        public async Task J18_RatingIsRecordedAndARerateReplacesIt()
        {
            await F.Statistics.RateItemAsync(ProductItemType.Issue, "1002", 4);
            await F.Statistics.RateItemAsync(ProductItemType.Issue, "1002", 2);
            var r = await F.Statistics.GetItemRatingAsync(ProductItemType.Issue, "1002");
            Assert.Equal(2, ((UserItemRating)r).UserRating);
        }

        [Fact]
        public async Task J19_RegisterLogoutWrongPasswordLogin()
        {
            var email = "reader" + Guid.NewGuid().ToString("N").Substring(0, 6) + "@example.org";
            var reg = new RegistrationViewModel(F) { Password = "secret1", PasswordAgain = "secret1" };
            reg.User.Email = email; reg.User.FirstName = "Ada"; reg.User.LastName = "Reader";
            Assert.True(reg.Validate().IsValid);
            Assert.False(string.IsNullOrEmpty(await reg.RegisterAsync()));
            Assert.Equal(email, F.Users.GetUser().Email);

            Logout();
            Assert.Equal(AuthProviders.autologin.ToString(), F.Users.GetUser().Provider);

            var login = new LoginViewModel(F);
            Assert.False(login.Login(new UserCredential { Email = email, Password = "wrong-1" }).LoginSucceed);
            Assert.True(login.Login(new UserCredential { Email = email, Password = "secret1" }).LoginSucceed);
            Assert.Equal(email, F.Users.GetUser().Email);
            Logout();
        }

        void Logout()
        {
            var done = new ManualResetEventSlim();
            var logout = new LogoutViewModel(F);
            CompletionStatus status = CompletionStatus.Error;
            logout.OnCompleted += (s, e) => { status = e.Status; done.Set(); };
            logout.Start();
            Assert.True(done.Wait(15000));
            Assert.Equal(CompletionStatus.Succeed, status);
        }

        // The app hands the billing manager of the screen to the purchase service before each request (IssueDetailListItem).
        PlayStoreInAppPurchaseManager Billing()
        {
            var manager = new PlayStoreInAppPurchaseManager(new Android.App.Activity(), F);
            F.Purchases.SetInAppPurchaseManager(manager);
            return manager;
        }

        PurchaseCompletedEventArgs Buy(ItemPaymentViewModel model)
        {
            PurchaseCompletedEventArgs result = null;
            var done = new ManualResetEventSlim();
            EventHandler<PurchaseCompletedEventArgs> h = (s, e) => { result = e; done.Set(); };
            F.Purchases.OnPurchaseComplete += h;
            try
            {
                Billing();
                model.ToPurchaseViewModel().RequestPurchase();
                Assert.True(done.Wait(15000));
                return result;
            }
            finally { F.Purchases.OnPurchaseComplete -= h; }
        }

        [Fact]
        public void J8_PurchaseStaysUnpaidUntilTheStoreCompletesItThenIsRecordedOnTheServer()
        {
            var issue = IssueVM(101, 1002);
            var single = issue.PaymentModelsViewModel.DisplayedPaymentModels.Single(m => m.Id == "pm-1002-single");
            Assert.Equal(PurchaseCompletionStatus.Error, Buy(single).Status);
            Assert.False(single.IsPurchased);
            Assert.DoesNotContain("pm-1002-single", app.ServerState());

            Xamarin.InAppBilling.InAppBillingServiceConnection.RegisterCompletedPurchase("demo.issue.1002");
            try
            {
                Assert.Equal(PurchaseCompletionStatus.Success, Buy(single).Status);
                Assert.Contains("pm-1002-single", app.ServerState());
                var after = IssueVM(101, 1002).PaymentModelsViewModel.DisplayedPaymentModels.Single(m => m.Id == "pm-1002-single");
                Assert.True(after.IsPurchased);
                Assert.Equal(PaymentModelActionType.Download, after.Action);
            }
            finally { Xamarin.InAppBilling.InAppBillingServiceConnection.ClearRegisteredPurchases(); }
        }

        [Fact]
        public void J8_ABoughtSubscriptionGivesTheNewestIssueAndCoversIt()
        {
            var sub = IssueVM(102, 2002).PaymentModelsViewModel.DisplayedPaymentModels.Single(m => m.Id == "pm-102-sub");
            Xamarin.InAppBilling.InAppBillingServiceConnection.RegisterCompletedPurchase("demo.sub.102.monthly", Xamarin.InAppBilling.ItemType.Subscription);
            try
            {
                Assert.Equal(PurchaseCompletionStatus.Success, Buy(sub).Status);
                WaitFor(() => app.ServerState().Contains("\"ItemId\":\"2002\""));   // consumed on the server
                var newest = IssueVM(102, 2002);
                Assert.Equal(PaymentModelActionType.SubscriptionPurchased, newest.PaymentModelsViewModel.DisplayedPaymentModels.Single(m => m.Id == "pm-102-sub").Action);
                Assert.True(newest.IsOwnedByUser());
            }
            finally { Xamarin.InAppBilling.InAppBillingServiceConnection.ClearRegisteredPurchases(); }
        }

        [Fact]
        public void J20_RestoreWithNothingBoughtCompletesAndRecordsNothing()
        {
            var done = new ManualResetEventSlim();
            CompletionEventArgs result = null;
            var restore = new RestorePurchasesViewModel(F, new PlayStoreInAppPurchaseManager(new Android.App.Activity(), F));
            restore.OnCompleted += (s, e) => { result = e; done.Set(); };
            restore.Start();
            Assert.True(done.Wait(15000));
            Assert.Equal(CompletionStatus.Succeed, result.Status);
            Assert.False(IssueVM(101, 1003).PaymentModelsViewModel.DisplayedPaymentModels.Any(m => m.IsPurchased));
        }

        [Fact]
        public void J21_RefreshIssuesSeesAnIssueTheServerAdded()
        {
            // The server is started again on a copy of its seed with one more City Weekly issue.
            var seed = JsonNode.Parse(File.ReadAllText(Path.Combine(app.ServerData, "seed.json")));
            var added = seed["Issues"].AsArray().First(i => (int)i["_id"] == 1001).DeepClone();
            added["_id"] = 1004; added["Title"] = "City Weekly 4/2026"; added["ContentFolderName"] = "city-weekly-04";
            added["DatePublished"] = "2026-12-10T08:00:00Z"; added["PaymentModels"][0]["_id"] = "pm-1004-free";
            seed["Issues"].AsArray().Add(added);
            seed["PageTexts"]["1004"] = seed["PageTexts"]["1001"].DeepClone();
            var data = Directory.CreateDirectory(Path.Combine(app.Root, "data-added")).FullName;
            File.WriteAllText(Path.Combine(data, "seed.json"), seed.ToJsonString());
            app.StopServer();
            app.StartServer(data);
            try
            {
                var done = new ManualResetEventSlim();
                CompletionEventArgs result = null;
                var refresh = ViewModelFactory.RefreshIssuesViewModel();
                refresh.OnCompleted += (s, e) => { result = e; done.Set(); };
                refresh.Start();
                Assert.True(done.Wait(15000));
                Assert.Equal(CompletionStatus.Succeed, result.Status);
                Assert.Equal(1004, F.Issues.GetIssuesForPublication(101).OrderByDescending(i => i.DatePublished).First().Id);
            }
            finally
            {
                app.StopServer();
                app.StartServer(app.ServerData);
                F.Issues.GetIssuesForPublication(101, true);
            }
        }

        [Fact]
        public void J26_PushRegistrationSendsTheDeviceTokenToTheServer()
        {
            // As SplashScreen.InitApp starts it.
            var service = typeof(Torritix.MineLia.Mobile.FenmeLio.Activities.SplashScreen).Assembly
                .GetType("Torritix.MineLia.Mobile.FenmeLio.Activities.RegistrationIntentService", true);
            var context = Android.App.Application.Context;
            context.StartService(new Android.Content.Intent(context, service));
            var prefs = context.GetSharedPreferences("com.google.android.gcm", Android.Content.FileCreationMode.Private);
            var token = Eventually(() => prefs.GetString("regId", ""), t => t != "");
            WaitFor(() => app.ServerState().Contains("\"Token\":\"" + token + "\""));
        }

        // The free issue, downloaded through its Download button if it is not on the device yet.
        IssueViewModel Downloaded(int titleId, int issueId)
        {
            var vm = IssueVM(titleId, issueId);
            if (!F.Storage.IsIssueDocumentDownloaded(vm.Issue) || !F.Issues.GetMyLibraryIssues().Any(i => i.Id == issueId))
                vm.DownloadFullIssue(vm.PaymentModelsViewModel.DisplayedPaymentModels.Single());
            WaitFor(() => !F.CDN.IsFullIssueDownloading(vm.Issue) && F.Storage.IsIssueDocumentDownloaded(vm.Issue), 30);
            return IssueVM(titleId, issueId);
        }

        [Fact]
        public async Task J10_J17_AnOpenedIssueIsCountedAndReadReopensItAtTheLastPage()
        {
            var pdf = ViewModelFactory.PdfViewModelForIssue(Downloaded(101, 1001).Issue);
            await pdf.Open();
            pdf.ChangePage(null, 3);
            WaitFor(() => app.ServerState().Contains("\"Kind\":\"open\""));

            MWNavItem shown = null;
            MWRouter.ResetInstance();
            var router = (MWRouter)MWRouter.Instance;
            router.SetHandle((type, item) => shown = item);
            try
            {
                var read = new LastViewedIssueViewModel(F, router) { Context = new WeakReference<object>(this) };
                read.Start();
                WaitFor(() => shown != null);
            }
            finally { MWRouter.ResetInstance(); }
            Assert.Equal(Screens.Viewer, shown.Screen);
            var reopened = (PdfViewModel)shown.ViewModel;
            Assert.Equal(1001, reopened.Issue.Id);
            Assert.Equal(3, reopened.CurrentPage);
        }

        [Fact]
        public void J16_DeletingFromMyLibraryRemovesTheIssueAndItsFiles()
        {
            var path = Downloaded(101, 1001).IssueFilePath;
            var library = ViewModelFactory.IssueGridViewModelMyLibrary();
            library.RefreshItems();
            library.IsEditing = true;
            library.TappedItem = library.IssueVMS.Single(i => i.Issue.Id == 1001);
            library.DeleteSelected();
            Assert.DoesNotContain(F.Issues.GetMyLibraryIssues(), i => i.Id == 1001);
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void J22_WifiOnlyDownloadsWaitForWifi()
        {
            var settings = F.Configuration.ApplicationSettings;
            var issue = IssueVM(101, 1001);
            settings.DownloadIssueOnWifi = true;
            Android.Runtime.Host.Wifi = false;
            try
            {
                Assert.False(issue.CanDownloadIssue);
                settings.DownloadIssueOnWifi = false;
                Assert.True(issue.CanDownloadIssue);
            }
            finally { Android.Runtime.Host.Wifi = true; settings.DownloadIssueOnWifi = true; }
        }

        [Fact]
        public async Task J11_APagesOverlaysComeFromTheServerInOrder()
        {
            var pdf = ViewModelFactory.PdfViewModelForIssue(IssueVM(101, 1001).Issue);
            var overlays = await pdf.GetAnnotationsForCurrentPage(2);
            Assert.Equal(new[] { "link", "email", "video", "toc", "html" }, overlays.OrderBy(a => a.Order).Select(a => a.Type));
            Assert.Empty(await pdf.GetAnnotationsForCurrentPage(3));
        }

        [Fact]
        public async Task J13_ArticlesOfAnIssueWithTheirPagesTextAndAudio()
        {
            var articles = new ArticleViewPageModel(F, IssueVM(101, 1001).Issue);
            await articles.GetArticlesForIssue(articles.Issue);
            Assert.Equal(new[] { "Harbour opens", "Autumn market" }, articles.ArticlesForIssue.Select(a => a.Name));
            Assert.Contains("Ferries run every hour", articles.GetArticleContent(articles.ArticleUrl));
            Assert.EndsWith(".mp3", articles.GetMusicUrlForArticle(0));
            articles.NextArticle();
            Assert.Equal(3, articles.CurrentPage);
            Assert.False(articles.HasNextArticle);
        }

        [Theory]
        [InlineData(1001)]   // optimizer 1.5.0: v2 preview images
        [InlineData(1003)]   // optimizer 1.0.0: the older names
        public void J6_APreviewPageIsDownloadedWhenFirstShown(int issueId)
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
    }
}
