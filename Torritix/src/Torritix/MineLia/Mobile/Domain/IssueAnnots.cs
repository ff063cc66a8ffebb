/*
 * A reduced issue record with annotation lists, stored in SQLite under Id and read from JSON
 * "_id". Unlike Issue, it has a nullable IsPurchased, a single ItemPaymentModel under
 * PaymentModels and a plain Settings property. Its lists are not initialized, so they stay null
 * until assigned.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using SQLite;
using Torritix.MineLia.Mobile.Domain.Annotations;

namespace Torritix.MineLia.Mobile.Domain
{
	public class IssueAnnots : RemotelyHostedContentItem
    {
		/// <summary>
		/// Takes an Issue, not an IssueAnnots, and applies the same check: non-null with a positive
		/// PublicationId and Id.
		/// </summary>
		public static bool IsValidIssue(Issue issue)
		{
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
		[Ignore]
		public Publication Publication { get; set; }
		public string Title { get; set; }
	    public bool IsDownloaded { get; set; }
		public bool? IsPurchased { get; set; }
		public bool IsPublished { get; set; }
		[Ignore]
		public List<LinkAnnotation> LinkAnnotations { get; set; }
		[Ignore]
		public List<VideoAnnotation> VideoAnnotations { get; set; }
		public string ProductId { get; set; }
		public int PageCount { get; set; }
		[Ignore]
        public ItemPaymentModel PaymentModels { get; set; }
		public DateTime DateAdded{ get; set; }
		public DateTime DateModified{ get; set; }

		[Ignore]
		public IssueSettings Settings { get; set; }

		#endregion
    }
}
