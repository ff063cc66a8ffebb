/*
 * Fans every logging call out to a list of loggers in list order, and Flush flushes each in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace ValvoLin.Utilities.Logers
{
	public class CompositeLoger : LogerAsyncBase
	{
		List<ILoger> logers;

		/// <summary>
		/// Read-only view over the live list, so the loggers can't be added or removed through it.
		/// </summary>
		public ReadOnlyCollection<ILoger> Composites { get { return logers.AsReadOnly(); } }

		public CompositeLoger(IEnumerable<ILoger> logers)
		{
			// ToList takes a snapshot, so later changes to the passed sequence don't reach this
			// logger, and a null sequence throws here.
			this.logers = logers.ToList();
		}


		public override void Flush()
		{
			logers.ForEach(l => {
				l.Flush();
			});
		}

		public override void LogExceptionSync(string tag, Exception ex, bool sendNow = true, Dictionary<string, string> extraInfo = null)
		{
			logers.ForEach(p => p.LogException(tag, ex, true, null));
		}

		public override void LogException(string tag, Exception ex, bool sendNow =true, Dictionary<string, string> extraInfo = null)
		{
			logers.ForEach(p => p.LogException(tag, ex, true, null));
		}

		public override void LogMessage(string tag, string message, Dictionary<string, string> extraInfo = null)
		{
			// Messages keep their extra info on the way to each logger.
			logers.ForEach(p => p.LogMessage(tag, message, extraInfo));
		}
	}
}
