/*
 * Divides a long by 1024 or 1048576 with integer division, dropping the remainder: 1536.ToKb() is
 * 1.
 */
namespace Torritix.MineLia.Mobile.Domain
{
    public static class NumberExtensions
    {
        public static long ToKb(this long inNumber)
        {
            return inNumber / 1024;
        }

        public static long ToMb(this long inNumber)
        {
            return inNumber / 1048576;
        }
    }
}
