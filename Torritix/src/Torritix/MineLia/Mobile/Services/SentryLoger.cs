/*
 * Sends exceptions and messages from the app to the Sentry service through the static SharpRaven
 * client, which the constructor initialises. Every report is enriched with the client version, the
 * application id, the locale and the current user's details. Most calls run on a background task
 * and return at once. If sending fails, the failure is written to a local JSON file logger under a
 * fixed tag, so logging errors are never thrown to the caller.
 */
using Torritix.MineLia.Mobile.Domain;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using ValvoLin.Utilities.Logers;
using ValvoLin.Utilities.Configuration;
using SharpRaven.Data;

namespace Torritix.MineLia.Mobile.Services
{
    public class SentryLoger : LogerAsyncBase
    {
        private IServiceFactory factory;
        public SentryLoger(IServiceFactory factory, Context context, string url)
        {
            this.factory = factory;
            SharpRaven.RavenClient.Init(url);
           
        }

        /// <summary>
        /// Settings for the fallback JSON file logger, which is used only when sending to Sentry
        /// fails.
        /// </summary>
        MethodParameterSetting logFileName = new MethodParameterSetting() { DefaultValue = "torritix.log", Name = "fileName", Type = typeof(string).ToString(), Value = "torritix.log" };
        private const string TAG_LOGER_EXCEPTION = "LOGER_EXCEPTION";

        /// <summary>
        /// Writes into the caller's dictionary when one is given, so existing keys with these names
        /// are overwritten. A null argument gets a new dictionary. "Authenticated" starts as "True"
        /// and becomes "False" only when there is no current user. The email is left out for
        /// autologin users.
        /// </summary>
        private Dictionary<string, string> CreateInfoDict(Dictionary<string, string> extraInfo)
        {
            
            var config = factory.Configuration.GetConfig();

            if (extraInfo == null) { extraInfo = new Dictionary<string, string>(); }

            extraInfo["ClientVersion"] = config.ClientVersion;
            extraInfo["ApplicationId"] = config.ApplicationIdentifier;
            extraInfo["Language"] = ServiceFactory.Instance.ApplicationLocale.CurrentLocale;

            extraInfo["Authenticated"] = true.ToString();
            var user = ServiceFactory.Instance.Users.GetUser();
            if (user != null)
            {
                extraInfo["AuthenticationType"] = user.Provider;
                if (user.Provider != AuthProviders.autologin.ToString())
                {
                    extraInfo["UserEmail"] = user.Email;
                }
                extraInfo["DeviceId"] = user.Id;
            }
            else
            {
                extraInfo["Authenticated"] = false.ToString();
            }

            return extraInfo;
        }

        /// <summary>
        /// Sends on the calling thread. Any failure while building the data or capturing is caught
        /// and sent to the JSON file logger instead.
        /// </summary>
        public override void LogExceptionSync(string tag, Exception ex, bool sendNow = true, Dictionary<string, string> extraInfo = null)
        {
            
            try
            {
                var extraInfoDict = CreateInfoDict(extraInfo);
                var config = factory.Configuration.GetConfig();
                SharpRaven.RavenClient.Instance.CaptureException(ex, tag, ErrorLevel.Fatal, extraInfoDict, null, sendNow);

            }
            catch (Exception e)
            {
                var loger = LogerFactory.Instance.CreateLoger("jsonfile", logFileName);
                loger.LogException(TAG_LOGER_EXCEPTION, e, sendNow: true);

            }
        }
        /// <summary>
        /// Returns before the report is sent. The continuation checks the task's fault state and
        /// passes its AggregateException to the file logger.
        /// </summary>
        public override void LogException(string tag, Exception ex, bool sendNow = true, Dictionary<string, string> extraInfo = null)
        {

            Task.Factory.StartNew(() =>
            {
            var extraInfoDict = CreateInfoDict(extraInfo);
            var config = factory.Configuration.GetConfig();
            SharpRaven.RavenClient.Instance.CaptureException(ex, tag, ErrorLevel.Fatal, extraInfoDict, null, sendNow);
            }).ContinueWith((r) =>
            {
                if (r.IsFaulted)
                {
                    var loger = LogerFactory.Instance.CreateLoger("jsonfile", logFileName);
                    loger.LogException(TAG_LOGER_EXCEPTION, r.Exception, sendNow: true);

                }
            });
        }

        /// <summary>
        /// Messages are sent at Info level, while exceptions are sent at Fatal level.
        /// </summary>
        public override void LogMessage(string tag, string message, Dictionary<string, string> extraInfo = null)
        {
            Task.Factory.StartNew(() =>
            {
                var extraInfoDict = CreateInfoDict(extraInfo);
                SharpRaven.RavenClient.Instance.CaptureMessage(message, ErrorLevel.Info, extraInfo: extraInfoDict);
            }).ContinueWith((r) =>
            {
                if (r.IsFaulted)
                {
                    var loger = LogerFactory.Instance.CreateLoger("jsonfile", logFileName);
                    loger.LogException(TAG_LOGER_EXCEPTION, r.Exception, sendNow: true);

                }
            });
        }

        /// <summary>
        /// Sends queued packets on a background task, so pending reports may not have gone out when
        /// this method returns.
        /// </summary>
        public override void Flush()
        {
            Task.Factory.StartNew(() => {
                SharpRaven.RavenClient.Instance.SendQueuedPackets();
            }).ContinueWith((r) =>
            {
                if (r.IsFaulted)
                {
                    var loger = LogerFactory.Instance.CreateLoger("jsonfile", logFileName);
                    loger.LogException(TAG_LOGER_EXCEPTION, r.Exception, sendNow: true);

                }
            });
        }
    }
}
