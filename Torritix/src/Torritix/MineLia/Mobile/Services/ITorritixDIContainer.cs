/*
 * Minimal container contract that resolves an instance of a requested type T.
 */
namespace Torritix.MineLia.Mobile.Services
{
    public interface ITorritixDIContainer
    {
        T Resolve<T>();
    }
}
