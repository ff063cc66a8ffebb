/*
 * Start and stop contract for work without a screen, raising OnCompleted with CompletionEventArgs.
 */
using System;

namespace Torritix.MineLia.Mobile.Domain
{
	public interface IScreenlessEnabled
	{
		event EventHandler<CompletionEventArgs> OnCompleted;

		void Start();

		void Stop();
	}
}
