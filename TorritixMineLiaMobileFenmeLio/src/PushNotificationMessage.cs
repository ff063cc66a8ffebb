using System;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class PushNotificationMessage
    {
        #region Properties
        public string MessageType { get; set; }
        public string MessageContent { get; set; }
        public DateTime ReceiveTime { get; set; }
        #endregion

        #region Operator
        /// <summary>
        /// Both sides must be non-null, with the same type and content. The absolute difference
        /// in ReceiveTime must be under one second. Example: the same message at 10.0 s and
        /// 10.4 s compares equal. A null on either side, even on both sides, compares not equal.
        /// </summary>
        public static bool operator ==(PushNotificationMessage first, PushNotificationMessage second)
        {
            if (!ReferenceEquals(second, null) && !ReferenceEquals(first, null) && first.MessageType == second.MessageType && first.MessageContent == second.MessageContent)
            {
                return Math.Abs((first.ReceiveTime - second.ReceiveTime).TotalSeconds) < 1;
            }


            return false;

        }
        public static bool operator !=(PushNotificationMessage first, PushNotificationMessage second)
        {
            return !(first == second);
        }
        #endregion
    }
    /// <summary>
    /// Keys for push messages saved in shared preferences and for the local broadcast action.
    /// </summary>
    public static class ConstKeys
    {
        public static string GCM_MESSAGE_TYPE = "GCM_MESSAGE_TYPE";
        public static string GCM_MESSAGE_CONTENT = "GCM_MESSAGE_CONTENT";
        public static string GCM_BRODCAST_FILTER = "Notification";
        public static string GCM_BRODCAST_CONTENT = "ShowDialog";
        public static string MESSAGE_TYPE_KEY = "MessageType";
        public static string MESSAGE_TEXT_KEY = "MessageText";
        public static string MESSAGE_VALUE_KEY = "Value";
        public static string GCM_ACTIVITY_MESSAGE_FILTER = "GCM_ACTIVITY_MESSAGE_FILTER";
    }
}
