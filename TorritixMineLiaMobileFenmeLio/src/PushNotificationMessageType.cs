/*
 * String constants for the push message types that HandlePushMessage tells apart.
 */
namespace Torritix.MineLia.Mobile.FenmeLio
{
    public static class PushNotificationMessageType
    {
        public static string PublisherMessage = "PublisherMessage";
        public static string IssuePublished = "IssuePublished";
    }
}
