/*
 * Holds the settings for showing a web page: the address, whether links stay in the app, whether a
 * button to open the page outside is shown, and whether mail links use the native client. Url is
 * virtual so subclasses can compute it.
 */
using System;
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.ViewModels
{
	public class WebViewModel : IViewModel
	{
		private string url;

		/// <summary>
		/// Defaults are in-app navigation on, outside button off and native mail client on.
		/// </summary>
		private bool navigatesInsideTheApp = true;

		private bool showsBrowseOutsideButton;

        private bool openEmailWithNativeClient = true;

		public WebViewStyle Style
		{
			get
			{
				return WebViewStyle.Default;
			}
		}

		public Screens ForScreen { get; set; }

		public virtual string Url
		{
			get
			{
				return this.url;
			}

			set
			{
				this.url = value;
			}
		}

		public string SanitizedUrl
		{
			get
			{
				if (!this.Url.StartsWith("http"))
				{
					return string.Format("http://{0}", this.Url);
				}

				return this.Url;
			}
		}

		public bool NavigatesInsideTheApp
		{
			get
			{
				return this.navigatesInsideTheApp;
			}

			set
			{
				this.navigatesInsideTheApp = value;
			}
		}

		public bool ShowsBrowseOutsideButton
		{
			get
			{
				return this.showsBrowseOutsideButton;
			}

			set
			{
				this.showsBrowseOutsideButton = value;
			}
		}

        public bool OpenEmailWithNativeClient
        {
            get
            {
                return this.openEmailWithNativeClient;
            }

            set
            {
                this.openEmailWithNativeClient = value;
            }
        }
	}
}
