/*
 * Base exception for service failures. The authorization, sync and web-service exceptions derive
 * from it.
 */
using System;

namespace ValvoLin.Utilities.Services
{
    public class ServiceException : Exception
    {
        public ServiceException() : base() { }
        public ServiceException(string message) : base(message) { }
        public ServiceException(string message, Exception innerException) : base(message, innerException) { }
    }
}
