/*
 * Edit-enabled publication store that can also delete publications tied to an app id.
 */
using Torritix.MineLia.Mobile.Domain;
using SQLite;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
    public interface IPublicationsServiceEditEnabled: IPublicationsService, IEditEnabled<Publication>
    {
        void DeleteForApp(string appId);
    }
}
