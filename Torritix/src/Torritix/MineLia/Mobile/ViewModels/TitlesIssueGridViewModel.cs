/*
 * Shows a grid of issues grouped by publication, one section per publication available for the
 * configured application. RefreshItems replaces a page of issue view models and makes sure every
 * publication has some issues even if the page had none from it. Section keys, titles and
 * positions within a section come from the Titles dictionary and the issue list.
 */
using System.Collections.Generic;
using System.Linq;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public class TitlesIssueGridViewModel : BaseIssueGridViewModel
    {
        Dictionary<string, Publication> titles = new Dictionary<string, Publication>();
        Dictionary<string, Publication> Titles
        {
            get
            {
                return this.titles;
            }
            set
            {
                this.titles = value;
            }
        }

        TorritixConfiguration Config{ get; set; }

        public TitlesIssueGridViewModel(IServiceFactory factory) : base(factory)
        {
            Config = factory.Configuration.GetConfig();
            EditingEnabled = false;
            this.DisplaysLastIssue = false;
            FilterEnabled = false;
            GroupBy = GridViewGroupingType.Publication;
        }

        public override void RefreshItems(int limit = -1, int offset = 0)
        {

            // -1 means no limit.
            if (limit == -1)
            {
                limit = int.MaxValue;
            }

            // When the page reaches past the end the whole list is cleared; otherwise only that
            // window is removed. With 30 items and offset 10, a limit of 10 removes items 10 to
            // 19, while a limit of 25 clears all.
            if (limit > this.issueVMS.Count - offset)
            {
                this.issueVMS.Clear();
            }
            else
            {
                this.issueVMS.RemoveRange(offset, limit);
            }

            var loadedItems = this.Factory.Issues.GetIssues(limit, offset);

            // Keyed by ItemId as text; issues are matched below by PublicationId turned to text,
            // so each loaded issue's PublicationId must appear as a key.
            Titles = Factory.Publications.ForApp(Config.ApplicationIdentifier, true).ToDictionary(p => p.ItemId, p => p);

            foreach (var title in Titles.Keys)
            {
                if (!loadedItems.Any(p => p.PublicationId.ToString() == title))
                {
                    // Adds up to limit issues for a publication missing from the page.
                    loadedItems.AddRange(this.Factory.Issues.GetIssuesForPublication(Titles[title].Id).Take(limit));
                }
            }

            loadedItems.ForEach(p => p.Publication = Titles[p.PublicationId.ToString()]);
            // Inserts at offset, or at 0 into an empty list, skipping view models whose issue Id
            // is already present.
            issueVMS.InsertRange(issueVMS.Count == 0 ? 0 : offset, loadedItems.ConvertAll(issue => new IssueViewModel(issue, Factory, false)).Where(vm => !issueVMS.Contains(vm)).ToList());
        }

        public override List<string> SectionKeys
        {
            get
            {
                return this.Titles.Keys.ToList();
            }
        }

        /// <summary>
        /// The index follows Values order, which matches the order of SectionKeys.
        /// </summary>
        public Publication TitleAt(int index)
        {
            return Titles.Values.ElementAt(index);
        }

        public int IndexInSectionFor(IssueViewModel issueVM)
        {
            // Position among issues of the same publication, or -1 if absent; the lookup uses
            // Issue.Id equality.
            return issueVMS
                .Where(p => p.Issue.PublicationId == issueVM.Issue.PublicationId)
                .ToList()
                .IndexOf(issueVM);
        }
    } 
}
