/*
 * Holds details of a video and decides when two instances count as the same video. Equality uses
 * only FileName and SourceUrl, and GetHashCode is built from those same two fields, so equal
 * instances always hash alike.
 */
namespace Torritix.MineLia.Mobile.Domain.Annotations
{
	public class VideoAnnotation
	{
		public string FileName { get; set; }
		public string SourceUrl { get; set; }
		public string Title { get; set; }
		public string Format { get; set; }

		public override bool Equals(object obj)
		{
			// The exact type check means an instance of a subclass is never equal to a
			// VideoAnnotation. Title and Format are ignored.
			if (obj != null && obj.GetType().Equals(typeof(VideoAnnotation)))
			{
				VideoAnnotation objVideoAnnotation = (VideoAnnotation)obj;
				return objVideoAnnotation.FileName == this.FileName && objVideoAnnotation.SourceUrl == this.SourceUrl;
			}
			else
				return false;
		}

		public override int GetHashCode()
		{
			// A null field still adds a fixed part to the hash. The sum wraps silently in the
			// default unchecked context.
			int hash1 = (FileName != null) ? FileName.GetHashCode() : 0;
            int hash2 = (SourceUrl != null) ? SourceUrl.GetHashCode() : 1000;
			return hash1 + hash2;
		}
	}
}
