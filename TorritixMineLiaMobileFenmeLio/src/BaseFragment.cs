/*
 * Base support-library fragment that gives subclasses the shared service factory and the app
 * router. Factory falls back to ServiceFactory.Instance on its first read unless a subclass has
 * assigned one through the protected setter. AppRouter casts the app-wide router each time it is
 * read, so it is null when that router is not an MWRouterMonoDroid.
 */
using Android.Content;
using Android.Hardware;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V4.App;
using Android.Views;
using Torritix.MineLia.Mobile.Services;
using Android.Widget;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services.Utils;
using Android.Runtime;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class BaseFragment : Fragment, IFactoryEnabled
    {
        private IServiceFactory factory;

        public IServiceFactory Factory
        {
            get
            {
                if (factory == null)
                {
                    factory = ServiceFactory.Instance;
                }

                return factory;
            }
            protected set
            {
                factory = value;
            }
        }

        public MWRouterMonoDroid AppRouter
        {
            get
            {
                return TorritixApp.AppRouter as MWRouterMonoDroid;
            }
        }
    }
}
