using System;
using System.Threading;

namespace ValvoLin.Utilities.Concurrency
{
	/// <summary>
	/// Many readers or one writer. Each Lock call returns a handle that releases the lock on
	/// Dispose, as in a using block; a thread holding the write lock may also take the read lock.
	/// </summary>
	public class ReaderWriterObjectLocker
	{
		private readonly ReaderWriterLockSlim rwLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

		public IDisposable LockForRead()
		{
			rwLock.EnterReadLock();
			return new Releaser(rwLock.ExitReadLock);
		}

		public IDisposable LockForWrite()
		{
			rwLock.EnterWriteLock();
			return new Releaser(rwLock.ExitWriteLock);
		}

		private sealed class Releaser : IDisposable
		{
			private Action release;

			public Releaser(Action release)
			{
				this.release = release;
			}

			public void Dispose()
			{
				var r = Interlocked.Exchange(ref release, null);
				if (r != null) r();
			}
		}
	}
}
