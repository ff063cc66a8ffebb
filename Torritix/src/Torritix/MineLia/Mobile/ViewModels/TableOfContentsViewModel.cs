/*
 * Exposes an issue's table of contents to the UI and keeps it in step with the repository. The
 * list is filled either lazily on the first read of TocList or in the background by LoadAsync.
 * Every list that gets stored has each item stamped with the current Issue and Style. A
 * data-changed event from the table-of-contents service reloads the list until Dispose detaches
 * the handler. SelectedToc holds an item Id, and CurrentPage maps it to that item's page number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

using ValvoLin.Utilities.Services;

using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Domain.Themes;


namespace Torritix.MineLia.Mobile.ViewModels
{
	public class TableOfContentsViewModel : INotifyPropertyChanged, IDisposable, IViewModel
	{
		public event PropertyChangedEventHandler PropertyChanged;
		TableOfContentsStyle style;
		List<TableOfContentsItem> tocList;
		string selectedToc;
		bool allowsSelection = true;
		bool showImageInCell = true;
		ViewModelViewState viewModelViewState;

		/// <summary>
		/// Subscribes to the service's repository-changed event through a cast to ServiceBase,
		/// which throws if the service is another type; the subscription lasts until Dispose.
		/// Setting SelectedToc here raises PropertyChanged before anyone can have subscribed.
		/// </summary>
		public TableOfContentsViewModel (IServiceFactory factory,Issue issue)
		{
			Factory = factory;
			Issue = issue;
			SelectedToc = null;
			Visible = false;

			((ServiceBase)Factory.TableOfContents).OnRepositoryDataChanged += this.RepositoryDataChanged;
		}

		public bool AllowsSelection {
			get { return allowsSelection; }
			set { allowsSelection = value; }
		}

		public TableOfContentsStyle Style {
			get {
				// Falls back to the shared default style when none is set, so the getter itself
				// never returns null.
				if (style == null)
				{
					style = TableOfContentsStyle.Default;
				}
				return style;
			}
			set {
				if (value != style) {
					style = value;
					// Reading TocList here runs the synchronous fetch if the list has not been
					// loaded yet.
					foreach (var i in TocList) {
						i.Style = style;
					}

					if (PropertyChanged != null) { PropertyChanged (this, new PropertyChangedEventArgs ("Style")); }
				}
			}
		}

		public IServiceFactory Factory {
			get;
			set;
		}

		public Issue Issue {
			get;
			set;
		}

		public bool ShowAsDialog {
			get;
			set;
		}

		public async Task LoadAsync ()
		{
			// The fetch runs on a thread-pool thread; the assignment after the await goes through
			// the setter, which stamps the items and raises the change notification.
			TocList = await Task.Factory.StartNew (() => {
				return Factory.TableOfContents.GetTocForIssue (Issue.Id ,-1);
			});
		}

		public List<TableOfContentsItem> TocList { 
			get {
				// The first read fetches synchronously on the calling thread and raises no
				// PropertyChanged.
				if (tocList == null) {
					tocList = Factory.TableOfContents.GetTocForIssue (Issue.Id ,-1);
					foreach (var i in tocList) {
						i.Issue = Issue;
						i.Style = Style;
					}
				}

				return tocList;
			}
			set {
				// Only a different list reference is stamped and announced; assigning the same
				// list again does nothing.
				if (tocList != value) {
					tocList = value;
					foreach (var i in tocList) {
						i.Issue = Issue;
						i.Style = Style;
					}

					if (PropertyChanged != null) { PropertyChanged (this, new PropertyChangedEventArgs ("TocList")); }
				}
			}
		}

		public string SelectedToc { 
			get { return selectedToc; }
			// Raises the notification on every assignment, even when the value is unchanged.
			set {
				selectedToc = value;

				if (PropertyChanged != null) { PropertyChanged (this, new PropertyChangedEventArgs ("SelectedToc")); }
			}
		}

		public bool ShowImageInCell { 
			get { return showImageInCell; }
			set { showImageInCell = value; }
		}

		public bool Visible {
			get;
			set;
		}

		public ViewModelViewState ViewModelViewState {
			get { return viewModelViewState; }
			set {
				if (viewModelViewState != value) {
					viewModelViewState = value;

					if (PropertyChanged != null) { PropertyChanged (this, new PropertyChangedEventArgs ("ViewModelViewState")); }
				}
			}
		}

		public int CurrentPage {
			get {
				// Searches the backing field rather than TocList, so no fetch happens here; with
				// no selection the result is 0.
				return selectedToc != null ? this.tocList.Find ((p) => p.Id == selectedToc).PageNumber : 0;
			}
		}
			

		public static TableOfContentsViewModel Create(IServiceFactory factory, Issue issue, bool isDialog = false)
		{
			return new TableOfContentsViewModel (factory, issue) { ShowAsDialog = isDialog };
		}

		/// <summary>
		/// Runs when the service reports changed data. The setter announces TocList only when a new
		/// list instance arrives; the extra notification here makes listeners refresh in every
		/// case.
		/// </summary>
		void RepositoryDataChanged(object sender, RepositoryChangedEventArgs args)
		{
			TocList = Factory.TableOfContents.GetTocForIssue (Issue.Id ,-1);

			if (PropertyChanged != null) { PropertyChanged (this, new PropertyChangedEventArgs ("TocList")); }
		}

		public void Dispose()
		{
			((ServiceBase)Factory.TableOfContents).OnRepositoryDataChanged -= this.RepositoryDataChanged;

			// Style is cleared before Issue and tocList so its setter can still walk the current
			// list, or fetch one with Issue.Id, before those are dropped.
			Style = null;
			Issue = null;
			tocList = null;
			selectedToc = null;
		}
	}
}
