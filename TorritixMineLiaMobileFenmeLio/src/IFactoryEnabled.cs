/*
 * Exposes a read-only service factory.
 */
using Torritix.MineLia.Mobile.Services;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public interface IFactoryEnabled
    {
        IServiceFactory Factory { get; }
    }
}
