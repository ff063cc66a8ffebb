/*
 * Supplies user-facing text as read-only string properties, one per label or message. The text
 * covers library and bookmarks, purchase and subscription labels, menu entries, login and
 * validation messages, delete confirmations, restore outcomes and download status. IServiceFactory
 * exposes an implementation through its settable Strings property, so the source of the text can
 * be replaced.
 */
namespace Torritix.MineLia.Mobile.Services
{
    public interface IStringProvider
    {
        string BOOKMARKS { get; }

        string MY_LIBRARY { get; }

        string READ { get; }

        string BUY_FOR { get; }

        string SUBSCRIBED { get; }

        string SUBSCRIBED_PERIOD { get; }

        string SUBSCRIBE_FOR { get; }

        string SUBSCRIBE_FOR_FREE { get; }

        string DOWNLOAD { get; }

        string ISSUE_NAME { get; }

        string OPEN { get; }

        string CURRENTLY_UPDATING_APP { get; }

        string APP_SUCCESSFULLY_UPDATED { get; }

        string APPLICATION_OUTDATED { get; }

        string APP_SERVICES_CONNECTION_ERROR { get; }

        string UPDATED { get; }

        string YES { get; }

        string NO { get; }

        string OK { get; }

        /// <summary>
        /// Labels for the app menu, from publication info down to issue refresh and its toast
        /// messages.
        /// </summary>
        string MENU_PUBLICATION_INFO { get; }

        string MENU_APP_SETTINGS { get; }

        string MENU_LANGUGAES { get; }

        string MENU_REGISTER { get; }

        string MENU_LOGIN { get; }

        string MENU_RESTORE_PURCHASES { get; }

        string MENU_TERMS_AND_PRIVACY { get; }

        string MENU_LOGOUT { get; }

        string MENU_PUBLISHER_INFO { get; }

        string MENU_VERSION { get; }

        string MENU_HELP { get; }

        string MENU_REFRESH_ISSUES { get; }

        string MENU_REFRESH_ISSUES_TOAST_MSG { get; }

        string MENU_REFRESH_ISSUES_TOAST_MSG_WAIT { get; }

        string MENU_REFRESH_ISSUES_TOAST_MSG_EXCEPTION { get; }

        string PASSWORD { get; }

        string EMAIL { get; }

        string PASSWORD_MIN_LENGTH { get; }

        string HOME { get; }

        string LOGGED_IN { get; }

		/// <summary>
		/// Validation messages named after length, not-empty and not-valid rules.
		/// </summary>
		string LENGTH_ROLE_MESSAGE { get; }

		string NOT_EMPTY_ROLE_MESSAGE { get; }

		string NOT_VALID_ROLE_MESSAGE { get; }

		string NO_ITEMS_TO_DISPLAY_GENERIC { get; }

		string NO_BOOKMARK_ITEMS_TO_DISPLAY { get; }

		string NO_MYLIBRARY_ITEMS_TO_DISPLAY { get; }

		string NO_PDF_TO_DISPLAY { get; }

		/// <summary>
		/// Titles and footers for delete confirmations: generic, bookmarks and my library.
		/// </summary>
		string DELETE_GENERIC_CONFIRMATION_TITLE { get; }

		string DELETE_GENERIC_CONFIRMATION_FOOTER { get; }

		string DELETE_BOOKMARKS_CONFIRMATION_TITLE { get; }

		string DELETE_BOOKMARKS_CONFIRMATION_FOOTER { get; }

		string DELETE_MY_LIBRARY_CONFIRMATION_TITLE { get; }

		string DELETE_MY_LIBRARY_CONFIRMATION_FOOTER { get; }

		string ERROR_ON_LOGOUT { get; }

		string SUCCESSFUL_LOGOUT { get; }

        string RECENTLY_DOWNLOADED { get; }

        string NO_ISSUE_TO_READ { get; }

		/// <summary>
		/// Restore-purchase progress, success and error text.
		/// </summary>
		string RESTORING_PURCHASES { get; }

		string RESTORE_COMPLETED_WITH_SUCCESS { get; }

		string RESTORE_ERROR { get; }

        string NO_INTERNET_CONNECTION { get; }

        string COLOR_THEME { get; }

        string DOWNLOADED { get; }

        string NOT_DOWNLOADED { get; }

        string THEMES { get; }

        string NUMBER_OF_ISSUES { get; }

        string LAST_PUBLISHED { get; }
	}
}
