/*
 * Carries a status message and its change type to OnStatusChanged handlers; the constructor sets
 * both, and both stay writable through the properties.
 */
using System;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public class LoadEventStatusChangeArgs:EventArgs
    {

        private string message;
        private LoadStatusChangeType type;

        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
        }

        public LoadStatusChangeType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }



        /// <summary>
        /// The initial loader sends an empty message together with the Stop type.
        /// </summary>
        public LoadEventStatusChangeArgs(string message, LoadStatusChangeType type)
        {
            this.type = type;
            this.message = message;

        }

    }
}
