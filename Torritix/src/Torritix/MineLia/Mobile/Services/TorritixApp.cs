/*
 * The Android Application subclass for the app. On creation it stores the application context in
 * the static Context, which the other services read, and installs three error hooks. These static
 * members are process-wide, so Context must be set by OnCreate before TelManager or any
 * Context-based service is used.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Support.Multidex;
using Android.Telephony;
using Android.Util;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services.Utils;

namespace Torritix.MineLia.Mobile.Services
{
    [Application(Debuggable = false)]
    public class TorritixApp : MultiDexApplication
    {
        static TelephonyManager telManager;

        public static Context Context { get; set; }
        /// <summary>
        /// The TelephonyManager is fetched once from Context and then cached.
        /// </summary>
        public static TelephonyManager TelManager
        {
            get
            {
                if (telManager == null)
                {
                    telManager = (TelephonyManager)Context.GetSystemService(Context.TelephonyService);
                }
                return telManager;
            }
        }

        /// <summary>
        /// To propagate the dependency injection here
        /// </summary>
        public static IRouter AppRouter;

        /// <summary>
        /// native constructor
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="transfer"></param>
        public TorritixApp(IntPtr handle, JniHandleOwnership transfer): base(handle, transfer) { }
        /// <summary>
        /// Context is assigned before the handlers are installed, so code run by those handlers can
        /// read it.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();
            Context = this.ApplicationContext;
            SetUnhandledExceptionHandlers();
        }

        /// <summary>
        /// The Java thread handler gets the factory once, at install time; the other two hooks look
        /// up FactoryFacade.Factory each time they fire.
        /// </summary>
        void SetUnhandledExceptionHandlers()
        {
            // Catch all exceptions at the global level or any thrown from the Main Thread
            Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser += OnUnhandledException;
            // Catch all Exceptions from the non-Main Threads
            Java.Lang.Thread.DefaultUncaughtExceptionHandler = new GeneralExceptionHandler(FactoryFacade.Factory);
            // Implement the ServiceErrorListener to track service errors
            ValvoLin.Utilities.ServiceErrorListener.Instance.OnServiceError += (sender, args) => {
                // Service errors are logged with sendNow true, unlike the two unhandled-exception
                // paths.
                FactoryFacade.Factory.Loger.LogException("SERVICE_ERROR", args.Error, true);
            };
        }

        private static void OnUnhandledException(object sender, RaiseThrowableEventArgs e)
        {
            try
            {
                FactoryFacade.Factory.Loger.LogExceptionSync("UNHANDLED_EXCEPTION", e.Exception, false);
                // Handled is set only after logging succeeds; if logging throws, the error goes to
                // the Android log instead and the exception stays unhandled.
                e.Handled = true;
            }
            catch (System.Exception ex)
            {
                Log.Error("ON_UNHANDLED", $"{ex.Message}\n{ex.StackTrace}");
            }
        }
    }
}
