/*
 * Provides cross-process exclusion through the named mutex APPLICATION_MUTEX. The constructor
 * opens or creates the mutex, grants everyone full control on it, and waits to acquire it,
 * throwing TimeoutException when the wait runs out. Dispose releases the mutex only if it was
 * acquired, so the object belongs in a using block around the guarded work.
 */
using System;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace SelsaRen.Comply.Shared.Helpers
{
    public class MutexLocker : IDisposable
    {
        public const string APPLICATION_MUTEX = "SelsaRenAudit";

        private bool m_hasHandle;
        private Mutex m_mutex;

        public MutexLocker(int timeOut = 2000)
        {
            // A negative timeout is clamped to zero, which makes WaitOne try once without waiting.
            if (timeOut < 0)
            {
                timeOut = 0;
            }

            m_mutex = new Mutex(false, APPLICATION_MUTEX);

            MutexAccessRule rule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                                                       MutexRights.FullControl, AccessControlType.Allow);
            MutexSecurity securitySettings = new MutexSecurity();
            securitySettings.AddAccessRule(rule);

            m_mutex.SetAccessControl(securitySettings);

            try
            {
                m_hasHandle = m_mutex.WaitOne(timeOut, false);
                if (!m_hasHandle)
                {
                    throw new TimeoutException("Timeout waiting for exclusive access on SingleInstance");
                }
            }
            catch (AbandonedMutexException)
            {
                // An abandoned mutex still passes ownership to this thread, so it is treated as
                // acquired.
                m_hasHandle = true;
            }

        }

        public void Dispose()
        {
            if (m_mutex != null)
            {
                if (m_hasHandle)
                {
                    m_mutex.ReleaseMutex();
                }

                m_mutex.Dispose();
            }
        }
    }
}
