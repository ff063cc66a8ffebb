/*
 * Supplies the shared code's user-facing texts from Android string resources. Every property calls
 * S on each read instead of caching, so values follow the context's current resources and locale,
 * and a missing resource throws when its property is read. A group of empty-state and
 * delete-confirmation texts return an empty string instead of a resource. MENU_VERSION combines a
 * resource label with the configured client version.
 */
using System;
using System.Text;
using Torritix.MineLia.Mobile.Services;

using Android.Content;
using Android.Content.PM; //FOR PACKAGE MANAGER AND PACKAGE INFO

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class StringProviderAndroid : IStringProvider
    {
        /// <summary>
        /// Held for the provider's whole lifetime; every lookup goes through it, so it must stay
        /// usable as long as the provider is.
        /// </summary>
        Context ctx;

        /// <summary>
        /// Purchase and download captions; their resource names follow the property names apart
        /// from case.
        /// </summary>
        public string BUY_FOR { get { return S(Resource.String.buy_for); } }
        public string SUBSCRIBED { get { return S(Resource.String.Subscribed); } }
        public string SUBSCRIBED_PERIOD { get { return S(Resource.String.subscribed_period); } }
        public string SUBSCRIBE_FOR { get { return S(Resource.String.subscribe_for); } }
        public string SUBSCRIBE_FOR_FREE { get { return S(Resource.String.subscribe_for_free); } }
        public string DOWNLOAD { get { return S(Resource.String.Download); } }
        public string OPEN { get { return S(Resource.String.Open); } }

        public string ISSUE_NAME { get { return S(Resource.String.issue_name); } }

        /// <summary>
        /// Update and connection texts. APP_SUCCESSFULLY_UPDATED reads
        /// AppSuccessfulyUpdatedServices and APP_SERVICES_CONNECTION_ERROR reads
        /// cannotconnecttoappstore, so search by those names when changing the wording.
        /// </summary>
        public string CURRENTLY_UPDATING_APP { get { return S(Resource.String.UpdatingApp); } }
        public string APP_SUCCESSFULLY_UPDATED { get { return S(Resource.String.AppSuccessfulyUpdatedServices); } }
        public string APPLICATION_OUTDATED { get { return S(Resource.String.AppOutdated); } }
        public string APP_SERVICES_CONNECTION_ERROR { get { return S(Resource.String.cannotconnecttoappstore); } }

        public string UPDATED { get { return S(Resource.String.Updated); } }

        public string YES { get { return S(Resource.String.Yes); } }
        public string NO { get { return S(Resource.String.No); } }


        /// <summary>
        /// Menu captions; the three refresh toast texts share the RefreshIssues resource prefix.
        /// </summary>
        public string MENU_PUBLICATION_INFO { get { return S(Resource.String.MenuPublicationInfo); } }
        public string MENU_APP_SETTINGS { get { return S(Resource.String.MenuAppSettings); } }
        public string MENU_LANGUGAES { get { return S(Resource.String.MenuLanguages); } }
        public string MENU_REGISTER { get { return S(Resource.String.MenuRegister); } }
        public string MENU_LOGIN { get { return S(Resource.String.MenuLogin); } }
        public string MENU_RESTORE_PURCHASES { get { return S(Resource.String.MenuRestorePurchases); } }
        public string MENU_TERMS_AND_PRIVACY { get { return S(Resource.String.MenuTermsAndPrivacy); } }
        public string MENU_LOGOUT { get { return S(Resource.String.MenuLogout); } }
        public string MENU_HELP { get { return S(Resource.String.MenuHelp); } }
        public string MENU_REFRESH_ISSUES { get { return S(Resource.String.RefreshIssues); } }
        public string MENU_REFRESH_ISSUES_TOAST_MSG { get { return S(Resource.String.RefreshIssuesToastMsg); } }
        public string MENU_REFRESH_ISSUES_TOAST_MSG_WAIT { get { return S(Resource.String.RefreshIssuesToastMsgWait); } }
        public string MENU_REFRESH_ISSUES_TOAST_MSG_EXCEPTION { get { return S(Resource.String.RefreshIssuesToastMsgException); } }

        /// <summary>
        /// Form and bottom bar captions whose resources are named after their screens: EMAIL reads
        /// MenuRegisterEmailUId, LOGGED_IN reads MenuLoggedInAs and HOME reads BottomBarHomeTitle.
        /// </summary>
        public string PASSWORD { get { return S(Resource.String.LoginPasswordHint); } }
        public string EMAIL { get { return S(Resource.String.MenuRegisterEmailUId); } }
        public string PASSWORD_MIN_LENGTH { get { return S(Resource.String.MenuRegisterPasswordMinimumChars); } }
        public string LOGGED_IN { get { return S(Resource.String.MenuLoggedInAs); } }
        public string HOME { get { return S(Resource.String.BottomBarHomeTitle); } }
        public string MY_LIBRARY { get { return S(Resource.String.BottomBarMyLibraryTitle); } }
        public string BOOKMARKS { get { return S(Resource.String.BottomBarBookmarksTitle); } }
        public string READ { get { return S(Resource.String.BottomBarReadTitle); } }

        /// <summary>
        /// Validation messages for the length, not-empty and not-valid roles.
        /// </summary>
        public string LENGTH_ROLE_MESSAGE { get { return S(Resource.String.LengthRoleViewMessage); } }
        public string NOT_EMPTY_ROLE_MESSAGE { get { return S(Resource.String.NotEmptyRoleViewMessage); } }
        public string NOT_VALID_ROLE_MESSAGE { get { return S(Resource.String.NotValidRoleViewMessage); } }
        /// <summary>
        /// From here through DELETE_MY_LIBRARY_CONFIRMATION_FOOTER, every property returns
        /// String.Empty with no resource behind it, so callers receive empty text for these labels.
        /// </summary>
        public string NO_ITEMS_TO_DISPLAY_GENERIC { get { return String.Empty; } }
        public string NO_BOOKMARK_ITEMS_TO_DISPLAY { get { return String.Empty; } }
        public string NO_MYLIBRARY_ITEMS_TO_DISPLAY { get { return String.Empty; } }
        public string NO_PDF_TO_DISPLAY { get { return String.Empty; } }

        public string DELETE_GENERIC_CONFIRMATION_TITLE { get { return String.Empty; } }
        public string DELETE_GENERIC_CONFIRMATION_FOOTER { get { return String.Empty; } }
        public string DELETE_BOOKMARKS_CONFIRMATION_TITLE { get { return String.Empty; } }
        public string DELETE_BOOKMARKS_CONFIRMATION_FOOTER { get { return String.Empty; } }
        public string DELETE_MY_LIBRARY_CONFIRMATION_TITLE { get { return String.Empty; } }
        public string DELETE_MY_LIBRARY_CONFIRMATION_FOOTER { get { return String.Empty; } }

        /// <summary>
        /// The text comes from the main_title resource, not from a resource named after this
        /// property.
        /// </summary>
        public string RECENTLY_DOWNLOADED { get { return S(Resource.String.main_title); } }

        public string ERROR_ON_LOGOUT { get { return S(Resource.String.ErrorOnLogout); } }
        public string SUCCESSFUL_LOGOUT { get { return S(Resource.String.SuccessfulLogout); } }

        /// <summary>
        /// The restore and connectivity texts below read resources whose names differ from the
        /// properties; e.g. NO_INTERNET_CONNECTION reads NetworkConnectionRequiredToast.
        /// </summary>
        public string NO_ISSUE_TO_READ
        {
            get { return S(Resource.String.NoIssueToRead); }
        }
        public string MENU_PUBLISHER_INFO
        {
            get { return S(Resource.String.MenuPublisherInfo); }
        }

        public string RESTORING_PURCHASES
        {
            get { return S(Resource.String.RestorePurchasesMessage); }
        }

        public string RESTORE_COMPLETED_WITH_SUCCESS
        {
            get { return S(Resource.String.RestoreCompletedWithSuccess); }
        }

        public string RESTORE_ERROR
        {
            get { return S(Resource.String.RestoreError); }
        }

        public string NO_INTERNET_CONNECTION
        {
            get { return S(Resource.String.NetworkConnectionRequiredToast); }
        }


        public string COLOR_THEME
        {
            get { return S(Resource.String.ColorTheme); }
        }

        public string DOWNLOADED{ get { return S(Resource.String.Downloaded); } }
        public string NOT_DOWNLOADED{ get { return S(Resource.String.NotDownloaded); } }

        public string THEMES { get { return S(Resource.String.Themes); } }
        public string OK { get { return S(Resource.String.ok); } }


        public string NUMBER_OF_ISSUES { get { return S(Resource.String.NumberOfIssues); } }
        public string LAST_PUBLISHED { get { return S(Resource.String.LastPublished); } }

        public string MENU_VERSION
        {
            get {
                // The version is read from the global factory's configuration on every access, not
                // from ctx.
                var appVersion = Torritix.MineLia.Mobile.Services.Utils.FactoryFacade.Factory.Configuration.GetConfig().ClientVersion;
                // Joins the label and the version as "label: version"; e.g. label "A" and version
                // "B" give "A: B".
                return string.Format("{0}: {1}", S(Resource.String.MenuVersion), appVersion);
            }
        }

        public StringProviderAndroid(Context ctx)
        {
            this.ctx = ctx;
        }

        /// <summary>
        /// Every property goes through here, so each read is a fresh resource lookup for the
        /// context's current configuration.
        /// </summary>
        string S(int resId)
        {
            return ctx.GetString(resId);
        }

    }
}
