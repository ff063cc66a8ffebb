/*
 * Adapts a screenless model to the navigation intent interface, so navigation can start the model
 * directly instead of opening an activity; stopping does nothing.
 */
using Android.App;
using Android.Content;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.ViewModels;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class ActionIntent : INavIntent
    {
        private IScreenlessEnabled model;
        private Activity context;
        public ActionIntent(Activity context, IScreenlessEnabled model)
        {
            this.context = context;
            this.model = model;
        }

        public void Start()
        {
            model.Start();
        }

        public void Stop()
        {
        }
    }
}
