/*
 * Common service base. A public method raises the repository-changed event for any sender.
 * IsOnline starts true and only subclasses can change it.
 */
using System;

namespace ValvoLin.Utilities.Services
{
    public abstract class ServiceBase : IService
    {
        public event EventHandler<RepositoryChangedEventArgs> OnRepositoryDataChanged;
        
    	bool isOnline = true;

        public void NotifyRepositoryDataChanged(object sender, RepositoryChangedEventArgs args)
        {
            if (OnRepositoryDataChanged != null)
                OnRepositoryDataChanged(sender, args);
        }

    	public virtual bool IsOnline { get { return isOnline; } protected set { isOnline = value; } }
    }
}
