/*
 * Event data holding one selected ItemPaymentViewModel. It is set in the constructor and can only
 * be read from outside the class.
 */
using System;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public class PaymentModelSelectedEventArgs : EventArgs
    {
        public ItemPaymentViewModel SelectedModel {get;private set;}
        public PaymentModelSelectedEventArgs(ItemPaymentViewModel selectedModel)
        {
            this.SelectedModel=selectedModel;
        }
    }
}
