/*
 * Base dialog fragment that can be driven as a navigation intent: Start shows it through the
 * support fragment manager of the activity it was given, and Stop dismisses it. The user can never
 * cancel these dialogs, and each one gets a title-less window with the primary colour as
 * background when its view is created.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.ViewModels;


namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class BaseDialogFragment : DialogFragment, INavIntent
    {
        #region Properties

        private IServiceFactory factory;
        public IServiceFactory Factory
        {
            get
            {
                // Falls back to the shared service factory on first use and keeps it for later
                // calls.
                if (factory == null)
                {
                    factory = ServiceFactory.Instance;

                }
                return factory;
            }
        }

        public IRouter AppRouter { get { return TorritixApp.AppRouter; } }

        public FragmentActivity Context { get; set; }
        #endregion

        public BaseDialogFragment()
        {
            Cancelable = false;
        }

        public BaseDialogFragment(FragmentActivity context)
        {
            Cancelable = false;
            this.Context = context;

        }

        public void Start()
        {
            // Without an activity, set by the second constructor or through the property, Start
            // shows nothing.
            if (Context != null)
            {
                this.ShowDialog(Context.SupportFragmentManager);
            }
        }

        public void Stop()
        {
            // If dismissing this instance throws, the dialog found under the tag previewDialogFrag
            // is dismissed instead; a detached instance has no activity to look it up in.
            try
            {
                this.Dismiss();
            }
            catch (System.Exception)
            {
                var fr = (DialogFragment)this.Activity?.SupportFragmentManager.FindFragmentByTag("previewDialogFrag");
                if (fr != null)
                {
                    fr.Dismiss();
                }
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Cancelable = false;
            SetDialogStyle();
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        private void SetDialogStyle()
        {
            // The no-title feature has to be requested before the dialog's content is set, which
            // is why styling runs here, before the base view is returned.
            this.Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            Android.Graphics.Color backgroundColor = this.Resources.GetColor(Resource.Color.colorPrimary);
            this.Dialog.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(backgroundColor));
        }
    }
}
