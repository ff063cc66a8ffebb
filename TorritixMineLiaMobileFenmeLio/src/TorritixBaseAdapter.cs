/*
 * Non-generic base list adapter that supplies the service factory, using ServiceFactory.Instance
 * on its first read unless a subclass has assigned one through the protected setter.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Torritix.MineLia.Mobile.Services;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public abstract class TorritixBaseAdapter : BaseAdapter, IFactoryEnabled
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

        protected TorritixBaseAdapter()
            : base()
        {
        }
    }
}
