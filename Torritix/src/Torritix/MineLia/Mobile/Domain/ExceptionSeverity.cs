/*
 * Severity levels for reported exceptions; Error is the zero default.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum ExceptionSeverity
	{
		Error = 0,
		Information = 1,
		Warning = 2
	}
}
