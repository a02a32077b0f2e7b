using System;
using System.Threading;

namespace SelsaRen.Common.UpdaterService
{
	class MutexLock : IDisposable
	{
		#region Private Fields

		// represents the name of the Mutex object to be used
		private readonly string m_mutexName;

		// whether mutex has been locked successfully
		private bool m_locked;

		// instance of the Mutex object
		private Mutex m_mutex;

		#endregion

		#region Lifecycle

		public MutexLock(string mutexName)
		{
			m_mutexName = mutexName;
		}

		#endregion

		public void Dispose()
		{
			// If mutex is created ?
			if (m_mutex != null)
			{
				// if already locked - release the locked mutex
				if (m_locked)
				{
					// release the lock
					m_mutex.ReleaseMutex();
				}

				// release the reference
				m_mutex.Dispose();

				// dereference old mutex
				m_mutex = null;
			}
		}

		/// <summary>
		/// Locks & confirms, if mutex lock is successful
		/// </summary>
		/// <returns></returns>
		public bool Lock()
		{
			// if already created, then throw exception
			if (m_mutex != null)
			{
				throw new InvalidOperationException();
			}

			bool initialOwnerFlag;

			// create the mutex
			m_mutex = new Mutex(
				true,
				m_mutexName,
				//this argument is used by reference
				out initialOwnerFlag
			);

			// this is true, if the calling thread was granted initial ownership
			m_locked = initialOwnerFlag;

			return m_locked;
		}
	}
}
