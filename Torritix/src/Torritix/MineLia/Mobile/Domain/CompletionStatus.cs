/*
 * Outcome of a finished operation: success (zero) or error.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum CompletionStatus
	{
		Succeed = 0,
		Error =1
	}
}
