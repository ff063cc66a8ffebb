using Android.App;
using Android.Content;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.ViewModels;
using Torritix.MineLia.Mobile.FenmeLio.Activities;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class ScreenFactory
    {
        public static INavIntent Create(MWNavItem item, Activity activityContext)
        {
            INavIntent result = null;
            switch (item.Screen)
            {
                case Screens.LoginScreen:
                    var loginVMS = ViewModelFactory.LoginViewModel();
                    result = LoginDialog.Create(activityContext as Android.Support.V4.App.FragmentActivity, loginVMS);
                    break;
                case Screens.RegistrationScreen:
                    result = RegisterDialog.Create(activityContext as Android.Support.V4.App.FragmentActivity);
                    break;
                case Screens.RefreshIssuesScreen:
                    break;
                case Screens.IssuesListScreen:
                    result = new ActivityIntent(activityContext, typeof(TitlesListActivity));
                    break;
                case Screens.AllIssuesScreen:
                    result = new ActivityIntent(activityContext, typeof(IssueGridViewList));
                    break;
                case Screens.MyLibraryScreen:
                    result = new ActivityIntent(activityContext, typeof(MyLibraryActivity));
                    break;
                case Screens.IssueDetailScreen:
                    result = new ActivityIntent(activityContext, typeof(IssueDetailActivity));
                    break;
                case Screens.BookmarksScreen:
                    result = new ActivityIntent(activityContext, typeof(BookmarksActivity));
                    break;
                case Screens.IssueReaderScreen:
                    result = new ActivityIntent(activityContext, typeof(IssueViewerActivity));
                    break;
                case Screens.LogOutScreen:
                    break;
                case Screens.RestorePurchasesAlert:
                    result = new ActionIntent(activityContext, item.ViewModel as RestorePurchasesViewModel);
                    break;
                case Screens.UrlLinkScreen:
                case Screens.TermsAndPrivacyScreen:
                case Screens.PublisherInfoScreen:
                case Screens.PublicationInfoScreen:
                    result = new ActivityIntent(activityContext, typeof(WebViewActivity));
                    break;
                case Screens.ChangeLanguageScreen:
                    result = new ActivityIntent(activityContext, typeof(ChangeLanguage));
                    break;
                case Screens.PreviewInfoIssueScreen:
                    result = PreviewIssueDialog.Create(activityContext as Android.Support.V4.App.FragmentActivity);
                    break;
				case Screens.GridTableOfContentScreen:
					result = TocFragmentDialog.Create(activityContext as Android.Support.V4.App.FragmentActivity);
					break;
                case Screens.AppSettings:
                    result = new ActivityIntent(activityContext, typeof(Activities.SettingsActivity));
                    break;
                default: 
                    break;
            }
            return result;
        }
    }
}
