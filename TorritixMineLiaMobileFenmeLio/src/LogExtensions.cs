using Torritix.MineLia.Mobile.Services;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    /// <summary>
    /// Short logging calls on a tag string.
    /// </summary>
    public static class LogExtensions
    {
        /// <summary>
        /// Writes message to the app's logger under the tag this is called on.
        /// </summary>
        public static void Info(this string tag, string message)
        {
            ServiceFactory.Instance.Loger.LogMessage(tag, message);
        }
    }
}
