/*
 * Reloads issue data on demand without a screen. Start shows a wait message and clears stored
 * articles. It then fetches the publications for the configured application identifier and
 * requests issues for each one. It then requests an administration reset and reports the outcome
 * through OnCompleted. Any exception in the fetch or reset is shown, logged and reported as Error.
 */
using System;
using System.Diagnostics.Contracts;

using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Services.Data;

namespace Torritix.MineLia.Mobile.ViewModels.Shared
{
    /// <summary>
    /// Implementation the Refresh Issues model
    /// </summary>
    public class RefreshIssuesViewModel : IScreenlessEnabled, IViewModel
    {
        /// <summary>
        /// Get-only, so only a constructor can assign it. The parameterless constructor leaves
        /// Factory and Config null, so Start needs the factory constructor.
        /// </summary>
        public IServiceFactory Factory
        {
            get;
        }

		public TorritixConfiguration Config { get; private set; }

		private IStringProvider S
		{
			// Returns Factory.Strings, which supplies the message texts used by Start.
			get { return this.Factory.Strings; }
		}   

        public RefreshIssuesViewModel()
        {

        }

        public RefreshIssuesViewModel(IServiceFactory factory)
        {
            this.Factory = factory;
			this.Config = this.Factory.Configuration.GetConfig();
        }

        public event EventHandler<CompletionEventArgs> OnCompleted;

        public async void Start()
        {
			this.Factory.Messages.ShowMessage("{0}\n{1}...".FormatWith(S.MENU_REFRESH_ISSUES_TOAST_MSG, S.MENU_REFRESH_ISSUES_TOAST_MSG_WAIT));
			// Articles are cleared before the reload starts, so they are gone even if the reload
			// throws.
			this.Factory.Articles.RemoveAllArticles();
			try
			{
				var publications = await Factory.Publications.ForAppAsync(this.Config.ApplicationIdentifier,true);
				foreach(var item in publications)
				{
					// These calls are not awaited, so the loop moves on without waiting for each
					// publication's issues.
					this.Factory.Issues.GetIssuesForPublication(item.Id, true);
				}
				// The reset and the Succeed notification come only after every publication has
				// been handled, and the wait message is dismissed last.
				Factory.Administration.RequestReset(this, "Issues are reloaded");
				OnCompleted?.Invoke(this, new CompletionEventArgs(CompletionStatus.Succeed));
              this.Factory.Messages.Dismiss();
			}
			catch (Exception ex)
			{
				// The error is logged under REFRESH_ISSUES_DEBUG, and subscribers receive
				// CompletionStatus.Error.
				this.Factory.Messages.ShowError(S.MENU_REFRESH_ISSUES_TOAST_MSG_EXCEPTION);
                this.Factory.Loger.LogException("REFRESH_ISSUES_DEBUG", ex, true);
				OnCompleted?.Invoke(this, new CompletionEventArgs(CompletionStatus.Error));
			}
        }

        public void Stop()
        {
            // do nothing
        }
    }
}
