/*
 * Restores earlier in-app purchases and reports how it went. Start restores only when the service
 * is reachable and otherwise shows a no-connection message. RestorePurchases subscribes to the
 * purchase service's restore events, shows a progress message and runs the restore on a background
 * task. The first completion or error event dismisses the message, then either notifies
 * OnCompleted subscribers or shows a toast or error itself, and finally removes the subscriptions.
 */
using System;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Domain;
using System.Collections.Generic;
using static Torritix.MineLia.Mobile.Services.Utils.FactoryFacade;
using System.Threading.Tasks;

using Task = System.Threading.Tasks.Task;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public class RestorePurchasesViewModel : IViewModel, IScreenlessEnabled
    {
        IServiceFactory factory;
        IInAppPurchaseManager purchaseManager;

        public IServiceFactory Factory
        {
            get
            {
                return factory;
            }
            set
            {
                factory = value;
            }
        }

        public IInAppPurchaseManager PurchaseManager
        {
            get
            {
                return purchaseManager;
            }
            set
            {
                purchaseManager = value;
            }
        }

        public event EventHandler<CompletionEventArgs> OnCompleted;

		public void Start()
		{
			if (factory.Reachability.IsServiceReachable)
			{
				RestorePurchases();
			}
			else
			{
				factory.Messages.ShowMessage(Factory.Strings.NO_INTERNET_CONNECTION);
			}
		}

		public void Stop()
		{
		}
        /// <summary>
        /// purchaseManager may be null. It is handed to the purchase service as given.
        /// </summary>
        public RestorePurchasesViewModel(IServiceFactory factory, IInAppPurchaseManager purchaseManager = null)
        {
            this.purchaseManager = purchaseManager;
            this.factory = factory;
        }

        public void RestorePurchases()
        {
            // Handlers are attached before the restore starts, so an early event is not missed.
            // Each event removes one subscription of each handler, so calling this twice before
            // the first restore finishes leaves a second pair attached.
            factory.Purchases.OnRestoreError += OnRestoreError;
            factory.Purchases.OnRestoreComplete += OnRestoreCompleted;
            factory.Messages.ShowMessage(factory.Strings.RESTORING_PURCHASES);

            factory.Purchases.SetInAppPurchaseManager(purchaseManager);
            Task.Factory.StartNew(() =>
            {
                factory.Purchases.RestorePastPurchases();
                factory.Messages.Dismiss();
            });
        }

        /// <summary>
        /// messages and status are not read on success, and OnCompleted receives no messages.
        /// </summary>
        void OnRestoreCompleted(List<string> messages, string status)
        {
            Factory.Messages.Dismiss();

            if (OnCompleted != null)
            {
                // The empty task only serves to run the notification and toast in the continuation
                // passed to ContinueOnCurrentThread.
                Task.Factory.StartNew(() =>
                {
                }).ContinueOnCurrentThread(rez =>
                {
                    OnCompleted(this, new CompletionEventArgs(CompletionStatus.Succeed, null));
                    Factory.Messages.ShowToast(Factory.Strings.RESTORE_COMPLETED_WITH_SUCCESS, 1500);

                });
            }
            else
            {
                Factory.Messages.ShowToast(Factory.Strings.RESTORE_COMPLETED_WITH_SUCCESS, 1000);
            }
            RemoveEventHandlers();
        }

        void OnRestoreError(List<string> messages, string status)
        {
            Factory.Messages.Dismiss();
            if (OnCompleted != null)
            {
                OnCompleted(this, new CompletionEventArgs(CompletionStatus.Error, messages));
            }
            else
            {
                // Without a subscriber, the error text is the service's messages joined one per
                // line, shown for three seconds.
                Factory.Messages.Dismiss();
                Factory.Messages.ShowError(messages.SafeJoin(Environment.NewLine), 3000);
            }

            RemoveEventHandlers();
        }

        private void RemoveEventHandlers()
        {
            factory.Purchases.OnRestoreError -= OnRestoreError;
            factory.Purchases.OnRestoreComplete -= OnRestoreCompleted;
        }
    }
}
