using System;
using System.Collections.Generic;

namespace Torritix.MineLia.Mobile.Domain
{
	/// <summary>
	/// Outcome of a screenless flow, with the messages of a failure.
	/// </summary>
	public class CompletionEventArgs : EventArgs
	{
		public CompletionStatus Status { get; private set; }

		public List<string> ErrorMessages { get; private set; }

		public CompletionEventArgs(CompletionStatus status, List<string> errorMessages = null)
		{
			Status = status;
			ErrorMessages = errorMessages ?? new List<string>();
		}
	}
}
