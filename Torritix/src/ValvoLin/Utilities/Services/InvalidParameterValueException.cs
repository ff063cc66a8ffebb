/*
 * Exception for a parameter value outside its allowed range. IsRefreshNeeded throws it for
 * negative intervals other than -1.
 */
using System;

namespace ValvoLin.Utilities.Services
{
    public class InvalidParameterValueException:Exception
    {
        public InvalidParameterValueException():base()
        {

        }

        public InvalidParameterValueException(string message)
            : base(message)
        {
        }

        public InvalidParameterValueException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
