/*
 * Turns a navigation item into something that can be opened. Login, registration, issue preview
 * and table of contents become dialogs built on a FragmentActivity, restoring purchases becomes an
 * action, and every other known screen becomes an activity intent. None, Logout and unlisted
 * screens give null, so callers must handle a null result.
 */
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
                case Screens.Login:
                    var loginVMS = ViewModelFactory.LoginViewModel();
                    // The cast gives null when the activity is not a support FragmentActivity, and
                    // that null is passed to the dialog factory unchanged. A new login view model
                    // is made on each call.
                    result = LoginDialog.Create(activityContext as Android.Support.V4.App.FragmentActivity, loginVMS);
                    break;
                case Screens.Register:
                    result = RegisterDialog.Create(activityContext as Android.Support.V4.App.FragmentActivity);
                    break;
                case Screens.None:
                    break;
                case Screens.TitleGrid:
                    result = new ActivityIntent(activityContext, typeof(TitlesListActivity));
                    break;
                case Screens.IssueGrid:
                    result = new ActivityIntent(activityContext, typeof(IssueGridViewList));
                    break;
                case Screens.MyLibrary:
                    result = new ActivityIntent(activityContext, typeof(MyLibraryActivity));
                    break;
                case Screens.IssueDetail:
                    result = new ActivityIntent(activityContext, typeof(IssueDetailActivity));
                    break;
                case Screens.Bookmarks:
                    result = new ActivityIntent(activityContext, typeof(BookmarksActivity));
                    break;
                case Screens.Viewer:
                    result = new ActivityIntent(activityContext, typeof(IssueViewerActivity));
                    break;
                // Logout builds nothing here, leaving result null just as None does.
                case Screens.Logout:
                    break;
                case Screens.RestorePurchases:
                    // Only this case uses the item's view model; it becomes null if the item
                    // carries another type.
                    result = new ActionIntent(activityContext, item.ViewModel as RestorePurchasesViewModel);
                    break;
                case Screens.WebViewer:
                // These four screens all open the same WebViewActivity type.
                case Screens.TermsAndPrivacy:
                case Screens.PublisherInfo:
                case Screens.Help:
                    result = new ActivityIntent(activityContext, typeof(WebViewActivity));
                    break;
                case Screens.Languages:
                    result = new ActivityIntent(activityContext, typeof(ChangeLanguage));
                    break;
                case Screens.PreviewIssue:
                    result = PreviewIssueDialog.Create(activityContext as Android.Support.V4.App.FragmentActivity);
                    break;
				case Screens.TableOfContents:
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
