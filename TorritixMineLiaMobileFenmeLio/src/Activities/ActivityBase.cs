/*
 * Base activity that gives subclasses a service factory, which is looked up on first use, and the
 * app-wide router. The back button goes to the router, and helpers show long toasts and a
 * confirmation dialog fragment. Subclasses can replace the factory through the protected setter.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
namespace Torritix.MineLia.Mobile.FenmeLio.Activities
{
    public class ActivityBase : AppCompatActivity
    {
        /// <summary>
        /// Holds the factory. It stays null until the first Factory read or until a subclass
        /// assigns one.
        /// </summary>
        IServiceFactory factory;
        public IServiceFactory Factory
        {
            get
            {
                // The first read with nothing assigned falls back to ServiceFactory.Instance. If a
                // subclass assigns null, the next read falls back again.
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

        public IRouter AppRouter
        {
            get
            {
                return TorritixApp.AppRouter;
            }
        }

        /// <summary>
        /// base.OnBackPressed is not called, so the router alone decides whether this activity
        /// closes.
        /// </summary>
        public override void OnBackPressed()
        {
            AppRouter.Pop(this);
        }

        protected virtual void SetRequestedOrientation()
        {
            // On tablets nothing is changed, so the orientation declared on the activity stays in
            // force. On phones it is replaced with Unspecified.
            if (!Resources.GetBoolean(Resource.Boolean.isTablet))
            {
                // if not a tablet - let the system choose the orientation
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Unspecified;
            }
        }

        public void ShowToast(int stringId)
        {
            Toast.MakeText(this, stringId, ToastLength.Long).Show();
        }

        public void ShowToast(string text)
        {
            Toast.MakeText(this, text, ToastLength.Long).Show();
        }

        public void ConfirmAction(Action action, string message, string okBtnText = "YES", bool showCancelButton = true)
        {
            // Only the action and the message are passed to the dialog, which is shown through the
            // support fragment manager under the tag "ConfirmDelete".
            var dialogFragment = ConfirmDialog.Create(this);
            dialogFragment.ConfirmAction = action;
            dialogFragment.Message = message;
            dialogFragment.Show(this.SupportFragmentManager, "ConfirmDelete");
        }
    }
}
