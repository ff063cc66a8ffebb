/*
 * Holds the shared state of a grid of issue view models: the backing list, a text filter, paging,
 * section grouping, edit-mode selection, and the last-issue and payment selections. Subclasses
 * fill issueVMS in RefreshItems. RefreshItemsAsync runs RefreshItems on a worker task, then clears
 * the cached section keys and raises IssueVMS, so views reread IssueVMS, SectionKeys and the
 * per-section lists. While RefreshOnRepositoryChange is on, the issue repository's change event
 * drives the same refresh. Dispose drops that event subscription.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.ComponentModel;
using ValvoLin.Utilities.UI;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Services;
using Torritix.MineLia.Mobile.Data;
using ValvoLin.Utilities.Shared;

namespace Torritix.MineLia.Mobile.ViewModels
{
	public abstract class BaseIssueGridViewModel : INotifyPropertyChanged,IDisposable, IViewModel, IRefreshableViewModel, IViewModelWithInitializer
	{
		public event PropertyChangedEventHandler PropertyChanged;

		#region Constructors

		public const string TAG = "IssueGridViewModel";

		public BaseIssueGridViewModel (IServiceFactory factory)
		{
			Factory = factory;
		}

		public IServiceFactory Factory { get; set; }

		#endregion

		#region IsRefreshing

		/// <summary>
		/// Starts true, so the first RefreshItemsAsync subscribes to repository changes even though
		/// the setter never ran.
		/// </summary>
		bool refreshOnRepositoryChange = true;
        public bool IsCommingFromSplash { get; set; }
		public bool RefreshOnRepositoryChange
		{
			get
			{
				return refreshOnRepositoryChange;
			}
			set
			{
				if(refreshOnRepositoryChange != value)
				{
					refreshOnRepositoryChange = value;

					if (refreshOnRepositoryChange)
					{
						LinkRepositoryEvents();
					}
					else
					{
						UnLinkRepositoryEvents();
					}
				}
			}
		}

		bool isRefreshing;
		public bool IsRefreshing
		{
			get
			{
				return isRefreshing;
			}
			private set
			{
				isRefreshing = value;
			}
		}

		bool showsBackButton;
		public virtual bool ShowsBackButton 
		{
			get 
			{
				return showsBackButton;
			}
			set 
			{
				showsBackButton = value;
			}
		}

		#endregion

		#region IViewModel implementation

		Task refreshTask;
		/// <summary>
		/// Tracks whether IssueRepositoryDataChange is attached, so Link and UnLink can be called
		/// repeatedly; attaching twice would refresh twice per change.
		/// </summary>
		bool areRepositoryEventsLinked;
		protected virtual void LinkRepositoryEvents()
		{
		    if (areRepositoryEventsLinked) return;
		    Factory.Issues.OnRepositoryDataChanged += IssueRepositoryDataChange;
		    areRepositoryEventsLinked = true;
		}

		protected virtual void UnLinkRepositoryEvents()
		{
		    if (!areRepositoryEventsLinked) return;
		    Factory.Issues.OnRepositoryDataChanged -= IssueRepositoryDataChange;
		    areRepositoryEventsLinked = false;
		}

		/// <summary>
		/// Refreshes synchronously on the thread that raised the repository event, then drops the
		/// section cache so SectionKeys is rebuilt from the new list.
		/// </summary>
		protected virtual void IssueRepositoryDataChange(object sender, RepositoryChangedEventArgs e)
		{
			RefreshItems();
			sectionKeys = null;
			PropertyChange("IssueVMS");
		}

		IssueViewModel lastIssueDownloaded;
	    public IssueViewModel LastIssue { get; set; }

	    /// <summary>
	    /// Relays LastIssue changes: a new payment choice is copied into SelectedPaymentModel, a
	    /// download that ends downloaded is published through LastIssueDownloaded, and an
	    /// accessibility event re-announces SelectedPaymentModel without changing it.
	    /// </summary>
	    protected void OnLastIssuePurchaseRequested(object sender, PropertyChangedEventArgs args)
		{

			if(args.PropertyName == "SelectedPaymentModel")
			{
                SelectedPaymentModel = LastIssue.SelectedPaymentModel;
			}
			else if (args.PropertyName == "IsIssueDownloading")
			{
                if (LastIssue.IsIssueDownloaded)
                {
                    LastIssueDownloaded = LastIssue;
                }
			}
			else if (args.PropertyName == "AccessibilityModeEvent")
			{
				PropertyChange ("SelectedPaymentModel");
			}
		}

		public IssueViewModel LastIssueDownloaded
		{
			get
			{
				return lastIssueDownloaded;
			}
			private set
			{
				lastIssueDownloaded = value;
				PropertyChange("LastIssueDownloaded");
			}
		}

		public abstract void RefreshItems(int limit = -1, int offset = 0);
		/// <summary>
		/// Links repository events first if they are wanted but not attached. IsRefreshing stays
		/// true from this call until RefreshItems returns on a pool thread, and the IssueVMS
		/// notification is raised from that worker thread.
		/// </summary>
		public Task RefreshItemsAsync(int limit = -1, int offset = 0)
		{
			if (refreshOnRepositoryChange && !areRepositoryEventsLinked)
			{
				LinkRepositoryEvents();
			}

			IsRefreshing = true;

			return Task.Factory.StartNew(() => 
				{
					RefreshItems(limit, offset);
					IsRefreshing = false;

					sectionKeys = null;

					PropertyChange("IssueVMS");
				});
		}

	    public int ItemsCount
	    {
	        get { return issueVMS.Count; }
	    }

		Func<IssueViewModel,object> OrderFunc<T>()
		{
			return p => p.Issue.DatePublished;
		}

		protected List<IssueViewModel> issueVMS = new List<IssueViewModel>();

		/// <summary>
		/// Keeps items whose SearchText contains the lowercased Filter, then pages when Limit is
		/// positive. Example: Limit 10 and Offset 20 give items 21 to 30 of the filtered list,
		/// while Limit 0 returns every match. A null or empty Filter with Limit 0 returns the
		/// backing list itself.
		/// </summary>
		public virtual List<IssueViewModel> IssueVMS
		{
			get
			{
				var items = issueVMS;

				if(!string.IsNullOrEmpty(Filter))
				{
					items = items.Where(p => p.SearchText.Contains(Filter.ToLower())).ToList();
				}

				if(count > 0)
				{
					return items.Skip (Offset).Take (count).ToList ();
				}
				return items;
			}
			set
			{
				issueVMS = value;
			}
		}

		List<string> sectionKeys;
		public virtual List<string> SectionKeys
		{
			get
			{
				var S = Factory.Strings;
				// Built once and cached; RefreshItemsAsync and IssueRepositoryDataChange reset it
				// to null.
				if(sectionKeys == null)
				{
					switch(GroupBy)
					{
						case GridViewGroupingType.Publication:
							// One key per publication id, named by its first issue's TitleName;
							// Distinct merges publications that share a title name.
							sectionKeys = IssueVMS.GroupBy(p => p.Issue.PublicationId.ToString()).Select(p => p.First().TitleName).Distinct().ToList();
							break;
						case GridViewGroupingType.DownloadStatus:
							// At most two keys, the localized downloaded and not-downloaded
							// labels, in the order they are first met.
							sectionKeys = IssueVMS.GroupBy(p => p.IsDownloaded.ToString()).Select(p => (p.First().IsDownloaded ? S.DOWNLOAD : S.NOT_DOWNLOADED)).Distinct().ToList();
							break;
						case GridViewGroupingType.Year:
							// Year strings in the order each year first appears, so a newest-first
							// list gives descending years.
							var query = IssueVMS.GroupBy(p => p.Issue.DatePublished.Year.ToString()).Select(p => p.Key);
							sectionKeys = query.ToList();
							break;
                        case GridViewGroupingType.ByThree:
                            List<string> keys = new List<string>();
                            for (int i = 0; i < 50; i++)
                            {
                                keys.Add(i.ToString());
                            }
                            sectionKeys = keys;
                            break;
						default:
							// A single empty key, so NumberOfSections is 1.
							sectionKeys = new List<string> {String.Empty};
							break;
					}
				}
				return sectionKeys;
			}
		}

		public virtual int NumberOfSections
		{
			get
			{
				return SectionKeys.Count;
			}
		}

		public List<IssueViewModel> SelectedVMS { get { return selectedVMS; } }
		/// <summary>
		/// Maps a section index back to items by testing each item against SectionKeys[section]; an
		/// index outside SectionKeys throws. Example: with Year grouping and keys "2021" and
		/// "2020", section 1 returns the 2020 issues. Groupings with no case here, ByThree among
		/// them, return the whole IssueVMS.
		/// </summary>
		public virtual List<IssueViewModel> ItemsForSectionIndex(int section)
		{
			var key = SectionKeys[section];

			var s = Factory.Strings;

			switch(GroupBy)
			{
				case GridViewGroupingType.Publication:
				return IssueVMS.Where(p => p.TitleName == key).ToList();

				case GridViewGroupingType.DownloadStatus:
				// Only the S.DOWNLOAD label selects downloaded items; any other key selects items
				// not downloaded.
				var val = (key == s.DOWNLOAD ? true : false);
				return IssueVMS.Where(p => p.IsDownloaded == val).ToList();

				case GridViewGroupingType.Year:
				return IssueVMS.Where(p => p.Issue.DatePublished.Year.ToString() == key).ToList();

				default:
				return IssueVMS;
			}
		}

		public List<IssueViewModel> this [int section]
		{
			get 
			{
				return ItemsForSectionIndex(section);
			}
		}

		#endregion

		public ItemPaymentViewModel SelectedPaymentModel
		{
			get
			{
				return selectedPaymentModel;
			}
			set
			{	
				if(selectedPaymentModel != value)
				{
					selectedPaymentModel = value;
					PropertyChange("SelectedPaymentModel");
				}
			}
		}
		protected ItemPaymentViewModel selectedPaymentModel;

		IssueViewModel tappedItem;
		protected List<IssueViewModel> selectedVMS = new List<IssueViewModel>();

		public IssueViewModel TappedItem
		{
			get
			{
				return tappedItem;
			}
			set
			{
				// In editing mode each tap toggles the item in selectedVMS and its IsSelected
				// flag. A null value is stored but raises nothing.
				tappedItem = value;
				if (tappedItem != null)
				{
					if (EditingEnabled && IsEditing)
					{
						if (selectedVMS.Contains(tappedItem))
						{
							selectedVMS.Remove(tappedItem);
							tappedItem.IsSelected = false;
						}
						else
						{
							tappedItem.IsSelected = true;
							selectedVMS.Add(tappedItem);
						}
						PropertyChange("SelectedVMS");
					}
					PropertyChange("TappedItem");
				}
			}
		}

		string filter;

		/// <summary>
		/// A null Filter means filtering is off. Enabling keeps any existing text or sets an empty
		/// string, which IssueVMS treats as no filter.
		/// </summary>
		public bool FilterEnabled
		{
			get
			{
				return Filter != null;
			}
			set
			{
				if(value == false)
				{
					Filter = null;
				}
				else
				{
					if(Filter == null)
					{
						Filter = string.Empty;
					}
				}
			}
		}

		public string Filter
		{
			get
			{
				return filter;
			}
			set
			{
				if(filter != value)
				{
					filter = value;

					PropertyChange("Filter");
				}
			}
		}

		GridViewGroupingType groupBy;

		public GridViewGroupingType GroupBy
		{
			get
			{
				return groupBy;
			}
			set
			{
				// Raises no notification and leaves cached SectionKeys in place until the next
				// refresh clears them.
				groupBy = value;
			}
		}

		string sortBy;

		public string SortBy
		{
			get
			{
				return sortBy;
			}
			set
			{
				if(sortBy != value)
				{
					sortBy = value;

					PropertyChange("SortBy");
				}
			}
		}

		public int Offset { get; set; }

		int count;
		public int Limit
		{
			get
			{
				return count;
			}
			set
			{
				count = value;
			}
		}

		public bool DisplaysLastIssue { get; set; }
		public bool LastIssueHasExpandedView { get; set; }

		bool editingEnabled;
		public bool EditingEnabled
		{
			get
			{
				return editingEnabled;
			}
			set
			{
				if(editingEnabled != value)
				{
					editingEnabled = value;

					PropertyChange("EditingEnabled");
				}
			}
		}
		bool isEditing;
		public bool IsEditing
		{
			get
			{
				return isEditing;
			}
			set
			{
				if(isEditing != value)
				{
					// Selection is cleared on every mode change. IsSelectable is set only on the
					// items IssueVMS currently returns, so Filter and Limit decide which items are
					// updated.
					selectedVMS.Clear();
					isEditing = value;
					IssueVMS.ForEach(p => p.IsSelectable = isEditing);
					PropertyChange("IsEditing");
				}
			}
		}

		IssueGridViewStyle style;
		public IssueGridViewStyle Style
		{
			get
			{
				if(style == null)
				{
					style = IssueGridViewStyle.Default;
				}
				return style;
			}
			set
			{
				if(value != style)
				{
					style = value;
					PropertyChange("Style");
				}
			}
		}
		#region INotifyPropertyChanged implementation

		protected void PropertyChange(string propertyName)
		{
			if(PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region IMessageScreenViewModel implementation

		protected ScreenMessage noItemsMessage;
		public virtual ScreenMessage MessageNoItems
		{
			get
			{
				var S = Factory.Strings;
				// Built lazily with one generic line at Normal size; subclasses edit the returned
				// instance, as the bookmarks grid does.
				if(noItemsMessage == null)
				{
					var sizes = NoteParagraphFontSize.Normal;
					noItemsMessage = new ScreenMessage();

					noItemsMessage.SetMessages (new [] {
						S.NO_ITEMS_TO_DISPLAY_GENERIC
					});
					noItemsMessage.SetFontSize (new [] {
						sizes
					});
				}
				return noItemsMessage;
			}
			set
			{
				noItemsMessage = value;
			}
		}

		protected ScreenMessage deleteConfirmationTitle;
		public virtual ScreenMessage MessageDeleteConfirmationTitle
		{
			get
			{
				var S = Factory.Strings;
				if(deleteConfirmationTitle == null)
				{
					var sizes = NoteParagraphFontSize.Normal;
					var m = new ScreenMessage();

					m.SetMessages (new []
						{
							S.DELETE_GENERIC_CONFIRMATION_TITLE
						}
					);
					m.SetFontSize (new [] {
						sizes
					});
					deleteConfirmationTitle = m;
				}
				return deleteConfirmationTitle;
			}
			set
			{
				deleteConfirmationTitle = value;
			}
		}
		protected ScreenMessage deleteConfirmationFooter;
		public virtual ScreenMessage MessageDeleteConfirmationFooter
		{
			get
			{
				var S = Factory.Strings;
				if(deleteConfirmationFooter == null)
				{
					var sizes = NoteParagraphFontSize.Normal;
					var m = new ScreenMessage();

					m.SetMessages (new []
						{
							S.DELETE_GENERIC_CONFIRMATION_FOOTER
						}
					);
					m.SetFontSize (new [] {
						sizes
					});
					deleteConfirmationFooter = m;
				}
				return deleteConfirmationFooter;
			}
			set
			{
				deleteConfirmationFooter = value;
			}
		}

		string editMenuTitleText;

		public virtual string EditMenuTitleText
		{
			get
			{
				if(editMenuTitleText == null)
				{
					editMenuTitleText = string.Empty;
				}
				return editMenuTitleText;
			}
			set
			{
				editMenuTitleText = value;
			}
		}

		public virtual void DeleteSelected(){}

		/// <summary>
		/// Detaches the repository handler, so repository changes no longer refresh this view model
		/// or keep it referenced.
		/// </summary>
		public void Dispose()
		{
			UnLinkRepositoryEvents();
		}

		#endregion
}
}
