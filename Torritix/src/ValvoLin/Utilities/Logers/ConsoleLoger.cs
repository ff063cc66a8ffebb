/*
 * Writes messages and exceptions straight to the console with the local time of the call; nothing
 * is buffered, so Flush has nothing to do.
 */
using System;
using System.Collections.Generic;

namespace ValvoLin.Utilities.Logers
{
	public class ConsoleLoger : LogerAsyncBase
	{
		public override void LogExceptionSync(string tag, Exception ex, bool sendNow=true, Dictionary<string, string> extraInfo=null)
		{
			LogException(tag, ex, sendNow, extraInfo);
		}

        public override void LogException(string tag, Exception ex, bool sendNow = true, Dictionary<string, string> extraInfo = null)
		{
			// An AggregateException is reduced to its first inner exception, so only that one's
			// type, message and stack trace are printed; the tag is not printed for exceptions.
			if (ex is AggregateException)
				ex = (ex as AggregateException).InnerExceptions[0];
			Console.WriteLine(String.Format(
				"{1}: Exception of type:{0} happened \n Message:{2}\n StackTrace: {3}\n ----------",
				ex.GetType().Name,
				DateTime.Now,
				ex.Message,
				ex.StackTrace));
		}

		public override void LogMessage(string tag, string message, Dictionary<string, string> extraInfo = null)
		{
			Console.WriteLine(String.Format("{0} on {1} \n Message: {2}", tag, DateTime.Now, message));
		}

		public override void Flush()
		{
		}
	}
}
