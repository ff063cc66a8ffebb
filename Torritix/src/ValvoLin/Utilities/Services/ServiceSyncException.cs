/*
 * Service exception that carries the master and slave services involved in a failed sync. Each
 * constructor stores the context as given. After that context is disposed, both of its services
 * read null.
 */
using System;

namespace ValvoLin.Utilities.Services
{
    public class ServiceSyncException : ServiceException
    {
        public ServiceSyncContext Context { get; private set; } 

        public ServiceSyncException(ServiceSyncContext context)
            : base()
        {
            Context = context;

        }

        public ServiceSyncException(ServiceSyncContext context, string message)
            : base(message)
        {
            Context = context;

        }

        public ServiceSyncException(ServiceSyncContext context, string message, Exception innerException)
            : base(message, innerException)
        {
            Context = context;

        }
    }
}
