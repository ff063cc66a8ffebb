/*
 * Holds an action and the time it should run, along with the completion flag and exception that
 * code in the same assembly fills in. Only that code can create one.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ValvoLin.Utilities.Schedulers
{
	public class TimerTask
	{
		internal int completed = 0;
		internal Exception exception;

		private readonly Action action;
		private readonly DateTime runDate;
		internal TimerTask(Action action, DateTime runDate)
		{
			this.action = action;
			this.runDate = runDate;
		}

		/// <summary>
		/// Completed is true only when completed is exactly 1.
		/// </summary>
		public bool Completed { get { return completed == 1; } }
		public DateTime RunDate { get { return runDate; } }
		public Exception Exception { get { return exception; } }
		internal Action Action { get { return action; } }

		/// <summary>
		/// Returns the result of removing this task from TaskScheduler.Instance.
		/// </summary>
		public bool Cancel()
		{
			return TaskScheduler.Instance.Remove(this);
		}
	}
}
