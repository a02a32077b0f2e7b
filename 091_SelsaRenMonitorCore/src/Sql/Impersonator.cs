/*
 * Impersonates a Windows account on the calling thread for the lifetime of an instance: the
 * credential constructor or InitializeImpersonation logs the account on through the Win32 API,
 * duplicates its token and starts impersonating it, and Dispose or UndoImpersonation ends it. The
 * saved impersonation context is the only state linking the start and end of impersonation.
 * TestCredentials reuses this start-then-dispose sequence to check credentials without keeping the
 * impersonation.
 */
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.ComponentModel;
using System;

namespace SelsaRen.Monitor.Core.Sql
{
    public class Impersonator : IDisposable
    {
        #region Fields

        private const int LOGON32_LOGON_INTERACTIVE = 2;
        private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        private const int LOGON32_PROVIDER_DEFAULT = 0;

        /// <summary>
        /// Set only after impersonation has started, so null means there is nothing to undo.
        /// </summary>
        WindowsImpersonationContext m_impersonationContext = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Does not do impersonation at all
        /// </summary>
        public Impersonator() { }

        /// <summary>
        /// Creates an instance of impersonated user given username, domain and password
        /// </summary>
        public Impersonator(string userName, string domainName, string password)
        {
            // Failures come out of the constructor as a Win32Exception built from the last Win32
            // error code.
            ImpersonateValidUser(userName, domainName, password);
        }
        #endregion

        #region Windows API functions

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern bool CloseHandle(IntPtr handle);

        // Test relogon capability for the user
        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern int LogonUser(
            string lpszUserName,
            string lpszDomain,
            string lpszPassword,
            int dwLogonType,
            int dwLogonProvider,
            ref IntPtr phToken);

        // Ends any impersonation of the calling thread
        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool RevertToSelf();

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int DuplicateToken(IntPtr hToken,
            int impersonationLevel,
            ref IntPtr hNewToken);

        #endregion

        #region Methods

        /// <summary>
        /// Checks if given username, domain and password can impersonate the user
        /// </summary>
        public static bool TestCredentials(string userName, string domainName, string password)
        {
            try
            {
                // The empty block starts impersonation and undoes it right away through Dispose;
                // only whether construction throws matters.
                using (new Impersonator(userName, domainName, password))
                {
                }
                return true;
            }
            catch
            {
                // Any exception counts as bad credentials, including one from a failed revert or
                // token duplication.
                return false;
            }
        }

        /// <summary>
        /// Call this if you want to undo impersonation
        /// </summary>
        public virtual void Dispose()
        {
            UndoImpersonation();
        }

        /// <summary>
        /// Impersonates the user given with the username, domain and password
        /// </summary>
        public void InitializeImpersonation(LoginInfo info)
        {
            // A null info or an empty username or password makes this do nothing, leaving the
            // thread unimpersonated; an empty or null domain is still passed on.
            if (info != null && !string.IsNullOrEmpty(info.Username) && !string.IsNullOrEmpty(info.Password))
                ImpersonateValidUser(
                    userName: info.Username,
                    domain: info.Domain,
                    password: info.Password);
        }

        /// <summary>
        /// Cancels impersonation
        /// </summary>
        public void UndoImpersonation()
        {
            if (m_impersonationContext != null)
                m_impersonationContext.Undo();
        }

        /// <summary>
        /// Impersonates valid user
        /// </summary>
        void ImpersonateValidUser(string userName, string domain, string password)
        {
            WindowsIdentity tempWindowsIdentity = null;
            IntPtr token = IntPtr.Zero;
            IntPtr tokenDuplicate = IntPtr.Zero;

            try
            {
                // Ends any impersonation already on the thread so the logon runs under the process
                // identity.
                if (RevertToSelf())
                {
                    // The new-credentials logon type uses the supplied account for outbound
                    // network access while local access keeps the current identity.
                    if (LogonUser(userName, domain, password, LOGON32_LOGON_NEW_CREDENTIALS, LOGON32_PROVIDER_DEFAULT, ref token) != 0)
                    {
                        if (DuplicateToken(token, 2, ref tokenDuplicate) != 0)
                        {
                            tempWindowsIdentity = new WindowsIdentity(tokenDuplicate);
                            // The context is kept so UndoImpersonation can later return the thread
                            // to its earlier identity.
                            m_impersonationContext = tempWindowsIdentity.Impersonate();
                        }
                        else
                            throw new Win32Exception(Marshal.GetLastWin32Error());
                    }
                    else
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                }
                else
                    throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            finally
            {
                // Runs on both success and failure, so neither raw token handle outlives this
                // method; impersonation continues through the saved context.
                if (token != IntPtr.Zero)
                    CloseHandle(token);
                if (tokenDuplicate != IntPtr.Zero)
                    CloseHandle(tokenDuplicate);
            }
        }
        #endregion
    }
}
