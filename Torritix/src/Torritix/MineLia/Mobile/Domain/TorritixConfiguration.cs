/*
 * Holds the application's whole configuration: identity, platform, service and CDN URLs, feature
 * flags, analytics tokens, theme, sharing, localization and notification settings, grouped in
 * nested setting classes. ServiceSettings.GetSetting resolves the ClassSetting for a service code
 * and an online or offline mode, and falls back to the All entry when that service has no setting.
 * A few values carry defaults in field initializers or in the constructor; every other property
 * stays at its type default until the configuration is loaded or assigned.
 */
using System;
using System.Collections.Generic;
using ValvoLin.Utilities.Configuration;
using ValvoLin.Utilities;
using Torritix.MineLia.Mobile.Domain.Themes;

namespace Torritix.MineLia.Mobile.Domain
{
    [Serializable]
    public class TorritixConfiguration : LANDATECConfiguration<TorritixConfiguration>
    {
        public string _id { get; set; }
        public string ApplicationIdentifier { get; set; }
        public bool Debug { get; set; }
        /// <summary>
        /// Billing debugging is off unless configured.
        /// </summary>
        private bool debugBilling = false;
        public Boolean DebugBilling
        {
            get { return this.debugBilling; }
            set { this.debugBilling = value; }
        }
        public PlatformType Platform { get; set; }
        public ApplicationTypes ApplicationType { get; set; }
        public string ApplicationTitle { get; set; }
        public AuthProviders Authentication { get; set; }
        public AuthenticationPromptBehaviourSetting AuthenticationPromptBehaviour { get; set; }
        public string PublisherUrlFormat { get; set; }
        public string ServicesUrl { get; set; }
        public string LogServiceUrl { get; set; }
        public string DatabaseName { get; set; }
        public string CDNUrl { get; set; }
        public string TextViewCDNUrl { get; set; }
        /// <summary>
        /// Defaults to "PDFTRON" when the configuration sets no viewer code.
        /// </summary>
        private string documentViewerCode = "PDFTRON";
        public string DocumentViewerCode
        {
            get { return this.documentViewerCode; }
            set { this.documentViewerCode = value; }

        }
        /// <summary>
        /// Logging, Services, Security and the other settings objects that the constructor does not
        /// create stay null until loading or code assigns them.
        /// </summary>
        public LoggingSettings Logging { get; set; }
        public ServiceSettings Services { get; set; }
        public SecuritySetting Security { get; set; }
        public string BugSenseAPIKey { get; set; }

        /// <summary>
        /// A configured version string, separate from the ClientVersion domain class.
        /// </summary>
        public string ClientVersion { get; set; }
        public ResourceFormatsSetting ResourceFormats { get; set; }

        public ContentSyncIntervalsSetting ContentSyncIntervals { get; set; }

        public PurchaseSettings PurchaseSettings { get; set; }
        /// <summary>
        /// Opening PDF URLs is off by default.
        /// </summary>
        private Boolean isPdfUrlOpenEnabled = false;
        public Boolean IsPdfUrlOpenEnabled
        {
            get { return isPdfUrlOpenEnabled; }
            set { isPdfUrlOpenEnabled = value; }
        }

        public string MixpanelToken { get; set; }
        public Boolean MixpanelEnabled { get; set; }


        public string MobileCenterToken { get; set; }
        public Boolean IsNewsStandApp { get; set; }
        public Theme Theme { get; set; }
        public string ThemeCode { get; set; }
        public string DevicePrefix { get; set; }
        public string FreeSubscriptionProductId { get; set; }
        public string BillingKey { get; set; }
        public Boolean IsFreeSbuscriptionEnabled { get; set; }

        public NotificationSettings Notifications { get; set; }
        /// <summary>
        /// Mutil Language App
        /// </summary>
        public Boolean IsMultiLanguage { get; set; }
        public string TermsAndPrivacyUrl { get; set; }
        public string HelpPageUrl { get; set; }

        public Boolean GenerateTranslationsDict { get; set; }

        public ShareUrlsSetting ShareUrls { get; set; }
        public ShareSubjectsSetting ShareSubjects { get; set; }

        /// <summary>
        /// Derived only from Debug: true gives "Development" and false gives "Production".
        /// </summary>
        public string MCMMode
        {
            get
            {
                return Debug ? "Development" : "Production";
            }
        }

        public string SentryDSN { get; set; }

        public LocalizationSettings Localization { get; set; }

        public Boolean DebugAnnotations { get; set; }

        /// <summary>
        /// Only Localization, Notifications and AuthenticationPromptBehaviour are created here, so
        /// these three are non-null on a new instance while the other settings objects start null.
        /// </summary>
        public TorritixConfiguration() : base()
        {
            this.Localization = new LocalizationSettings();
            this.Notifications = new NotificationSettings();
            this.AuthenticationPromptBehaviour = new AuthenticationPromptBehaviourSetting();
            this.IsMultiLanguage = false;
        }
    }

    /// <summary>
    /// Format strings for share links to a publisher, the app, a title and an issue.
    /// </summary>
    [Serializable]
    public class ShareUrlsSetting
    {
        public string SharePublisherUrlFormat { get; set; }
        public string ShareAppUrlFormat { get; set; }
        public string ShareTitleUrlFormat { get; set; }
        public string ShareIssueUrlFormat { get; set; }
    }

    /// <summary>
    /// Format strings for share subjects, matching the four link kinds in ShareUrlsSetting.
    /// </summary>
    [Serializable]
    public class ShareSubjectsSetting
    {
        public string SharePublisherSubjectFormat { get; set; }
        public string ShareAppSubjectFormat { get; set; }
        public string ShareTitleSubjectFormat { get; set; }
        public string ShareIssueSubjectFormat { get; set; }
    }
    /// <summary>
    /// Two sync interval values held as Int64, one for a publication's issues and one for fetching
    /// a publication by id.
    /// </summary>
    [Serializable]
    public class ContentSyncIntervalsSetting
    {
        public Int64 IssuesForPublication { get; set; }
        public Int64 GetPublicationById { get; set; }
    }

    [Serializable]
    public class ResourceFormatsSetting
    {
        public string PDFFormat { get; set; }
        public string ThumbFormat { get; set; }
        public string CoverFormat { get; set; }
        public string HtmlFormat { get; set; }
        public string PreviewImageFormat { get; set; }
    }


    [Serializable]
    public class PurchaseSettings
    {
        public string ClassName { get; set; }
    }

    [Serializable]
    public class ServiceSettings
    {
        /// <summary>
        /// Selects which per-service setting GetSetting reads.
        /// </summary>
        public enum Code
        {
            Publications,
            Issues,
            Categories,
            Users,
            Bookmarks,
            Purchases
        }

        /// <summary>
        /// Selects the Online or the Offline ClassSetting inside a ServiceSetting.
        /// </summary>
        public enum Mode
        {
            Online,
            Offline
        }

        /// <summary>
        /// Fallback that GetSetting uses for any code whose own setting is null; if All is also
        /// null in that case, GetSetting throws NullReferenceException.
        /// </summary>
        public ServiceSetting All { get; set; }

        public ServiceSetting Publications { get; set; }
        public ServiceSetting Issues { get; set; }
        public ServiceSetting Categories { get; set; }
        public ServiceSetting Users { get; set; }
        public ServiceSetting Bookmarks { get; set; }
        public ServiceSetting Purchases { get; set; }

        /// <summary>
        /// Returns the chosen service's setting for the mode when that service is configured; only
        /// a null service falls back to All, so a configured service whose setting for the chosen
        /// mode is null returns null. With Issues null and mode Offline, the result is All.Offline.
        /// </summary>
        public ClassSetting GetSetting(ServiceSettings.Code settingCode, ServiceSettings.Mode mode)
        {
            switch (settingCode)
            {
                case ServiceSettings.Code.Publications:
                    if (Publications != null)
                    {
                        return Publications.ByMode(mode);
                    }
                    break;
                case ServiceSettings.Code.Issues:
                    if (Issues != null)
                    {
                        return Issues.ByMode(mode);
                    }
                    break;
                case ServiceSettings.Code.Users:
                    if (Users != null)
                    {
                        return Users.ByMode(mode);
                    }
                    break;
                case ServiceSettings.Code.Bookmarks:
                    if (Bookmarks != null)
                    {
                        return Bookmarks.ByMode(mode);
                    }
                    break;
                case ServiceSettings.Code.Purchases:
                    if (Purchases != null)
                    {
                        return Purchases.ByMode(mode);
                    }
                    break;
                case ServiceSettings.Code.Categories:
                    if(Categories != null)
                    {
                        return Categories.ByMode(mode);
                    }
                    break;

            }
            // Reached by every code whose own setting is null, and by any code value that matches
            // none of the cases above.
            return All.ByMode(mode);
        }
    }

    [Serializable]
    public class ServiceSetting
    {
        public ClassSetting Online { get; set; }

        public ClassSetting Offline { get; set; }

        /// <summary>
        /// Online returns Online; every other mode value, Offline included, returns Offline.
        /// </summary>
        public ClassSetting ByMode(ServiceSettings.Mode mode)
        {
            switch (mode)
            {
                case ServiceSettings.Mode.Online: return Online;
            }
            return Offline;
        }
    }

    [Serializable]
    public class LoggingSettings
    {
        /// <summary>
        /// Request tracing has its own Enabled flag and logger class, separate from LogerClass
        /// below.
        /// </summary>
        public RequestTracingSetting RequestsTracing { get; set; }

        public ClassSetting LogerClass { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [log push registration success].
        /// </summary>
        /// <value><c>true</c> if [log push registration success]; otherwise, <c>false</c>.</value>
        public Boolean LogPushRegistrationSuccess { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [log push registration failiure].
        /// </summary>
        /// <value><c>true</c> if [log push registration failiure]; otherwise, <c>false</c>.</value>
        public Boolean LogPushRegistrationFailiure { get; set; }

        /// <summary>
        /// By default, failed push registrations are logged and successful ones are not.
        /// </summary>
        public LoggingSettings()
        {
            this.LogPushRegistrationSuccess = false;
            this.LogPushRegistrationFailiure = true;
        }
    }
    /// <summary>
    /// Pairs sharer configuration with a title text.
    /// </summary>
    [Serializable]
    public class ShareKitSettings
    {
        public SharersConfigSettings SharersConfig { get; set; }
        public string TitleText { get; set; }

    }
    [Serializable]
    public class RequestTracingSetting
    {
        public Boolean Enabled { get; set; }

        public ClassSetting LogerClass { get; set; }
    }
    [Serializable]
    public class LocalizationSettings
    {
        public string DefaultLocale { get; set; }
        /// <summary>
        /// Each entry has a code, a display name and a Selected flag.
        /// </summary>
        public List<LanguageSetting> AvailableLocales { get; set; }
    }

    public class LanguageSetting
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public Boolean Selected { get; set; }
    }

    [Serializable]
    public class NotificationSettings
    {
        public string MCMServicesUrl { get; set; }
        /// <summary>
        /// Sender ids kept alongside the services URL, as a plain array that may be null.
        /// </summary>
        public string[] MCMSenderIds { get; set; }
    }

    public class AuthenticationPromptBehaviourSetting
    {
        /// <summary>
        /// Both flags are plain bools, so they default to false unless configured.
        /// </summary>
        public Boolean ShowLoginOnStart { get;set; }
        public Boolean ShowLoginBeforePurchase { get; set; }
    }
}
