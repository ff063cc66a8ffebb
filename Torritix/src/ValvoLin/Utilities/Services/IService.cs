/*
 * Base service contract; every implementation reports whether it is online.
 */
namespace ValvoLin.Utilities.Services
{
    public interface IService
    {
        bool IsOnline { get; }
    }
}
