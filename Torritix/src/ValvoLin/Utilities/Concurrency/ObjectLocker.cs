/*
 * Holds a monitor lock on the given object from construction until Dispose, for use in a using
 * block.
 */
using System;
using System.Threading;

namespace ValvoLin.Utilities.Concurrency
{
	public class ObjectLocker : IDisposable
	{
		private Object obj;

		public ObjectLocker (Object obj)
		{
			this.obj = obj;
			Monitor.Enter (this.obj);
		}

		public void Dispose()
		{
			// Monitor.Exit must run on the thread that entered, and a second Dispose throws.
			Monitor.Exit (this.obj);
		}
	}
}
