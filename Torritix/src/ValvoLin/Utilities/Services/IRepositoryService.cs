/*
 * Base repository contract: look up an item by an untyped id, and announce data changes through a
 * public notify method paired with the change event.
 */
using System;

namespace ValvoLin.Utilities.Services
{
    public interface IRepositoryService<T> : IService
    {
        #region  | events |

        event EventHandler<RepositoryChangedEventArgs> OnRepositoryDataChanged;

        #endregion
        #region  | methods |

        void NotifyRepositoryDataChanged(object sender,RepositoryChangedEventArgs args);

        T ById(object id);

        #endregion
    }
}
