/*
 * Holds a named system mutex to tell whether this instance is the first holder of that name. Lock
 * returns true only when it created the mutex, which then belongs to the calling thread. Dispose
 * releases it only in that case.
 */
using System;
using System.Threading;
using System.Security.Principal;
using System.Security.AccessControl;

namespace SelsaRen.Common.Updater
{
    internal class MutexLock : IDisposable
    {
        private readonly string m_mutexName = null;

        private bool m_locked = false;

        private Mutex m_mutex = null;

        public MutexLock(string mutexName)
        {
            m_mutexName = mutexName;
        }

        public void Dispose()
        {
            if (m_mutex != null)
            {
                if (m_locked)
                {
                    m_mutex.ReleaseMutex();
                }
                m_mutex.Dispose();
                m_mutex = null;
            }
        }

        public bool Lock()
        {
            // Each instance locks at most once until Dispose clears the mutex.
            if (m_mutex != null)
            {
                throw new InvalidOperationException();
            }

            m_mutex = new Mutex(true, m_mutexName, out bool createdNew);
            m_locked = createdNew;
            return m_locked;
        }
    }
}
