/*
 * Models a publication's issue as stored in SQLite and exchanged as JSON, and exposes it as a
 * purchasable, rateable, syncable item. Page lists and settings are kept as JSON strings in
 * columns and parsed lazily into [Ignore] properties. Whenever settings are assigned, their
 * PageCount is set to the issue's own. DateTime.MinValue means "unset" for dates. Equality,
 * hashing and == depend on Id alone.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using SQLite;
using Torritix.MineLia.Mobile.Domain.Annotations;

namespace Torritix.MineLia.Mobile.Domain
{
	public class Issue : RemotelyHostedContentItem, IPurchasable, IRateable, ISyncableModel<int>
    {
        public Issue ()
        {
            // These lists start empty so callers can add to them without a null check.
            // PreviewPages, TextViewIncludedPages and Settings stay null until set.
            PaymentModels = new List<ItemPaymentModel>();
			this.LinkAnnotations = new List<LinkAnnotation>();
			this.VideoAnnotations = new List<VideoAnnotation>();
        }

		public static bool IsValidIssue(Issue issue)
		{
			// Valid means non-null with a positive PublicationId and Id. A default-constructed
			// issue, whose Id is 0, fails.
			if (issue != null
				&& issue.PublicationId > 0
				&& issue.Id > 0)
			{
				return true;
			}

			return false;
		}

		#region Properties

		[JsonProperty("_id")]
		[PrimaryKey]
		public int Id { get; set; }
		public int PublicationId { get; set; }
		public string PublicationTitle{ get; set; }
		[Ignore]
		public Publication Publication { get; set; }
		public string Title { get; set; }
	    public bool IsDownloaded { get; set; }
		public int Order { get; set; }

		string description;
		public string Description {
			get
			{ 
				// Returns an empty string when no description was set or null was assigned.
				if (this.description == null) {
					return string.Empty;
				}
				else 
				{
					return this.description;
				}
			}
			set
			{
				this.description = value;
			}
		}

		public bool IsConsumable { get; set; }
		public bool IsPublished { get; set; }

		bool hasTableOfContents;
		public bool HasTableOfContents 
		{ 
			get { return hasTableOfContents; } 
			set { hasTableOfContents = value; }
		}

		DateTime datePublished = DateTime.MinValue;
		public DateTime DatePublished
		{
			get 
			{ 
				// With no publish date set, reads return DateAdded.
				if (this.datePublished == DateTime.MinValue) 
				{
					return this.DateAdded;
				}
				else
				{
					return this.datePublished;
				}
			}
			set
			{ 
				this.datePublished = value;
			}
		}

		public bool IsDeleted { get; set; }
		[Ignore]
		public List<LinkAnnotation> LinkAnnotations { get; set; }
		[Ignore]
		public List<VideoAnnotation> VideoAnnotations { get; set; }
		public string ProductId { get; set; }
		public int PageCount { get; set; }
		[Ignore]
        public List<ItemPaymentModel> PaymentModels { get; set; }
		public DateTime DateAdded{ get; set; }
		public DateTime DateModified{ get; set; }

		List<int> previewPages;
		/// <summary>
		/// Column holding the JSON behind PreviewPages. Writing it directly does not clear a list
		/// that has already been parsed.
		/// </summary>
		public string previewPagesSerialized { get; set; }
		[Ignore]
		public List<int> PreviewPages
		{
			get
			{
				// Parses the column once and sorts ascending, so "[5,1,3]" reads as 1, 3, 5. The
				// parsed list is cached until the setter runs.
				if (this.previewPages == null && !string.IsNullOrWhiteSpace(this.previewPagesSerialized))
				{
					this.previewPages = JsonConvert.DeserializeObject<List<int>>(this.previewPagesSerialized);
					if (this.previewPages != null) this.previewPages.Sort();
				}
				return this.previewPages;
			}
			set 
			{
				// Serializes the new value and drops the cache, so the next read re-parses and
				// sorts it instead of returning the caller's list.
				this.previewPagesSerialized = JsonConvert.SerializeObject(value);
				this.previewPages = null;
			}
		}

		List<int> textViewIncludedPages;
		public string TextViewIncludedPagesSerialized { get; set; }
		[Ignore]
		public List<int> TextViewIncludedPages
		{
			get
			{
				// Uses the same lazy parse and ascending sort as PreviewPages, backed by
				// TextViewIncludedPagesSerialized.
				if (this.textViewIncludedPages == null && !string.IsNullOrWhiteSpace(this.TextViewIncludedPagesSerialized))
				{
					this.textViewIncludedPages = JsonConvert.DeserializeObject<List<int>>(this.TextViewIncludedPagesSerialized);
					if (this.textViewIncludedPages != null) this.textViewIncludedPages.Sort();
				}
				return this.textViewIncludedPages;
			}
			set
			{ 
				this.TextViewIncludedPagesSerialized = JsonConvert.SerializeObject(value);
				this.textViewIncludedPages = null;
			}
		}

		public long SumRatings { get; set; }
		public long CountRatings { get; set; }
		public float AverageRating { get; set; }

		IssueSettings settings;
		string settingsJsonString;

		[Ignore]
		public IssueSettings Settings
		{ 
			get { return this.settings; }
			// Requires a non-null value. PageCount is copied from the issue, so set PageCount
			// before assigning Settings.
			set { this.settings = value; this.settings.PageCount = this.PageCount; }
		}
		[JsonIgnore]
		public string SettingsJsonString
		{ 
			get 
			{ 
				// The JSON is produced on first read and cached. A later Settings assignment does
				// not refresh it; only assigning this property does.
				if (this.settingsJsonString == null)
				{
					this.settingsJsonString = JsonConvert.SerializeObject(this.Settings);
				}
				return this.settingsJsonString; 
			}
			set
			{ 
				this.settingsJsonString = value; 
				if (value != null) 
				{
					// A non-null string is parsed into new settings, while null falls back to the
					// IssueSettings.Create defaults.
					this.settings = JsonConvert.DeserializeObject<IssueSettings>(value); this.settings.PageCount = this.PageCount;
				}
				else 
				{
					this.settings = IssueSettings.Create(); this.settings.PageCount = this.PageCount;
				}
			}
		}

	    public bool IsNewest { get; set; }
		DateTime lastDateDownloaded = DateTime.MinValue;
		public DateTime LastDateDownloaded
		{
			get { return this.lastDateDownloaded; }
			set { this.lastDateDownloaded = value; }
		}

		[Ignore]
		public bool IsUpdateNeeded
		{ 
			get
			{
				// Needs Settings to be set. For example, DateOptimized 12:00 gives a cutoff of
				// 11:00, so a download at 10:30 needs an update and one at 11:30 does not. An
				// issue that was never downloaded reports false.
				if (this.LastDateDownloaded != DateTime.MinValue)
				{
					return this.Settings.DateOptimized.AddHours(-1) > this.LastDateDownloaded;
				}
				return false;
			}
		}

        [Ignore]
        public bool IsInMyLibrary
        {
			get
			{
				return this.LastDateDownloaded > DateTime.MinValue;
			}
        }
			
		#endregion

		#region IPurchasable Members

		[Ignore]
		[JsonIgnore]
		public string ItemId { get { return this.Id.ToString(); } }

		[Ignore]
		[JsonIgnore]
		public IPurchasable Parent { get { return this.Publication; } }

		[Ignore]
		[JsonIgnore]
		public ProductItemType ItemType { get { return ProductItemType.Issue; } }

		#endregion

		#region System.Object

		public override string ToString()
		{
			return string.Format(
				"[Issue: Id={0}, PublicationId={1}, Title={2}]", 
				this.Id, 
				this.PublicationId, 
				this.Title);
		}


		[Ignore]
		public int TextViewTotalPages { get { return this.TextViewIncludedPages?.Count ?? 0; } }

		public int TextViewPositionForPageNumber(int pageNumber)
		{
			// Returns the index in the sorted included list, or -1 when the page is absent. For
			// pages 2, 5, 9, page 9 gives 2. TextViewIncludedPages must not be null here.
			return this.TextViewIncludedPages.IndexOf(pageNumber);
		}

		public override bool Equals(object obj)
		{
			// Issues with the same Id are equal, whatever their other fields hold.
			return (obj is Issue) && this.Id == (obj as Issue).Id;
		}

		public override int GetHashCode()
		{
			return this.Id.GetHashCode();
		}

		public static bool operator ==(Issue a, Issue b)
		{
			// ReferenceEquals(a, b) will bypass the == override
			if (ReferenceEquals(a, b))
			{
				return true;
			}

			// Otherwise return false
			if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
			{
				return false;
			}

			// Compare using Equals
			return a.Equals(b);
		}

		public static bool operator !=(Issue a, Issue b)
		{
			return !(a == b);
		}

		#endregion
    }
}
