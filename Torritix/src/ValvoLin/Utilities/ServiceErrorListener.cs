/*
 * Process-wide point where services report errors. NotifyServiceError wraps the exception and the
 * reporting service in event args and raises OnServiceError, and does nothing when no one listens.
 */
using System;
using ValvoLin.Utilities.Services;

namespace ValvoLin.Utilities
{
    public class ServiceErrorEventArgs:EventArgs
    {
        public ServiceErrorEventArgs(Exception ex, IService service)
        {
            Service = service;
            Error = ex;
        }

        public IService Service { get; private set; }

        public Exception Error { get; private set; }

        public string Message { get; private set; }
    }

    public class ServiceErrorListener
    {
        private static ServiceErrorListener instance;

        /// <summary>
        /// Created on first access and returned on every later access.
        /// </summary>
        public static ServiceErrorListener Instance
        {
            get
            {
                if(instance == null)
                {
                    instance = new ServiceErrorListener();
                }
                return instance;
            }
        }

        public event EventHandler<ServiceErrorEventArgs> OnServiceError;

        public void NotifyServiceError(Exception ex, IService service)
        {
            if(OnServiceError != null)
            {
                // Handlers run synchronously on the reporting thread.
                OnServiceError(this, new ServiceErrorEventArgs(ex, service));
            }
        }
    }
}
