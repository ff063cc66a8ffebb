/*
 * Base for a service that holds one master and a list of slave services of the same type. The list
 * always exists, and master-slave syncing starts enabled.
 */
using System.Collections.Generic;

namespace ValvoLin.Utilities.Services
{
    public abstract class CompositeServiceBase<T> : ServiceBase
    {
        public bool SyncMasterWithSlaves { get; set; }
        public bool Enabled { get; set; }

        public T MasterService { get; protected set; }
        public List<T> SlaveServices { get; private set; }

        public CompositeServiceBase(T master)
        {
            MasterService = master;
            SlaveServices = new List<T>();
            SyncMasterWithSlaves = true;
        }

        /// <summary>
        /// Chains to the master-only constructor first, so the list exists before the slaves are
        /// appended.
        /// </summary>
        public CompositeServiceBase(T master, params T[] slaves):this(master)
        {
            SlaveServices.AddRange(slaves);
        }

        public void AddSlaveService(T service)
        {
            SlaveServices.Add(service);
        }
    }
}
