/*
 * Declares an exception type that carries only a message, and a factory class whose single
 * instance is created on the first read of Instance and reused on every later read.
 */
using System;

namespace Torritix.MineLia.Mobile.Services
{
    public class ContentDeliveryServiceException : Exception
    {
        public ContentDeliveryServiceException(string message) : base(message)
        {
        }
    }

    public class DownloadItemFactory
    {
        private static DownloadItemFactory factory;

        public static DownloadItemFactory Instance
        {
            get
            {
                return factory = factory == null ? new DownloadItemFactory() : factory;
            }
        }

        private DownloadItemFactory()
        {
        }
    }
}
