/*
 * Pairs a device identifier string with its platform type.
 */
using System;

namespace Torritix.MineLia.Mobile.Domain
{
    public class PhoneIdentification
    {
        public String Id { get; set; }
        public PlatformType PlatformType { get; set; }
    }
}
