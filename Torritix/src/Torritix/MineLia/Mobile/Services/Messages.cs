/*
 * Shows Android toasts with the application Context. Only ShowError posts through a Handler bound
 * to the main looper, so it can be called from background threads. The other methods create toasts
 * directly and need the UI thread. Millisecond timeouts only choose between the two fixed toast
 * lengths.
 */
using Android.OS;
using Android.Widget;

namespace Torritix.MineLia.Mobile.Services
{
    public class Messages : IMessages
    {
        private Handler _handler;

        /// <summary>
        /// The handler is created lazily on first access, without locking.
        /// </summary>
        public Handler Handler
        {
            get
            {
                // Recommend this cached so we don't keep rebuilding it
                if (_handler == null)
                {
                    _handler = new Handler(TorritixApp.Context.MainLooper);
                }

                return _handler;
            }
        }

        public void ShowToast(string text, int timeout = 1000)
        {
            Toast.MakeText(TorritixApp.Context, text, GetToastLength(timeout)).Show();
        }

        public void ShowMessage(string text)
        {
            Toast.MakeText(TorritixApp.Context, text, ToastLength.Long).Show();
        }

        public void Dismiss()
        {
        }

        public void ShowError(string text, int timeout = 1000)
        {
            Handler.Post(() => Toast.MakeText(TorritixApp.Context, text, GetToastLength(timeout)).Show());
        }

        public void ShowStatus(string text, int timeout)
        {
            Toast.MakeText(TorritixApp.Context, text, GetToastLength(timeout)).Show();
        }

        /// <summary>
        /// Example: 2500 maps to Short and 2501 maps to Long.
        /// </summary>
        public ToastLength GetToastLength(int duration)
        {
            if (duration <= 2500)
                return ToastLength.Short;

            return ToastLength.Long;

        }
    }
}
