/*
 * Device size kinds. The tablet values match the inch figure in their names, and Phone is 1.
 */
namespace Torritix.MineLia.Mobile.FenmeLio
{
    public enum DeviceType
    {
        Phone = 1,
        Device7Inch = 7,
        Device11Inch = 11
    }
}
