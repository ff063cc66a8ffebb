/*
 * Shows user messages: toasts, errors and status text with timeouts, plain messages, and
 * dismissal.
 */
using Torritix.MineLia.Mobile.Resources;

namespace Torritix.MineLia.Mobile.Services
{
  public  interface IMessages
    {
        void ShowToast(string text, int timeout = 1000);

        void ShowMessage(string text);

        void Dismiss();

        void ShowError(string text, int timeout = 1000);

        void ShowStatus(string text,int timeout);
    }

}
