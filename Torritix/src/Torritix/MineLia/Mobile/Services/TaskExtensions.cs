using System;
using System.Threading.Tasks;

namespace Torritix.MineLia.Mobile.Services
{
	/// <summary>
	/// Continuations that run on the UI thread. ViewModelFactory sets UISynchronizationContext from
	/// the UI thread at start; before that, continuations run on the current scheduler.
	/// </summary>
	public static class TaskExtensions
	{
		public static TaskScheduler UISynchronizationContext { get; set; }

		private static TaskScheduler Scheduler
		{
			get { return UISynchronizationContext ?? TaskScheduler.Current; }
		}

		public static Task ContinueOnCurrentThread(this Task task, Action<Task> continuation)
		{
			return task.ContinueWith(continuation, Scheduler);
		}

		public static Task<R> ContinueOnCurrentThread<R>(this Task task, Func<Task, R> continuation)
		{
			return task.ContinueWith(continuation, Scheduler);
		}

		public static Task ContinueOnCurrentThread<T>(this Task<T> task, Action<Task<T>> continuation)
		{
			return task.ContinueWith(continuation, Scheduler);
		}

		public static Task<R> ContinueOnCurrentThread<T, R>(this Task<T> task, Func<Task<T>, R> continuation)
		{
			return task.ContinueWith(continuation, Scheduler);
		}
	}
}
