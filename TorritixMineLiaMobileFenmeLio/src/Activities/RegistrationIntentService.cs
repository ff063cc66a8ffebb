/*
 * Obtains a messaging registration token from Google Play services on the IntentService worker
 * thread and reports it to the app's notification service. OnHandleIntent reads the tokenRefresh
 * flag, fetches a token for the configured sender ID and hands it to SendRegistrationToAppServer.
 * That method stores the token in a private preferences file, unregisters the previous token on a
 * refresh, then registers the new one. Failures from the notification service are logged with the
 * client version instead of being rethrown.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Gms.Gcm;
using Android.Gms.Iid;
using Android.Util;
using Torritix.MineLia.Mobile.Services.Utils;

namespace Torritix.MineLia.Mobile.FenmeLio.Activities
{
    [Service(Exported = false)]
    internal class RegistrationIntentService : IntentService
    {
        private const string PREFERENCES = "com.google.android.gcm";
        private const string PROPERTY_REG_ID = "regId";

        private static readonly string[] Topics = new string[] { "global" };

        /// <summary>
        /// Evaluated once, when the class is first used, and takes the first entry of the
        /// configured sender ID list, so that list must hold at least one value.
        /// </summary>
        public static string SENDER_ID = FactoryFacade.Factory.Configuration.GetConfig().Notifications.MCMSenderIds.GetValue(0).ToString();

        public RegistrationIntentService() : base("RegistrationIntentService")
        {
        }

        protected override void OnHandleIntent(Intent intent)
        {
            try
            {
                Log.Info("RegistrationIntentService", "Calling InstanceID.GetToken");
                lock (this)
                {
                    bool refreshToken = false;
                    if (intent.GetBooleanExtra("tokenRefresh", false))
                    {
                        refreshToken = true;
                    }

                    // GetToken blocks while it contacts Google Play services, which is acceptable
                    // because OnHandleIntent runs off the main thread; a null token skips
                    // registration entirely.
                    var token = InstanceID.GetInstance(this).GetToken(SENDER_ID, "GCM", null);
                    Log.Info("RegistrationIntentService", "GCM Registration Token received");

                    if (token != null)
                    {
                        SendRegistrationToAppServer(refreshToken, token);
                    }
                }
            }
            catch (Exception)
            {
                Log.Debug("RegistrationIntentService", "Failed to get a registration token");
            }
        }

        private void SendRegistrationToAppServer(bool refreshToken, string token)
        {
            var mode = FactoryFacade.Factory.Configuration.GetConfig().MCMMode;
            var prefs = GetGCMPreferences(this);
            // The previous token has to be read before the commit below overwrites it, because the
            // refresh branch unregisters that old value.
            var oldRegId = prefs.GetString(PROPERTY_REG_ID, "");

            var editor = prefs.Edit();
            editor.PutString(PROPERTY_REG_ID, token);
            editor.Commit();

            if (refreshToken)
            {
                try
                {
                    FactoryFacade.Factory.Notifications.Unregister(oldRegId);
                }
                catch (Exception ex)
                {
                    LogError(ex);
                }
            }

            // Registration has its own try block, so a failed unregister of the old token does not
            // stop the new token from being registered.
            try
            {
                FactoryFacade.Factory.Notifications.Register(token, mode);
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
        }

        private static ISharedPreferences GetGCMPreferences(Context context)
        {
            return context.GetSharedPreferences(PREFERENCES, FileCreationMode.Private);
        }

        private void SubscribeToTopics(string token, string[] topics)
        {
            foreach (var topic in topics)
            {
                GcmPubSub.GetInstance(this).Subscribe(token, "/topics/" + topic, null);
            }
        }

        private void LogError(Exception ex)
        {
            var data = new Dictionary<string, string>();
            data.Add("APP_VERSION", FactoryFacade.Factory.Configuration.GetConfig().ClientVersion);
            FactoryFacade.Factory.Loger.LogException("MCM_REGISTER_ERROR", ex, true, data);
        }
    }
}
