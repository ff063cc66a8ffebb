/*
 * Implements Java's uncaught-exception handler so that exceptions on Java threads are logged under
 * "UNHANDLED_EXCEPTION" with sendNow false; it neither rethrows nor handles the thread itself.
 */
using System;
using Java.Lang;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services.Utils;

namespace Torritix.MineLia.Mobile.Services
{
    public class GeneralExceptionHandler : Java.Lang.Object, Java.Lang.Thread.IUncaughtExceptionHandler
    {
        IServiceFactory factory;

        public GeneralExceptionHandler(IServiceFactory factory)
        {
            this.factory = factory;
        }
        public void UncaughtException(Thread thread, Throwable ex)
        {
            factory.Loger.LogException("UNHANDLED_EXCEPTION", ex, false);
        }
    }
}
