/*
 * Generic base list adapter over a List<T>, backed either by a fixed list or by a provider
 * function that can be run again. The indexer and Count read that list. RefreshData reloads it
 * from the provider when one exists and then notifies the view. Dispose drops the factory, the
 * provider and the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using Torritix.MineLia.Mobile.Services;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public abstract class TorritixBaseAdapter<T> : BaseAdapter<T>, IFactoryEnabled
    {
        private IServiceFactory factory;

        /// <summary>
        /// The list constructor stores the given list reference itself, and each provider refresh
        /// replaces it with a new list.
        /// </summary>
        public List<T> data;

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

        public Func<IEnumerable<T>> DataProvider
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Torritix.MineLia.Mobile.FenmeLio.TorritixBaseAdapter`1"/> class.
        /// </summary>
        /// <param name='factory'>
        /// Factory.
        /// </param>
        /// <param name='items'>
        /// Items.
        /// </param>
        public TorritixBaseAdapter(IServiceFactory factory, List<T> items)
        {
            // A null factory still resolves to ServiceFactory.Instance on the next Factory read.
            this.Factory = factory;
            this.data = items;
            this.DataProvider = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Torritix.MineLia.Mobile.FenmeLio.TorritixBaseAdapter`1"/> class.
        /// </summary>
        /// <param name='factory'>
        /// Factory.
        /// </param>
        /// <param name='dataProvider'>
        /// Data provider.
        /// </param>
        public TorritixBaseAdapter(IServiceFactory factory, Func<IEnumerable<T>> dataProvider)
        {
            Factory = factory;
            DataProvider = dataProvider;
            // The provider runs once right away, so it must already be callable during
            // construction.
            data = dataProvider().ToList();
        }

        /// <summary>
        /// Refreshs the data.
        /// </summary>
        public void RefreshData()
        {
            // A list-backed adapter only notifies the view here, so changes made directly to the
            // stored list are picked up.
            if (DataProvider != null)
            {
                data = DataProvider().ToList();
            }

            NotifyDataSetChanged();
        }

        public override T this[int position]
        {
            get
            {
                return data[position];
            }

        }

        public override int Count
        {
            get
            {
                return data.Count;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Count and the indexer read data, so neither can be used after disposal.
            factory = null;
            DataProvider = null;
            data = null;

            base.Dispose(disposing);
        }
    }
}
