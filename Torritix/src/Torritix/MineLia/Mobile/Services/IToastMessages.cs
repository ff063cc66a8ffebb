/*
 * Toast-style messages; IMessages declares these same four members and adds ShowToast.
 */
namespace Torritix.MineLia.Mobile.Services
{
    public interface IToastMessages
    {
        void ShowMessage(string text);

        void ShowError(string text,int timeout = 1000);

        void ShowStatus(string text, int timeout);

        void Dismiss();
    }
}
