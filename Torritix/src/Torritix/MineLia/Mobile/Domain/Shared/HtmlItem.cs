/*
 * Annotation holding HTML text in Data, read once as a string and cached.
 */
namespace Torritix.MineLia.Mobile.Domain.Shared
{
    public class HtmlItem : ArticleItem
    {
        public HtmlItem()
        {
        }

        /// <summary>
        /// Copies Data only; other source fields stay default.
        /// </summary>
        public HtmlItem(ArticleItem i)
        {
            this.Data = i.Data;
        }

        private string content;

        public string Content
        {
            get
            {
                return content ?? (content = this.ExtractData<string>());
            }
        }
    }
}
