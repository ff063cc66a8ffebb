/*
 * Gives typed access to app settings kept in IAppSharedPreferences. Reading-position keys carry
 * the current user's id as a prefix, or "None" when there is no user, so each user keeps separate
 * progress. The restore-prompt key carries the client version as a suffix, so each version has its
 * own flag. The just-updated state is held in memory only and is not saved.
 */
using System;

namespace Torritix.MineLia.Mobile.Services
{
    public class TorritixPreferences
    {
        private const string CurrentApplicationThemeKey = "CurrentApplicationTheme";
        private const string LastStartTimeKey = "LastStartTime";
        private const string LastTimeLoginDisplayedKey = "LastTimeLoginDisplayed";
        private const string LastLoadingTimeKey = "LastLoadingTime";
        private IAppSharedPreferences ps;
        private IUsersService us;

        string previousVersionString = null;

        private string UserId
        {
            get
            {
                // GetUser is called a second time to read the Id.
                if (us.GetUser() != null)
                {
                    return us.GetUser().Id;
                }
                return "None";
            }
        }

		public IServiceFactory Factory { get; private set; }

		/// <summary>
		/// For user 42 this gives 42-LAST_VISITED_ISSUE.
		/// </summary>
		private string LastVisitedIssueKey { get { return string.Format("{0}-LAST_VISITED_ISSUE", UserId); } }
		private string LastVisitedIssuePageKey { get { return string.Format("{0}-LAST_VISITED_ISSUE_PAGE", UserId); } }
		private string CurrentTitleKey { get { return string.Format("{0}-CURRENT_TITLE", UserId); } }
        /// <summary>
        /// For client version 2.1 this gives PromptedForRestoring-2.1.
        /// </summary>
        private string PromptedForRestoringKey { get { return "PromptedForRestoring-" + Factory.Configuration.GetConfig().ClientVersion; } }

		public TorritixPreferences (IServiceFactory factory)
		{
			Factory = factory;
			// The shared preferences and the users service are taken from the factory once, in the
			// constructor.
			ps = factory.SharedPreferences;
		    us = factory.Users;
		}

		/// <summary>
		/// Gets or sets the last visited issue.
		/// </summary>
		public int LastVisitedIssue {
			get {

				return ps.IntForKey (LastVisitedIssueKey);
			}
			set {
				ps.SetInt (LastVisitedIssueKey, value);
			}
		}

        public string CurrentApplicationThemeCode
		{
			get { return ps.StringForKey (CurrentApplicationThemeKey); }
			set { ps.SetString (CurrentApplicationThemeKey, value); }
		}

		/// <summary>
		/// Gets or sets the last visited issue page.
		/// </summary>
		public int LastVisitedIssuePage {
			get {

				var i = ps.IntForKey (LastVisitedIssuePageKey);
				// A stored 0 is read as page 1.
				return i == 0 ? 1 : i;
			}
			set {
				ps.SetInt (LastVisitedIssuePageKey, value);
			}
		}

        public DateTime LastStartTime
        {
            get
            {
                return ps.DateForKey(LastStartTimeKey);
            }
            set
            {
                ps.SetDate(LastStartTimeKey, value);
            }
        }

        public int LastLoadingTime
        {
            get
            {
                return ps.IntForKey(LastLoadingTimeKey);
            }
            set
            {
                ps.SetInt(LastLoadingTimeKey, value);
            }
        }

	    public bool PromptedForRestoring
	    {
            get
            {
                // The flag is stored as 1 or 0, and any positive value reads as true.
                return ps.IntForKey(PromptedForRestoringKey) > 0;
            }
            set
            {
                ps.SetInt(PromptedForRestoringKey, value ? 1 : 0);
            }
        }

        public DateTime LastTimeLoginDisplayed
        {
            get { return ps.DateForKey(LastTimeLoginDisplayedKey); }
            set { ps.SetDate(LastTimeLoginDisplayedKey, value); }
        }

		/// <summary>
		/// Models where we are the we have flipped to while reading.
		/// </summary>
		/// <value>The current title.</value>
		public int CurrentTitle {
			get {
				return ps.IntForKey (CurrentTitleKey);
			}
			set { ps.SetInt (CurrentTitleKey, value); }
		}

	    public bool JustUpdated { get; private set; }

	    public string PreviousVersionString
	    {
	        get
	        {
                // Until SetJustUpdatedFromVersion is called, the previous version is reported as
                // the current client version.
                if (!JustUpdated)
                    return Factory.Configuration.GetConfig().ClientVersion;
	            return previousVersionString;
	        }
            private set { previousVersionString = value; }
	    }

	    /// <summary>
	    /// Both values live only in this object and are not written to preferences.
	    /// </summary>
	    public void SetJustUpdatedFromVersion(string previousVersion)
	    {
	        JustUpdated = true;
	        PreviousVersionString = previousVersion;
	    }

		/// <summary>
		/// Keys with a user prefix are removed only for the current user, and the restore-prompt
		/// key only for the current version.
		/// </summary>
		public void Clear()
		{
			ps.RemoveKey (LastVisitedIssueKey);
			ps.RemoveKey (LastVisitedIssuePageKey);
            ps.RemoveKey(CurrentApplicationThemeKey);
			ps.RemoveKey (CurrentTitleKey);
            ps.RemoveKey(LastStartTimeKey);
		    ps.RemoveKey(LastTimeLoginDisplayedKey);
            ps.RemoveKey(PromptedForRestoringKey);
		    PreviousVersionString = null;
		    JustUpdated = false;
		}
	}
}
