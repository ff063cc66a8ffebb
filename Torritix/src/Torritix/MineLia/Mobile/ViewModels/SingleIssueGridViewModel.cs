/*
 * Shows a grid holding exactly one issue, chosen by id, in expanded view with a back button and no
 * editing. RefreshItems loads the issue and its publication and wraps them in a new view model.
 * That view model becomes both LastIssue and the only list item, and its PropertyChanged is hooked
 * to the base class's purchase handler.
 */
using System.Collections.Generic;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public class SingleIssueGridViewModel : BaseIssueGridViewModel
    {
        int issueId;
        private bool showUpdateNeededDialog;

        public bool ShowUpdateNeededDialog 
        { 
            get
            {
                return this.showUpdateNeededDialog;
            }

            set
            {
                this.showUpdateNeededDialog = value;
            }
        }

        public SingleIssueGridViewModel(int issueId, IServiceFactory factory) : base(factory)
        {
            this.EditingEnabled = false;
            this.IsEditing = false;
            this.DisplaysLastIssue = true;
            this.issueId = issueId;
            this.LastIssueHasExpandedView = true;
            this.IssueVMS.Clear();
            this.IssueVMS.Add(this.LastIssue);
            this.ShowsBackButton = true;

            this.ShowUpdateNeededDialog = false;
        }

        public override void RefreshItems(int limit = -1, int offset = 0)
        {
            var issue = Factory.Issues.ById(this.issueId);
            var title = Factory.Publications.ById(issue.PublicationId);
            issue.Publication = title;

            var lastIssue = new IssueViewModel(issue, Factory, false);

            LastIssue = lastIssue;
            this.issueVMS.Clear();
            this.issueVMS = new List<IssueViewModel>{ LastIssue };
            this.selectedPaymentModel = null;

            // Removing before adding keeps the handler attached at most once, even if the same
            // view model were hooked again.
            LastIssue.PropertyChanged -= OnLastIssuePurchaseRequested;
            LastIssue.PropertyChanged += OnLastIssuePurchaseRequested;
        }
    }
}
