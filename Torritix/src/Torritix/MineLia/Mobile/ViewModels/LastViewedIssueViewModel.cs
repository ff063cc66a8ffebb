/*
 * Reopens the issue that preferences record as last visited. Start looks up the issue and builds
 * its navigation item on a background task. The continuation then either routes to that item using
 * the object held by Context, or shows a toast when there is no issue to read. Context must be set
 * before Start, because the continuation reads it.
 */
using System;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;


namespace Torritix.MineLia.Mobile.ViewModels
{
	public class LastViewedIssueViewModel : IViewModel, IScreenlessEnabled
	{
		IServiceFactory factory;
		IRouter router;
        IViewModel viewIssueNavItem;
		WeakReference<object> context;

        public WeakReference<object> Context
        {
            get
            {
                return context;
            }
            set
            {
                context = value;
            }
        }


		public LastViewedIssueViewModel(IServiceFactory factory, IRouter router)
		{
			this.factory = factory;
			this.router = router;
		}

		public event EventHandler<CompletionEventArgs> OnCompleted;

        public void Start()
        {
			Task.Factory.StartNew<MWNavItem>(() =>
			{
                // An issue id of 0 or less, or an id with no stored issue, leaves the item null
                // and leads to the toast.
                int lvIssue = factory.Preferences.LastVisitedIssue;
                int lvPage = factory.Preferences.LastVisitedIssuePage;
				MWNavItem issueNavItem = null;
                if (lvIssue > 0)
                {
                    Issue lastIssue = factory.Issues.ById(lvIssue);
                    if (lastIssue != null)
                    {
                        issueNavItem = ViewModelFactory.CreateViewIssueNavItem(new IssueViewModel(lastIssue, factory), true);
                        PdfViewModel pdfModel = issueNavItem.ViewModel as PdfViewModel;
                        // Only a PDF view is moved to the stored page. Other view models open as
                        // created.
                        if (pdfModel != null)
						    pdfModel.ChangePage(null, lvPage);
                    }
                }
				return issueNavItem;
			}).ContinueOnCurrentThread(rez =>
			{
				if (rez.Result != null)
				{
					object ctx;
					// If the context object has been collected, nothing is shown and no navigation
					// happens.
					if (this.context.TryGetTarget(out ctx) && ctx != null)
					{
						router.GoTo(rez.Result, false, ctx);
                    }
				}
				else
				{
					this.factory.Messages.ShowToast(this.factory.Strings.NO_ISSUE_TO_READ, 1000);
				}
			});
        }

        public void Stop()
        {


        }
	}
}
