/*
 * Per-issue settings read from JSON and stored in SQLite: file name formats, CDN URLs, the
 * optimizer version and date, and size figures. DocumentSize, ThumbnailsSize and AnnotationsSize
 * sum into CumulativeSize. ThumbnailsSize is estimated from PageCount when no positive size is
 * set, and PageCount is assigned by Issue.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using SQLite;

namespace Torritix.MineLia.Mobile.Domain
{
    [Serializable]
    public class IssueSettings
    {
        public IssueSettings()
        {
        }

        [PrimaryKey]
        public int Id { get; set; }
		public bool IsOptimized { get; set; }
		public string ThumbsFormat { get; set; }
		public string PDFDocFormat { get; set; }

        [Ignore]
        public string PreviewImageFormat
        {
            get
            {
                int num;
                // The v2 format applies only when OptimizerVersion is present, converts through
                // TryToVersionNumber, and gives a number above 10400. Otherwise, including when
                // the conversion fails, the older format is used. Both strings have a {0} slot for
                // string.Format.
                if(this.OptimizerVersion != null && this.OptimizerVersion.TryToVersionNumber(out num) && num > 10400)
                {
                    return "-imagev2-{0}.jpg";
                }
                return "-image-{0}.jpg";
            }
        }

        public string CdnUrl { get; set; }
        public string TextViewCdnUrl { get; set; }
        public string OptimizerVersion { get; set; }

        [JsonConverter(typeof(IsoDateTimeConverter))]
        public DateTime DateOptimized { get; set; }

        public long DocumentSize { get; set; }

        long thumbnailsSize = -1;
        public long ThumbnailsSize
        {
            get
            {
                if (this.thumbnailsSize <= 0)
                {
                    // For example, 20 pages with no stored size give 20 * 10 * 1024 = 204800,
                    // which is then kept. With PageCount 0 the estimate is 0, so it is recomputed
                    // on the next read.
                    this.thumbnailsSize = this.PageCount * 10 * 1024;
                }
                return this.thumbnailsSize;
            }
            set
            {
                this.thumbnailsSize = value;
            }
        }

		long annotationsSize = 0;
		public long AnnotationsSize
		{
			get
			{
				return this.annotationsSize;
			}
			set
			{
				this.annotationsSize = value;
			}
		}

        public long CumulativeSize
        {
            get
            {
                return this.DocumentSize + this.ThumbnailsSize + this.AnnotationsSize;
            }
        }

        public int PageCount { get; set; }

		public static IssueSettings Create()
		{
			// Issue uses these defaults when no settings JSON exists. DateOptimized stays at
			// default(DateTime) and PageCount at 0 until Issue sets it.
			return new IssueSettings
			{
				IsOptimized = false,
				PDFDocFormat = "-pub.pdf",
				ThumbsFormat = "-thumbnail-image-{0}.jpg",
				OptimizerVersion = "1.0.0",
				CdnUrl = "http://cdn.example",
			};
		}
    }
}
