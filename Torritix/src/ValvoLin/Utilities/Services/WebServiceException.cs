/*
 * Service exception for web-service failures, with the same three constructors as its base.
 */
using System;

namespace ValvoLin.Utilities.Services
{
    public class WebServiceException : ServiceException
    {
        public WebServiceException() : base() { }
        public WebServiceException(string message) : base(message) { }
        public WebServiceException(string message, Exception innerException) : base(message, innerException) { }
    }
}
