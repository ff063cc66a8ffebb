using Torritix.MineLia.Mobile.Domain;
using System;
using ValvoLin.Utilities.SQLite;

namespace Torritix.MineLia.Mobile.Services
{
	/// <summary>
	/// Class PurchaseCompletedEventArgs.
	/// </summary>
    public class PurchaseCompletedEventArgs : EventArgs
    {
		/// <summary>
		/// The status
		/// </summary>
        public PurchaseCompletionStatus Status;
		/// <summary>
		/// The purchase
		/// </summary>
        public UserProductPurchase Purchase;
		/// <summary>
		/// The message
		/// </summary>
        public string Message;


    }

}
