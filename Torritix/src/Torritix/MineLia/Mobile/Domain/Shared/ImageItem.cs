/*
 * Annotation whose Data holds an image URL, extracted as a string and cached.
 */
namespace Torritix.MineLia.Mobile.Domain.Shared
{
    public class ImageItem : ArticleItem
    {
        private string content;

        public ImageItem()
        {
        }
        public ImageItem(ArticleItem i)
        {
            this.Data = i.Data;
        }

        public string ImageUrl
        {
            get
            {
                // A null Data gives null here, so extraction repeats on each read.
                return content ?? (content = this.ExtractData<string>());
            }
        }
    }
}
