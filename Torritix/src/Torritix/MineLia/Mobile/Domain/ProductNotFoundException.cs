/*
 * Exception for a product that cannot be found, optionally carrying an app id.
 */
using System;

namespace Torritix.MineLia.Mobile.Domain
{
    public class ProductNotFoundException : Exception
    {
        public string AppId { get; private set; }

        public ProductNotFoundException(string message, string appId)
            : base(message)
        {
            AppId = appId;
        }

        /// <summary>
        /// AppId stays null with this constructor.
        /// </summary>
        public ProductNotFoundException(string message)
            : base(message){ }
    }
}
