/*
 * Writes log entries to the Android log right away. Exceptions go out at error level and messages
 * at info level. Optional extra key/value data is flattened into one line. Nothing is queued, so
 * Flush has no work to do.
 */
using System;
using System.Collections.Generic;

using Android.Util;

using ValvoLin.Utilities.Logers;


namespace Torritix.MineLia.Mobile.Services
{
	public class AndroidConsoleLoger : LogerAsyncBase
	{
		private string FormatExtraInfo(Dictionary<string, string> extraInfo)
		{
			// For example, {a:1, b:2} becomes "a:1, b:2\n". The pairs follow the dictionary's
			// enumeration order. An empty dictionary gives "\n", and null gives an empty string.
			if (extraInfo != null)
			{
				var entries = new List<string>();
				foreach (string key in extraInfo.Keys)
				{
					entries.Add(String.Format("{0}:{1}", key, extraInfo[key]));
				}
				return String.Format("{0}\n", String.Join(", ", entries));
			}
			else
				return String.Empty;
		}

		public override void LogExceptionSync (string tag, Exception ex, bool sendNow = true, Dictionary<string, string> extraInfo = null)
		{
			// Calls the same synchronous write as LogException.
			LogException (tag, ex, sendNow, extraInfo);
		}

		public override void LogException (string tag, Exception ex, bool sendNow = true, Dictionary<string, string> extraInfo = null)
		{ 
			var extraInfoString = FormatExtraInfo(extraInfo);
			// sendNow does not affect this write. The message, stack trace and extras go into one
			// entry under the given tag.
			Android.Util.Log.Error (tag, String.Format ("Message:{0}\nStacktrace:{1}\nExtra:{2}",
				ex.Message, ex.StackTrace, extraInfoString));
		}

		public override void LogMessage (string tag, string message, Dictionary<string, string> extraInfo = null)
		{ 
			var extraInfoString = FormatExtraInfo(extraInfo);
			Android.Util.Log.Info (tag, String.Format ("Message:{0}\nExtra:{1}", 
				message, extraInfoString));
		}

		public override void Flush()
		{
		}
	}
}
