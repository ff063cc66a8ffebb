using System;
using System.Collections.Generic;
using System.Threading;

namespace ValvoLin.Utilities.Schedulers
{
	/// <summary>
	/// Runs actions at a given time on a timer; a TimerTask that has not run yet can be removed
	/// (cancelled).
	/// </summary>
	public class TaskScheduler
	{
		private static readonly TaskScheduler instance = new TaskScheduler();
		private readonly List<TimerTask> pending = new List<TimerTask>();
		private readonly Timer timer;

		public static TaskScheduler Instance
		{
			get { return instance; }
		}

		private TaskScheduler()
		{
			timer = new Timer(_ => RunDue(), null, Timeout.Infinite, Timeout.Infinite);
		}

		public TimerTask Schedule(Action action, DateTime runDate)
		{
			var task = new TimerTask(action, runDate);
			lock (pending)
			{
				pending.Add(task);
				Rearm();
			}
			return task;
		}

		/// <summary>
		/// False when the task already ran or was never scheduled here.
		/// </summary>
		public bool Remove(TimerTask task)
		{
			lock (pending)
			{
				var removed = pending.Remove(task);
				Rearm();
				return removed;
			}
		}

		private void RunDue()
		{
			var due = new List<TimerTask>();
			lock (pending)
			{
				due.AddRange(pending.FindAll(t => t.RunDate <= DateTime.Now));
				pending.RemoveAll(t => due.Contains(t));
				Rearm();
			}
			foreach (var task in due)
			{
				try
				{
					task.Action();
				}
				catch (Exception ex)
				{
					task.exception = ex;
				}
				Interlocked.Exchange(ref task.completed, 1);
			}
		}

		private void Rearm()
		{
			if (pending.Count == 0)
			{
				timer.Change(Timeout.Infinite, Timeout.Infinite);
				return;
			}
			var next = DateTime.MaxValue;
			foreach (var t in pending)
				if (t.RunDate < next) next = t.RunDate;
			var wait = next - DateTime.Now;
			timer.Change(wait < TimeSpan.Zero ? TimeSpan.Zero : wait, Timeout.InfiniteTimeSpan);
		}
	}
}
