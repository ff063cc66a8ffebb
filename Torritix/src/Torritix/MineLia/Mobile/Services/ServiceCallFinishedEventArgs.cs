using System;

namespace Torritix.MineLia.Mobile.Services
{
	/// <summary>
	/// Carries the result of a finished service call to OnServiceCallFinished handlers.
	/// </summary>
	public class ServiceCallFinishedEventArgs<T> : EventArgs
	{
		public ServiceCallFinishedEventArgs(T result)
		{
			Result = result;
		}

		public T Result { get; private set; }
	}
}
