/*
 * Static holders for the service and logger factories that MineLiaReponse reads.
 */
using ValvoLin.Utilities.Logers;

namespace Torritix.MineLia.Mobile.Services.Utils
{
	public static class FactoryFacade
	{
		public static IServiceFactory Factory { get; set;}
		public static ILogerFactory LogerFactory { get; set; }
	}
}
