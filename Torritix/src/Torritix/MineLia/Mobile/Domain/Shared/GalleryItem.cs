/*
 * Gallery annotation whose Images list is decoded from Data on first read and then cached.
 */
using System.Collections.Generic;

namespace Torritix.MineLia.Mobile.Domain.Shared
{
    public class GalleryItem : ArticleItem
    {
        private List<GalleryItemImage> imagesCache;

        public GalleryItem()
        {
        }

        /// <summary>
        /// Copies only Data from the source item; Id, page, geometry and tags keep their defaults.
        /// </summary>
        public GalleryItem(ArticleItem i)
        {
            this.Data = i.Data;
        }

        public List<GalleryItemImage> Images
        {
            get
            {
                return imagesCache ?? (imagesCache = this.ExtractData<List<GalleryItemImage>>());
            }
        }
    }
}
