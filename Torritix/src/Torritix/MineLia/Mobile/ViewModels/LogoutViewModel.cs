/*
 * Logs the current user out on a background task, then reports the outcome. The continuation first
 * raises OnCompleted with Succeed or Error. It then logs any fault and shows an error or success
 * status for two seconds.
 */
using System;
using System.Collections.Generic;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

namespace Torritix.MineLia.Mobile.ViewModels
{
	public class LogoutViewModel : IViewModel, IScreenlessEnabled
	{
		private IServiceFactory factory;

		public event EventHandler<CompletionEventArgs> OnCompleted;

		public LogoutViewModel(IServiceFactory factory)
		{
			this.factory = factory;
		}

		public void Start()
		{
			Task.Factory.StartNew(() =>
			{
				factory.Users.LogoutUser(factory.Users.GetUser(), true);
			}).ContinueOnCurrentThread((res) =>
			{
                if (OnCompleted != null)
                {
                    var completionStatus = res.IsFaulted ? CompletionStatus.Error : CompletionStatus.Succeed;
                    List<string> messages = new List<string>();
                    if(res.IsFaulted)
                    {
                        // The task's Exception is an AggregateException, so this is the wrapper's
                        // message rather than the inner exception's.
                        messages.Add(res.Exception.Message);
                    }
                    if (OnCompleted != null)
                    {
                        OnCompleted(this, new CompletionEventArgs(completionStatus, messages));
                    }
                }

                if(res.IsFaulted)
                {
                    // Logging and the user-facing message happen whether or not anyone handled
                    // OnCompleted.
                    factory.Loger.LogExceptionAsync("LOGOUT_ERROR", res.Exception);

                    factory.Messages.ShowError(factory.Strings.ERROR_ON_LOGOUT, 2000);
                }
                else
                {
                    factory.Messages.ShowStatus(factory.Strings.SUCCESSFUL_LOGOUT, 2000);
                }
			});
		}

		public void Stop()
		{
		}
	}
}
