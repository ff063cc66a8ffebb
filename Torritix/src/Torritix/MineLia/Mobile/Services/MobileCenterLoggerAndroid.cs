/*
 * Sends exceptions and messages to Mobile Center Analytics as custom events, after Init starts the
 * SDK with the configured token. Every event carries context from CreateInfoDict: client version,
 * application id, locale and user details. An exception is flattened into a "Stack" string plus a
 * "frames" list of its inner exceptions. Any failure while logging is caught and printed to the
 * console rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Azure.Mobile;
using Microsoft.Azure.Mobile.Analytics;
using Microsoft.Azure.Mobile.Crashes;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services.Utils;
using ValvoLin.Utilities.Logers;

namespace Torritix.MineLia.Mobile.Services
{
    public class MobileCenterLoggerAndroid : LogerAsyncBase
    {
        IServiceFactory factory;
        public MobileCenterLoggerAndroid(IServiceFactory factory)
        {
            this.factory = factory;
        }

        public override void Init()
        {
            MobileCenter.Start(factory.Configuration.GetConfig().MobileCenterToken, typeof(Analytics), typeof(Crashes));
        }

        public override void LogException(string tag, Exception ex, bool sendNow = true, Dictionary<string, string> extraInfo = null)
        {
            try
            {
                // An extraInfo entry keyed "Message" makes Add throw ArgumentException; the outer
                // catch then prints it to the console and no event is sent.
                Dictionary<string, string> info = new Dictionary<string, string>()
                {
                    { "Message", ex.Message }
                };
                if (extraInfo != null)
                {
                    foreach (var item in extraInfo)
                    {
                        info.Add(item.Key, item.Value);
                    }
                }
                // CreateInfoDict overwrites the context keys, so caller values under those names
                // are replaced.
                info = CreateInfoDict(info);
                Dictionary<string, string> parameters = new Dictionary<string, string>()
                {
                    { "Stack", ex.StackTrace != null ? ex.StackTrace : "No Stacktrace available" },
                };

                // The inner-exception chain and "Stack" are taken from the original exception
                // before any unwrapping, so replacing ex below only changes what the outer catch
                // prints.
                var current = ex.InnerException;
                List<string> frames = new List<string>();
                int lvl = 0;
                try
                {
                    // Follows the first inner exception at each level down to a non-aggregate
                    // exception. An aggregate with no inner exceptions throws here, which the
                    // inner catch reports as LOGGER_EXCEPTION.
                    if (ex is System.AggregateException)
                    {
                        var curr = ex;
                        var a = curr as System.AggregateException;
                        while (a != null)
                        {
                            curr = a.InnerExceptions[0];
                            a = curr as System.AggregateException;
                        }
                        ex = curr;
                    } 
                        while (current != null)
                    {

                        // Example: an inner IOException with no further inner exception produces
                        // the single frame "0.IOException:" followed by its stack trace.
                        frames.Add(lvl + "." + current.GetType().Name + ":" + (current.StackTrace != null ? current.StackTrace : "No Stacktrace"));
                        current = current.InnerException;
                        lvl++;
                    }
                }
                catch (System.Exception exx)
                {
                    LogException("LOGGER_EXCEPTION", exx, sendNow, null);
                }
                parameters.Add("frames", string.Join("\n", frames));
                foreach (var item in info)
                {
                    // "Stack" and "frames" win over any info entry that has the same key.
                    if (!parameters.ContainsKey(item.Key))
                        parameters.Add(item.Key, item.Value);
                }
                Analytics.TrackEvent(tag, parameters);

            }
            catch (System.Exception exc)
            {
                Console.WriteLine("Loger Crashed:");
                Console.WriteLine(exc.Message);
                Console.WriteLine(exc.StackTrace);

                Console.WriteLine("Original Exception:");
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
            }
        }
        public override void LogExceptionSync(string tag, Exception ex, bool sendNow = true, Dictionary<string, string> extraInfo = null)
        {
            // LogException already runs synchronously, so this simply delegates to it.
            LogException(tag, ex, sendNow, extraInfo);
        }
        /// <summary>
        /// CreateInfoDict writes into the caller's extraInfo dictionary itself, and a "Message" key
        /// already in it makes Add throw, which ends in the console fallback.
        /// </summary>
        public override void LogMessage(string tag, string message, Dictionary<string, string> extraInfo = null)
        {
            try
            {
                var params_ = CreateInfoDict(extraInfo);
                params_.Add("Message", message);
                Analytics.TrackEvent(tag, params_);
            }
            catch (System.Exception exc)
            {
                Console.WriteLine("Loger Crashed:");
                Console.WriteLine(exc.Message);
                Console.WriteLine(exc.StackTrace);

                Console.WriteLine("Original Message:");
                Console.WriteLine(tag);
                Console.WriteLine(message);
            }
        }
        /// <summary>
        /// Reads locale and user from ServiceFactory.Instance rather than the injected factory, and
        /// loads the user synchronously. "Authenticated" is written as "True" or "False", and the
        /// user's Id is stored under "DeviceId".
        /// </summary>
        Dictionary<string, string> CreateInfoDict(Dictionary<string, string> extraInfo)
        {
            TorritixConfiguration config = factory.Configuration.GetConfig();

            if (extraInfo == null)
                extraInfo = new Dictionary<string, string>();

            extraInfo["ClientVersion"] = config.ClientVersion;
            extraInfo["ApplicationId"] = config.ApplicationIdentifier;
            extraInfo["Language"] = ServiceFactory.Instance.ApplicationLocale.CurrentLocale;
            extraInfo["Authenticated"] = true.ToString();
            User user = null;

            if (ServiceFactory.Instance.Users.AuthorisationToken != null)
                user = ServiceFactory.Instance.Users.GetUser();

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
        public override void Flush()
        {
        }
    }
}
