/*
 * Base for the loggers. Subclasses supply the synchronous logging and Flush, and the async
 * variants here run those on a Task.Factory task. Init does nothing unless overridden.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace ValvoLin.Utilities.Logers
{
	public abstract class LogerAsyncBase : ILoger
	{

		public abstract void LogException (string tag, Exception ex, bool sendNow = true, Dictionary<string, string> extraInfo = null);

		public abstract void LogExceptionSync (string tag, Exception ex, bool sendNow = true, Dictionary<string, string> extraInfo = null);

		public abstract void LogMessage (string tag, string message, Dictionary <string, string> extraInfo = null);

		public abstract void Flush ();

		public virtual void Init ()
		{
		}

		public virtual Task LogExceptionAsync (string tag, Exception ex, Dictionary <string, string> extraInfo)
		{
			// sendNow keeps its default of true on this path.
			return Task.Factory.StartNew (() => this.LogException (tag, ex, extraInfo:extraInfo));
		}

		public virtual Task LogMessageAsync (string tag, string message, Dictionary <string, string> extraInfo)
		{
			return Task.Factory.StartNew (() => this.LogMessage (tag, message, extraInfo));
		}




	}
}
