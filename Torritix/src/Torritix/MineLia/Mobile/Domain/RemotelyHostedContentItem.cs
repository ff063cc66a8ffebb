/*
 * Abstract base that gives its subclasses a ContentFolderName property.
 */
namespace Torritix.MineLia.Mobile.Domain
{
    public abstract class RemotelyHostedContentItem
    {
        public string ContentFolderName { get; set; }
    }
}
