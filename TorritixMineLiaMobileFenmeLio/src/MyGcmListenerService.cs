/*
 * Receives push messages and reads three custom keys: type, value and text. When the top task
 * belongs to another package, it posts a system notification whose intent launches SplashScreen
 * with a message type and content. SplashScreen later copies those into shared preferences.
 * Otherwise the three keys are rebroadcast locally to the running app. The service can run without
 * the splash screen having started, so the static factory is created on demand before
 * configuration is read.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Gms.Gcm;
using Android.OS;
using Android.Util;
using Android.Widget;
using Torritix.MineLia.Mobile.FenmeLio.Activities;
using Android.Support.V4.Content;
using Torritix.MineLia.Mobile.Services.Utils;
using Torritix.MineLia.Mobile.Services;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    [Service(Exported = false), IntentFilter(new[] { "com.google.android.c2dm.intent.RECEIVE" })]
    public class MyGcmListenerService : GcmListenerService
    {
        // Raw icon resource id passed to every Notification built here.
        const int NotificationIconId = 17301647;

        // Id for new-issue notifications. It increases after each one so they stack instead of
        // replacing each other. It restarts at 100 with each new service instance.
        int id = 100;

        public override void OnMessageReceived(string from, Bundle data)
        {
            Log.Info("Gmc client", "GCM Message Received!");
            var customMessageType = data.GetString(ConstKeys.MESSAGE_TYPE_KEY);
            var customMessageValue = data.GetString(ConstKeys.MESSAGE_VALUE_KEY);
            var customMessageText = data.GetString(ConstKeys.MESSAGE_TEXT_KEY);


            EnsureFactoryStart();
            string appName = FactoryFacade.Factory.Configuration.GetConfig().ApplicationTitle;
            // The background check decides between posting a notification and forwarding to the
            // running app.
            if (IsApplicationSentToBackground(this))
            {
                // create notification
                
                if (!string.IsNullOrEmpty(customMessageValue))
                {
                    // New issue notification
                    CreateNotificationAction(customMessageText, appName, customMessageValue);
                }
                else if (customMessageType == PushNotificationMessageType.PublisherMessage)
                {
                    // The message text becomes the title, with an empty description.
                    CreateNotification(customMessageText, "");
                }

            }
            else
            {
                // forward to activity
                ForwardMessageToActivity(data);
            }

           
        }

        private void EnsureFactoryStart()
        {
            // Runs only when SplashScreen has not yet set the facade in this process. It sets the
            // factories and files directory, but does not initialise the logger or the database.
            if (FactoryFacade.Factory == null)
            {
                FactoryFacade.Factory = ServiceFactory.Instance;
                FactoryFacade.LogerFactory = LogerFactory.Instance;

                ContextWrapper cw = new ContextWrapper(Android.App.Application.Context);
                FactoryFacade.Factory.FilesDir = cw.FilesDir.AbsolutePath;

            }
        }

        private void ForwardMessageToActivity(Bundle data)
        {
            // A null or empty bundle sends nothing.
            if (data != null && data.KeySet().Count > 0)
            {
                Intent intent = new Intent(ConstKeys.GCM_ACTIVITY_MESSAGE_FILTER);
                foreach (var key in data.KeySet())
                {
                    // Only the three known keys are copied, each converted with ToString.
                    if (key == ConstKeys.MESSAGE_TEXT_KEY ||
                        key == ConstKeys.MESSAGE_TYPE_KEY ||
                        key == ConstKeys.MESSAGE_VALUE_KEY)
                    {
                        intent.PutExtra(key, data.Get(key).ToString());
                    }
                }
                // The local broadcast reaches only receivers in this app registered for
                // GCM_ACTIVITY_MESSAGE_FILTER.
                LocalBroadcastManager.GetInstance(this).SendBroadcast(intent);
            }
        }

        private void CreateNotificationAction(string title, string desc, string value)
        {
            NotificationManager notificationManager = this.GetSystemService("notification") as NotificationManager;
            Intent intent = new Intent(this, typeof(SplashScreen));
            // The value is passed as the message content under the IssuePublished type.
            intent.PutExtra(ConstKeys.GCM_MESSAGE_TYPE, PushNotificationMessageType.IssuePublished);
            intent.PutExtra(ConstKeys.GCM_MESSAGE_CONTENT, value);

            // The ticker uses the title as received. The "New Issue" default below only affects
            // the content title.
            Notification notification = new Notification(NotificationIconId, title);
            notification.Flags = NotificationFlags.AutoCancel;

            if (string.IsNullOrEmpty(title))
            {
                title = "New Issue";
            }

            // The description becomes Desc1, a newline, Desc2, the app title, then Desc3, joined
            // with spaces around the title.
            desc = Resources.GetString(Resource.String.IssueAvailableDesc1) + "\n" +
                                   Resources.GetString(Resource.String.IssueAvailableDesc2) + " " +
                                   desc + " " + Resources.GetString(Resource.String.IssueAvailableDesc3);


            // With request code 0 and UpdateCurrent, a newer notification updates the pending
            // intent of older ones, so earlier notifications open with the latest extras.
            notification.SetLatestEventInfo(this, title, desc, PendingIntent.GetActivity(this, 0, intent,
                                                                                         PendingIntentFlags.UpdateCurrent));
            notificationManager.Notify(id, notification);
            id++;
        }

        private void CreateNotification(string title, string desc)
        {
            Intent intent = new Intent(this, typeof(SplashScreen));
            intent.PutExtra(ConstKeys.GCM_MESSAGE_TYPE, PushNotificationMessageType.PublisherMessage);
            intent.PutExtra(ConstKeys.GCM_MESSAGE_CONTENT, title);
            
            NotificationManager notificationManager = this.GetSystemService("notification") as NotificationManager;

            Log.Verbose("CUSTOM MESSAGE", desc);
            Log.Info("CUSTOM MESSAGE", desc);
            Notification notification = new Notification(NotificationIconId, title);
            notification.Flags = NotificationFlags.AutoCancel;
            // CancelCurrent replaces any earlier pending intent for this request code with this
            // message's extras.
            notification.SetLatestEventInfo(this, title, desc, PendingIntent.GetActivity(this, 0, intent,
                                                                                         PendingIntentFlags.CancelCurrent));
            // The fixed id 1 makes each publisher message replace the previous one.
            notificationManager.Notify(1, notification);
        }



        public bool IsApplicationSentToBackground(Context context)
        {
            // Asks for the single top task. The app counts as backgrounded only when that task's
            // top activity is from another package. An empty list gives false, so the message is
            // forwarded.
            IList<ActivityManager.RunningTaskInfo> tasksInfo = ((ActivityManager)context.GetSystemService("activity")).GetRunningTasks(1);
            if (tasksInfo.Count > 0)
            {
                if (!tasksInfo[0].TopActivity.PackageName.Equals(context.PackageName))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
