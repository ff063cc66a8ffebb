/*
 * Registers or unregisters an id, passing a user mode on registration. Each call comes in blocking
 * and Task forms that report a bool.
 */
using Torritix.MineLia.Mobile.Domain;
using System.Threading.Tasks;

namespace Torritix.MineLia.Mobile.Services
{
    public interface IMCMHanshakeService
    {
        bool Register(string registerId, string userMode);
        bool Unregister(string registerId);

        Task<bool> RegisterAsync(string registerId, string userMode);
        Task<bool> UnregisterAsync(string registerId);
    }
}
