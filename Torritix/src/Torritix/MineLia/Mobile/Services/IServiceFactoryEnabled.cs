/*
 * Hands out an IServiceFactory through the Factory property.
 */
namespace Torritix.MineLia.Mobile.Services
{
    public interface IServiceFactoryEnabled
    {
        IServiceFactory Factory { get; }
    }
}
