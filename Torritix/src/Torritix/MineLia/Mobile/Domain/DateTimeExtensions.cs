/*
 * Formats a DateTime as two-digit day, month and year separated by dots.
 */
using System;
namespace Torritix.MineLia.Mobile.Domain
{
    public static class DateTimeExtensions
    {
		public static string ToMwrString(this DateTime inDate) 
		{
			return inDate.ToString("dd.MM.yy");
		}
    }
}
