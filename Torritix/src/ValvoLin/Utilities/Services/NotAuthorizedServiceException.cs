/*
 * Service exception for a request that was not authorized, with the usual three constructors
 * passing straight to ServiceException.
 */
namespace ValvoLin.Utilities.Services
{
    using System;

    public class NotAuthorizedServiceException : ServiceException
    {
        public NotAuthorizedServiceException() : base() { }
        public NotAuthorizedServiceException(string message) : base(message) { }
        public NotAuthorizedServiceException(string message, Exception innerException) : base(message, innerException) { }
    }
}
