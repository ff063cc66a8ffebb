/*
 * Exception type with a parameterless constructor and a message constructor, adding nothing beyond
 * Exception.
 */
using System;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public class NoParentPurchasableFoundException : Exception
    {
        public NoParentPurchasableFoundException()
        {
        }

        public NoParentPurchasableFoundException(string message) : base(message)
        {
        }
    }
}
