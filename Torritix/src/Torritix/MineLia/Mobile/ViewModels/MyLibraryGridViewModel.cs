/*
 * Builds the library grid from issues in the user's library and lets the user delete selected
 * ones. The constructor turns editing on, hides the last-issue display and fills the empty-list
 * and delete-confirmation texts. RefreshItems replaces the whole item list. DeleteSelected removes
 * the selected view models from the grid and the library and deletes any downloaded contents.
 */
using System.Collections.Generic;
using System.Linq;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public class MyLibraryGridViewModel : BaseIssueGridViewModel
    {
        public MyLibraryGridViewModel(IServiceFactory factory) : base(factory)
        {
            this.EditingEnabled = true;
            this.IsEditing = false;
            this.DisplaysLastIssue = false;
            this.LastIssueHasExpandedView = false;
            this.SetMessages();
        }

        private void SetMessages()
        {
            var stringProvider = this.Factory.Strings;
            this.EditMenuTitleText = stringProvider.RECENTLY_DOWNLOADED;
            this.MessageNoItems.SetTitle(stringProvider.MY_LIBRARY);
            this.MessageNoItems.SetMessages(stringProvider.NO_MYLIBRARY_ITEMS_TO_DISPLAY);
            this.MessageDeleteConfirmationTitle.SetMessages(stringProvider.DELETE_MY_LIBRARY_CONFIRMATION_TITLE);
            this.MessageDeleteConfirmationFooter.SetMessages(stringProvider.DELETE_MY_LIBRARY_CONFIRMATION_FOOTER);
        }

        public override void RefreshItems(int limit = -1, int offset = 0)
        {
            // Paging arguments are ignored; the whole library is loaded each time.
            List<Issue> loadedItems = Factory.Issues.GetMyLibraryIssues(false);

            // Collects each distinct publication id once so each publication is fetched once, e.g.
            // five issues from two publications cost two lookups.
            var titles = new Dictionary<int, Publication>();
            foreach (var issue in loadedItems)
            {
                if (!titles.ContainsKey(issue.PublicationId))
                {
                    titles.Add(issue.PublicationId, null);
                }
            }

            // Iterates a copied key list so the loop isn't enumerating the dictionary it writes
            // to.
            foreach (var titleId in titles.Keys.ToList())
            {
                titles[titleId] = this.Factory.Publications.ById(titleId);
            }

            this.issueVMS.Clear();
            this.issueVMS = loadedItems.ConvertAll((Issue p) =>
            {
                p.Publication = titles[p.PublicationId];
                return new IssueViewModel(p, Factory, false) { IsSelected = false };
            });
            this.LastIssue = null;
            this.selectedPaymentModel = null; 
        }

        public override void DeleteSelected()
        {
            this.selectedVMS.ForEach(p=>
                {
                    // Removal finds the item by Issue.Id equality.
                    this.issueVMS.Remove(p);
                    this.Factory.Issues.RemoveFromMyLibrary(p.Issue.Id);

                    // Files are deleted only when present; DeleteIssueContents also raises
                    // "IsDownloaded" on that view model.
                    if (p.IsIssueDownloaded)
                    {
                        p.DeleteIssueContents();
                    }
                });
            this.selectedVMS.Clear();
            this.PropertyChange("IssueVMS");
        }
    }
}
