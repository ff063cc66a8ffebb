/*
 * Creates a logger from a code string plus any MethodParameterSetting parameters.
 */
using ValvoLin.Utilities.Configuration;

namespace ValvoLin.Utilities.Logers
{
    public interface ILogerFactory
    {
        ILoger CreateLoger(string logerCode,params MethodParameterSetting[] parameters);
    }
}
