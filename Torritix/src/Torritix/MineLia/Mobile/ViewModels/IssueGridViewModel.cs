/*
 * Shows the issues of one publication, newest first, and tracks the newest as LastIssue so its
 * payment and download changes reach the grid. The publication comes from the constructor or else
 * from the first publication configured for the app, and RefreshItems retries that lookup while it
 * is missing. Repository changes trigger a refresh only when they include this publication, and
 * two grids compare equal by Title.
 */
using System.Linq;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Domain;
using System.Threading.Tasks;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.ViewModels
{
	public class IssueGridViewModel : BaseIssueGridViewModel
	{
		public Publication Title { get; set; }

		public bool IsMutltiTitle { get; set; }

		public IssueGridViewModel (Publication title, IServiceFactory factory) : base(factory)
		{
			Title = title;
			DisplaysLastIssue = true;
			EditingEnabled = false;
			GroupBy = GridViewGroupingType.None;
		}

		public IssueGridViewModel (IServiceFactory factory) : base(factory)
		{
            SetAppTitle();
		}

		void SetAppTitle()
		{
			var config = Factory.Configuration.GetConfig();
			var titles = Factory.Publications.ForApp(config.ApplicationIdentifier);

            if (titles.Count > 0)
            {
                Title = titles[0];
            }

			IsMutltiTitle = titles.Count > 1;
		}

		protected override void IssueRepositoryDataChange (object sender, RepositoryChangedEventArgs e)
		{
			// e.Data is keyed by item id, so changes to other publications are ignored.
			if (Title != null && e.Data.ContainsKey(Title.ItemId))
			{
				RefreshItems();
				PropertyChange("IssueVMS");
			}
		}

		public override void RefreshItems (int limit = -1, int offset = 0)
		{
		    // If the title is still missing after the retry, the list is left unchanged.
		    if (Title == null)
		    {
                System.Console.WriteLine("Title was initialy null, trying again now");
                SetAppTitle();
                if (Title == null)
                    return;

            } 

			var issues = Factory.Issues.GetIssuesForPublication (Title.Id);

			issues = issues.OrderByDescending (p => p.DatePublished).ToList ();

			// fix no reference due optimization
			issues.ForEach (p => p.Publication = Title);

			issueVMS.Clear ();
		    selectedVMS.Clear();
			issueVMS = issues.ConvertAll (
				p => new IssueViewModel (
					p,
					Title,
					Factory,
					IsEditing)
		    );

            if (issues.Count > 0)
		    {
                //Remove LastIssue Event (to avoid lastissue to be reload when issue is refreshing)
                if (LastIssue != null)
                {
                    LastIssue.PropertyChanged -= OnLastIssuePurchaseRequested;
                }

                LastIssue = issueVMS.FirstOrDefault();
                LastIssue.PropertyChanged += OnLastIssuePurchaseRequested;
            }

		    // Clears the payment choice through the field, so no SelectedPaymentModel notification
		    // is raised.
		    selectedPaymentModel = null;
		}

		public Task RefreshIssueRemote ()
		{
			return Factory.Issues.GetIssuesForPublicationAsync (Title.Id, true);
		}

		public static bool operator == (IssueGridViewModel a, IssueGridViewModel b)
		{
			if (ReferenceEquals (a, b))
				return true;
			if (ReferenceEquals (a, null) || ReferenceEquals (b, null))
				return false;
			return a.Equals (b);
		}

		public static bool operator != (IssueGridViewModel a, IssueGridViewModel b)
		{
			return !(a == b);
		}

		public override bool Equals (object obj)
		{
			// Equality follows Title through Publication's == operator, matching GetHashCode,
			// which hashes Title or returns 0 when it is null.
			return obj is IssueGridViewModel && this.Title == (obj as IssueGridViewModel).Title;
		}

		public override int GetHashCode ()
		{
			return Title != null ? Title.GetHashCode () : 0;
		}
	}
}
