/*
 * Generic base for repositories that look items up by id and raise OnRepositoryDataChanged through
 * a public notifier. It reports offline unless a subclass overrides IsOnline. The non-generic
 * class adds nothing to ServiceBase.
 */
using System;

namespace ValvoLin.Utilities.Services
{
    public abstract class RepositoryServiceBase<T> : IRepositoryService<T>
    {
        public event EventHandler<RepositoryChangedEventArgs> OnRepositoryDataChanged;

        public void NotifyRepositoryDataChanged(object sender, RepositoryChangedEventArgs args)
        {
            if (OnRepositoryDataChanged != null)               
                
                    OnRepositoryDataChanged(sender, args);
        }

        public abstract T ById(object id);

        public virtual bool IsOnline
        {
            get { return false; }
        }
    }

    public class RepositoryServiceBase:ServiceBase{
        
    }
}
