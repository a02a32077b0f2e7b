using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Discovery.Helpers
{
    /// <summary>
    /// Runs the calling thread under a domain account, for the remote service scans
    /// </summary>
    internal static class LogonHelper
    {
        private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        private const int LOGON32_PROVIDER_WINNT50 = 3;

        [ThreadStatic]
        private static WindowsImpersonationContext s_context;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out IntPtr phToken);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        public static bool Impersonate(string user, string password, string domain)
        {
            UnImpersonate();
            try
            {
                if (!LogonUser(user, domain, password, LOGON32_LOGON_NEW_CREDENTIALS, LOGON32_PROVIDER_WINNT50, out IntPtr token))
                    return false;

                try
                {
                    s_context = WindowsIdentity.Impersonate(token);
                    return true;
                }
                finally
                {
                    CloseHandle(token);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }

        public static void UnImpersonate()
        {
            if (s_context == null)
                return;

            s_context.Undo();
            s_context.Dispose();
            s_context = null;
        }
    }
}
