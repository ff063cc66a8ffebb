/*
 * Holds the state of one page in the text reading view: the issue, the page number, the view
 * settings and where the page content lives. PageNumber raises PropertyChanged when it changes.
 * HasNextPage and HasPreviousPage map the page number to a position in the issue's
 * TextViewIncludedPages to decide whether navigation is possible.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;

namespace Torritix.MineLia.Mobile.ViewModels
{
	public class TextViewPageModel : IViewModel, INotifyPropertyChanged
	{
		/// <summary>
		/// A public delegate field rather than an event, so any holder can assign or invoke it;
		/// FirePageChangeEvent raises it with empty args.
		/// </summary>
		public EventHandler<EventArgs> WillChangePage;
		int pageNumber;

		public event PropertyChangedEventHandler PropertyChanged;


		public void FirePageChangeEvent()
		{
			if (WillChangePage != null){ WillChangePage(this, new EventArgs()); }
		}


		public TextViewViewSettings ViewSettings {get;set;}
		public string Url {get;set;}

		public bool HasLocalFile { get; set; }

		public string LocalFileUrl { get; set; }
		public int PageNumber {
			get { return pageNumber; }
			set {
				if (pageNumber != value) {
					pageNumber = value;

					if (PropertyChanged != null) { PropertyChanged (this, new PropertyChangedEventArgs ("PageNumber")); }
				}
			}
		}


		public IServiceFactory Factory {get;set;}
		public Issue Issue {get;set;}
		public bool InDebug {get;set;}

		public bool HasNextPage { 
			get
			{
				// With 5 included pages, position 4 is the last one, so a page mapped to position
				// 4 has no next page.
				return Issue.TextViewPositionForPageNumber (PageNumber) < Issue.TextViewIncludedPages.Count - 1;
			}
		}

		public bool HasPreviousPage {
			get
			{
				return Issue.TextViewPositionForPageNumber (PageNumber) > 0;
			}
		}

		public TextViewPageModel (IServiceFactory factory)
		{
			Factory = factory;
			ViewSettings = TextViewViewSettings.Default;
		}

		public TextViewPageModel (IServiceFactory factory, Issue issue, int pageNumber = 1)
		: this (factory)
		{
			Issue = issue;
			PageNumber = pageNumber;
		}

		/// <summary>
		/// The copy does not receive PageNumber, HasLocalFile or LocalFileUrl, and it shares the
		/// same ViewSettings instance.
		/// </summary>
		public TextViewPageModel Clone()
		{
			return new TextViewPageModel (Factory) { Issue = Issue, Url = Url, ViewSettings = ViewSettings, InDebug = InDebug };
		}
	}
}
