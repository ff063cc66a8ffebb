/*
 * Pairs the master and slave services involved in a sync. Dispose only clears both references.
 */
using System;

namespace ValvoLin.Utilities.Services
{
    public class ServiceSyncContext : IDisposable
    {
        public ServiceSyncContext(IService master, IService slave)
        {
            Master = master;
            Slave = slave;
        }

        public IService Master { get; private set; }

        public IService Slave { get; private set; }

        public void Dispose()
        {
            Master = null;
            Slave = null;
        }
    }
}
