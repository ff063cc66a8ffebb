/*
 * Central builder for the app's view models and navigation entries, holding the service factory
 * and configuration in static fields. Init must run first: it stores the factory both here and in
 * FactoryFacade, captures the UI task scheduler and applies the configured color theme. Most
 * creators just hand the stored factory to a new view model. The app model and the default nav bar
 * are cached, and the options menu is assembled from configuration, user state and the router's
 * current screen. Dispose drops the cached factory, configuration, nav bar and app model.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Services.Utils;

using Torritix.MineLia.Mobile.ViewModels.Shared;


namespace Torritix.MineLia.Mobile.ViewModels
{
	public static class ViewModelFactory
	{
		/// <summary>
		/// Set by Init; creators read it or FactoryFacade.Factory, which Init sets to the same
		/// instance.
		/// </summary>
		static IServiceFactory Factory;
		static TorritixConfiguration Config;
		static ApplicationModel applicationModel;
		static bool? isMultiTitle;

		public static void Init(IServiceFactory factory, IStringProvider strings){

			Factory = factory;

			// Captures the scheduler of the calling thread, so Init should run on the UI thread;
			// the call throws when the thread has no synchronization context.
			Services.TaskExtensions.UISynchronizationContext = TaskScheduler.FromCurrentSynchronizationContext ();

			FactoryFacade.Factory = factory;
			// Strings are attached to the factory here, and the nav bar and menu later read them
			// from Factory.Strings.
			FactoryFacade.Factory.Strings = strings;

			Config = Factory.Configuration.GetConfig ();

			var themeCode = Config.ThemeCode;
			// Looks up the configured ThemeCode among the available theme colors and makes that
			// the current theme for the app.
			ApplicationThemeColors.Current = ApplicationThemeColors.GetAvailableThemeColors()[themeCode];
		}

		public static ApplicationModel CreateAppModel ()
		{
			// Built once and reused until Dispose clears it.
			if (applicationModel == null) {
				applicationModel = new ApplicationModel (Factory);
			}
			return applicationModel;
		}

		public static InitialLoadViewModel CreateInitLoadModel ()
		{
			return new InitialLoadViewModel (FactoryFacade.Factory);
		}
			
		public static BaseIssueGridViewModel IssueGridViewModelForTitle(Publication publication, bool skipInitialization = false)
		{
			return new IssueGridViewModel (publication, Factory);
		}

		public static BaseIssueGridViewModel IssueGridViewModelForSingleIssue(int issueId, bool skipInitialization = false)
		{
			return new SingleIssueGridViewModel (issueId, Factory);
		}

		public static BaseIssueGridViewModel IssueGridViewModelMyLibrary(bool skipInitialization = false)
		{
			return new MyLibraryGridViewModel (Factory);
		}

		public static PreviewIssueViewModel PreviewIssueViewModel(Issue issue)
		{
			return new PreviewIssueViewModel (issue, Factory);
		}

		public static TableOfContentsViewModel TableOfContentsViewModel(int issueId, bool isDialog, string selectedToc)
		{
		   // Resolves the issue by Id, then sets the selection to a TOC item Id and sets the
		   // dialog flag on the new model.
		   var tocModel =  TableOfContentsViewModel (Factory.Issues.ById (issueId));
			tocModel.SelectedToc = selectedToc;
			tocModel.ShowAsDialog = isDialog;
			return tocModel;

		}

		public static TableOfContentsViewModel TableOfContentsViewModel(Issue issue)
		{
			return new TableOfContentsViewModel (Factory, issue);
		}

		public static BookmarksIssueGridViewModel BookmarksViewModel(bool skipInitialization = false)
		{
			return new BookmarksIssueGridViewModel (Factory);
		}

		public static TitlesIssueGridViewModel TitlesIssueGridViewModel(){
			return new TitlesIssueGridViewModel (Factory);
		}

		public static TitleListViewModel TitleListViewModel(){
			return new TitleListViewModel (Factory);
		}

		public static RefreshIssuesViewModel RefreshIssuesViewModel(){
			return new RefreshIssuesViewModel (Factory);
		}

		public static PdfViewModel PdfViewModelForIssue(Issue issue, int pageNumber = 1)
		{
			return  new PdfViewModel (FactoryFacade.Factory, issue, pageNumber);
		}

		public static ArticleViewPageModel CreateArticleViewPageModel(Issue issue, int pageNumber = 1)
		{
			return  new ArticleViewPageModel (FactoryFacade.Factory, issue, pageNumber);
		}

		public static PdfViewModel PdfViewModelForIssue(int issueId, int pageNumber = 1)
		{
			var issue = Factory.Issues.ById (issueId);

			return  new PdfViewModel (FactoryFacade.Factory, issue, pageNumber);
		}

		public static LoginViewModel LoginViewModel()
		{
			return new LoginViewModel (FactoryFacade.Factory);
		}

		public static RestorePurchasesViewModel RestorePurchasesViewModel()
		{
			return new RestorePurchasesViewModel (FactoryFacade.Factory, InAppPurchaseManager.Instance);
		}
			
		public static PdfViewModel PdfViewModelEmpty()
		{
			return  new PdfViewModel (FactoryFacade.Factory);
		}

		public static bool IsMultiTitle{
			get{ 
				if (!isMultiTitle.HasValue) {
					// Computed once from the number of publications for the configured application
					// identifier and then cached; more than one means multi-title. The setter
					// overrides the cached answer.
					isMultiTitle = Factory.Publications.ForApp (Factory.Configuration.GetConfig ().ApplicationIdentifier).Count > 1;
				}
				return isMultiTitle.Value; 
			} 

			set { isMultiTitle = value; }
		}

		public static NavBarViewModel CreateDefaultNavBarViewModel(bool useStatic = true, IRouter appRouter = null)
		{
			// With useStatic, the first bar built is returned on later calls regardless of
			// appRouter, so a router passed after the first build is not used.
			if ((useStatic) &&  defaultNavBarVM != null) {
				return defaultNavBarVM;
			}

			var navBar = new NavBarViewModel ();
			var strings = Factory.Strings;

			// Home opens the title list for multi-title apps, otherwise the issue grid of the
			// app's first publication; with no publication there is no Home entry.
			if (IsMultiTitle) {
				navBar.Add (new NavBarItem (Screens.TitleGrid, strings.HOME, TitleListViewModel ()));
			} else {
				var pub = Factory.Publications.ForApp (Factory.Configuration.GetConfig ().ApplicationIdentifier).FirstOrDefault ();

				if (pub != null) {
					navBar.Add (new NavBarItem (Screens.IssueGrid, strings.HOME, IssueGridViewModelForTitle (pub, true)));
				}
			}

			navBar.Add (new NavBarItem (Screens.MyLibrary, strings.MY_LIBRARY, IssueGridViewModelMyLibrary (true)));

			navBar.Add (new NavBarItem (Screens.Bookmarks, strings.BOOKMARKS, BookmarksViewModel (true)));

			// On Android the Read entry carries a LastViewedIssueViewModel bound to appRouter and
			// is presented screenless; on other platforms Read has no view model.
			if (Factory.Configuration.GetConfig ().Platform == PlatformType.Android) {

				var lastItemViewModel = new LastViewedIssueViewModel (Factory, appRouter);
				var readNavItem = new NavBarItem (Screens.Viewer, strings.READ, lastItemViewModel);
				readNavItem.PresentationStyle = PresentationStyle.Screenless;
				navBar.Add (readNavItem);
			} else {
				navBar.Add (new NavBarItem (Screens.Viewer, strings.READ, null));
			}

			if (useStatic) {
				defaultNavBarVM = navBar;
				return defaultNavBarVM;
			}

			return navBar;
		}

		public static NavBarViewModel CreateDefaultNavBarViewModel(IRouter router)
		{
			// Uses the cached bar (useStatic defaults to true) and then links the given router to
			// it, so the one shared bar is linked to each router passed here.
			NavBarViewModel navBar = CreateDefaultNavBarViewModel (appRouter:null);

			navBar.LinkRouter (router);

			return navBar;
		}

		public static LogoutViewModel CreateLogoutViewModel()
		{
			return new LogoutViewModel (Factory);
		}

		public static OptionsMenuViewModel CreateDefaultMenuViewModel(IRouter router)
		{
			var strings = Factory.Strings;
			var config = Factory.Configuration.GetConfig ();

			OptionsMenuViewModel menu = new OptionsMenuViewModel ();
			menu.Router = router;


			// titles and items are parallel arrays matched by index, so an entry must be added or
			// removed in both at the same position; the version entry has a null item because it
			// is added by its title alone.
			string[] titles = new string[]{
				strings.MENU_PUBLISHER_INFO,
				strings.MENU_PUBLICATION_INFO,
				strings.MENU_LOGIN,
				strings.MENU_REFRESH_ISSUES,
				strings.MENU_APP_SETTINGS,
				strings.MENU_LANGUGAES,
				strings.MENU_RESTORE_PURCHASES,
				strings.MENU_TERMS_AND_PRIVACY,
				strings.MENU_HELP,
				strings.MENU_VERSION
			};

			// Every view model listed here is created even when the loop below leaves its entry
			// out.
			MWNavItem[] items = new MWNavItem[]{				
				new MWNavItem (Screens.PublisherInfo, (IViewModel) null, true),
				new MWNavItem (Screens.IssueDetail, (IViewModel) null, false),
				new MWNavItem (Screens.Login, PresentationStyle.Modal, LoginViewModel (),true),
				new MWNavItem (Screens.None, PresentationStyle.Screenless, RefreshIssuesViewModel(), true),
				new MWNavItem (Screens.AppSettings, PresentationStyle.Push,null, false),
				new MWNavItem (Screens.Languages, PresentationStyle.Push, null, false),
				new MWNavItem (Screens.RestorePurchases, PresentationStyle.Screenless, RestorePurchasesViewModel(), true),
				new MWNavItem (Screens.TermsAndPrivacy, PresentationStyle.Push, TermsAndPrivacyViewModel(), true),
				new MWNavItem (Screens.Help, PresentationStyle.Push, HelpViewModel(), true),
				null
			};

			for (int i = 0; i < titles.Length; i++) {

				// Entries are told apart by comparing localized strings, so if two strings are
				// equal the branch order decides which one matches.
				if (titles [i] == strings.MENU_VERSION) {
					menu.AddToSection ("", strings.MENU_VERSION);
				} else if (titles [i] == strings.MENU_LANGUGAES) {
					if (config.IsMultiLanguage) {
						menu.AddToSection ("", items [i], titles [i]);
					}
				} else if (titles [i] == strings.MENU_LOGIN || titles [i] == strings.MENU_REGISTER) {
					// No login or logout entry appears when the app itself signs users in
					// automatically. Users still on the automatic provider see Login; anyone else
					// sees Logout in its place.
					if (config.Authentication != AuthProviders.autologin) {
						if (Factory.Users.GetUser ().Provider == AuthProviders.autologin.ToString ()) {
							menu.AddToSection ("", items [i], titles [i]);
						} else if (titles [i] == strings.MENU_LOGIN) {
							
							var logoutVM = CreateLogoutViewModel ();
							// After logout the current screen is refreshed first and then the back
							// stack in the background; a fault in the back-stack refresh is only
							// logged.
							logoutVM.OnCompleted += async (sender, args) => {
								
								await router.RefreshCurrentViewModelAsync ();

								router.RefreshViewModelsInBackstackAsync().ContinueWith((r) => {
									if(r.IsFaulted)
									{
										Factory.Loger.LogException("RefreshViewModelsInBackstackAsync", r.Exception, true);
									}
								});

							};

							var logoutNavItem = new MWNavItem (Screens.Logout, PresentationStyle.Screenless, logoutVM, false);

							menu.AddToSection ("", logoutNavItem, strings.MENU_LOGOUT);
						}
					}
				} else if (titles [i] == strings.MENU_PUBLISHER_INFO) {
					
					// DO NOT SHOW PUBLISHER TITLE INFO DURING READING

					if (router.Current.Screen != Screens.Viewer) {
						menu.AddToSection ("", items [i], titles [i]);
					}
				
				} else if (titles [i] == strings.MENU_PUBLICATION_INFO) {

					// Publication info is the counterpart of publisher info: it is shown only
					// while reading, where publisher info is hidden.
					if (router.Current.Screen == Screens.Viewer) {
						menu.AddToSection ("", items [i], titles [i]);
					}

				} else if (titles [i] == strings.MENU_RESTORE_PURCHASES) {
					// Restore purchases appears only when the purchases service reports paid
					// items.
					if (Factory.Purchases.HasPaidItems ()) {
						menu.AddToSection ("", items [i], titles [i]);
					}
				} else {
					menu.AddToSection ("", items [i], titles [i]);
				}
			}

			var user = Factory.Users.GetUser ();
			// Debug users get a theme picker, and a debug configuration adds a list of
			// untranslated strings, each in its own section.
			if (user!=null && user.IsDebugUser) {
				menu.AddToSection ("Color Themes".Localized(), new MWNavItem (Screens.Colors, PresentationStyle.Modal, null, false), "Themes".Localized());
			}

			if (config.Debug) {
				menu.AddToSection ("Debug", new MWNavItem (Screens.NotTranslatedItems, (IViewModel) null, false), "Not Translated Items");
			}


			return menu;
		}

		public static MWNavItem CreateViewIssueNavItem(IssueViewModel model, bool showPdfIfDownloaded = true)
		{
			var screen = Screens.IssueDetail;
			var viewModel = (IViewModel) model;

			// A downloaded issue opens straight in the viewer at page 1, and a bookmark moves it
			// to the bookmarked page. Otherwise, or whenever showPdfIfDownloaded is false, the
			// detail screen opens with the cover page reset to 1.
			if (model.IsDownloaded && showPdfIfDownloaded) {
				screen = Screens.Viewer;

				var pdfViewModel = PdfViewModelForIssue (model.Issue, 1);

				if (model is IssueBookmarkViewModel) {
					pdfViewModel.ChangePage (model, (model as IssueBookmarkViewModel).PageNumber);
				}

				viewModel = pdfViewModel;
			} else {
				model.CoverPageNumber = 1;
			}

			return new MWNavItem (screen, viewModel, false);
		}

		public static MWNavItem CreatePreviewIssueNavItem(PreviewIssueViewModel model)
		{
			return new MWNavItem (Screens.PreviewIssue, PresentationStyle.Modal, model, true);
		}

		public static MWNavItem CreateTocNavItem(Issue issue)
		{
			var toc = TableOfContentsViewModel (issue);
			// A TOC opened from here is always a modal dialog.
			toc.ShowAsDialog = true;

			return new MWNavItem (Screens.TableOfContents, PresentationStyle.Modal, toc, true);
		}

		public static MWNavItem CreateRegistrationNavItem()
		{
			var registerVM = CreateRegisterViewModel ();

			return new MWNavItem (Screens.Register, PresentationStyle.Modal, registerVM, false);					
		}
		
		public static RegistrationViewModel CreateRegisterViewModel()
		{
			return new RegistrationViewModel (Factory);
		}

		public static WebViewModel TermsAndPrivacyViewModel()
		{
			// Terms and help pages are plain web views pointed at URLs from the configuration read
			// once in Init.
			return new WebViewModel () { Url = Config.TermsAndPrivacyUrl };
		}

		public static WebViewModel HelpViewModel()
		{
			return new WebViewModel () { Url = Config.HelpPageUrl };
		}

		public static PublisherInfoViewModel PublisherInfoViewModel()
		{
			return new PublisherInfoViewModel (Factory);
		}

		public static void ClearNavBarCache()
		{
			// The next CreateDefaultNavBarViewModel call with useStatic builds a fresh bar and
			// caches it.
			defaultNavBarVM = null;
		}

		static NavBarViewModel defaultNavBarVM;

		public static void Dispose()
		{
			// FactoryFacade.Factory and the cached IsMultiTitle answer keep their values; Init
			// must run again before any creator that reads Factory or Config is used.
			Factory = null;
			Config = null;
			defaultNavBarVM = null;
			applicationModel = null;
		}
	}
}
