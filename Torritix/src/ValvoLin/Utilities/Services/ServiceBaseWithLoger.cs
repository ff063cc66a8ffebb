/*
 * Service base that keeps a logger given at construction; subclasses may replace it.
 */
using ValvoLin.Utilities.Logers;

namespace ValvoLin.Utilities.Services
{
    public abstract class ServiceBaseWithLoger : ServiceBase
    {
        public ILoger Loger
        {
            get;
            protected set;
        }

        public ServiceBaseWithLoger(ILoger loger)
        {
            Loger = loger;
        }
    }
}
