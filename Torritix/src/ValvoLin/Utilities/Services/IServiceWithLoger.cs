/*
 * Extends IService with a Loger property that callers can both read and replace.
 */
using ValvoLin.Utilities.Logers;

namespace ValvoLin.Utilities.Services
{
    public interface IServiceWithLoger : IService
    {
        ILoger Loger { get; set; }
    }
}
