/*
 * Plugs into LogerAsyncBase like the other loggers, and the inherited async variants dispatch to
 * this class's overrides.
 */
using System;

namespace ValvoLin.Utilities.Logers
{
	public class RemoteServiceLoger : LogerAsyncBase
	{
		public RemoteServiceLoger()
		{
		}

		public override void LogExceptionSync (string tag, Exception ex, bool sendNow = true, System.Collections.Generic.Dictionary <string, string> extraInfo = null)
		{
			throw new NotImplementedException ();
		}

		public override void LogException(string tag, Exception ex, bool sendNow = true, System.Collections.Generic.Dictionary<string, string> extraInfo = null)
		{
			throw new NotImplementedException ();
		}

		public override void LogMessage (string tag, string message, System.Collections.Generic.Dictionary <string, string> extraInfo)
		{
			throw new NotImplementedException ();
		}

		/// <summary>
		/// No state is kept between calls, so Flush has nothing to do.
		/// </summary>
		public override void Flush ()
		{
		}
	}
}
