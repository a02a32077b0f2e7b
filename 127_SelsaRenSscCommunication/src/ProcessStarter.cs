/*
 * Starts an executable and returns a Process for it, or null when starting fails. Without a
 * username it calls CreateProcess under the current identity. With one, RunAsUser logs the account
 * on with LogonUser, turns the token into a primary token with DuplicateTokenEx, and starts the
 * program with CreateProcessAsUser. The logon type follows ApplicationConfiguration.CheckGmsa, and
 * failures on the user path are logged with the Win32 error text.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using SelsaRen.Common.Logging;

namespace SelsaRen.Ssc.Communication
{
    public class ProcessStarter
    {
        /// <summary>
        /// Logon type and provider values for LogonUser, using the numbers Windows defines for
        /// them.
        /// </summary>
        private const int LOGON32_LOGON_INTERACTIVE = 2;
        private const int LOGON32_LOGON_NETWORK = 3;
        private const int LOGON32_LOGON_NETWORK_CLEARTEXT = 8;
        private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        private const int LOGON32_PROVIDER_DEFAULT = 0;
        private const int LOGON32_PROVIDER_WINNT50 = 3;
        /// <summary>
        /// Asks DuplicateTokenEx for every access right the caller is permitted on the new token.
        /// </summary>
        private const int MAXIMUM_ALLOWED = 0x2000000;

        [Flags]
        private enum CreationFlags
        {
            CREATE_SUSPENDED = 0x00000004,
            CREATE_NEW_CONSOLE = 0x00000010,
            CREATE_NEW_PROCESS_GROUP = 0x00000200,
            CREATE_UNICODE_ENVIRONMENT = 0x00000400,
            CREATE_SEPARATE_WOW_VDM = 0x00000800,
            CREATE_DEFAULT_ERROR_MODE = 0x04000000,
        }

        [Flags]
        private enum LogonFlags
        {
            LOGON_WITH_PROFILE = 0x00000001,
            LOGON_NETCREDENTIALS_ONLY = 0x00000002,
        }

        /// <summary>
        /// Filled by the create calls; hProcess and hThread are handles the caller must close.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct PROCESS_INFORMATION
        {
            public IntPtr hProcess;
            public IntPtr hThread;
            public int dwProcessId;
            public int dwThreadId;
        }

        /// <summary>
        /// nLength must hold the struct size before a call; a zero descriptor asks for default
        /// security.
        /// </summary>
        private struct SECURITY_ATTRIBUTES
        {
            public int nLength;
            public IntPtr lpSecurityDescriptor;
            public int bInheritHandle;
        }

        private enum SECURITY_IMPERSONATION_LEVEL
        {
            SecurityAnonymous,
            SecurityIdentification,
            SecurityImpersonation,
            SecurityDelegation
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct STARTUPINFO
        {
            public int cb;
            public string lpReserved;
            public string lpDesktop;
            public string lpTitle;
            public int dwX;
            public int dwY;
            public int dwXSize;
            public int dwYSize;
            public int dwXCountChars;
            public int dwYCountChars;
            public int dwFillAttribute;
            public int dwFlags;
            public short wShowWindow;
            public short cbReserved2;
            public IntPtr lpReserved2;
            public IntPtr hStdInput;
            public IntPtr hStdOutput;
            public IntPtr hStdError;
        }

        private enum TOKEN_TYPE
        {
            TokenPrimary = 1,
            TokenImpersonation = 2
        }

        /// <summary>
        /// SetLastError on these imports is what lets GetLastError read the failing call's Win32
        /// code afterwards.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool CloseHandle(IntPtr hHandle);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern bool CreateProcess(
            string lpApplicationName,
            string lpCommandLine,
            IntPtr lpProcessAttributes,
            IntPtr lpThreadAttributes,
            bool bInheritHandles,
            uint dwCreationFlags,
            IntPtr lpEnvironment,
            string lpCurrentDirectory,
            [In] ref STARTUPINFO lpStartupInfo,
            out PROCESS_INFORMATION lpProcessInformation);

        [DllImport("advapi32.dll", EntryPoint = "CreateProcessAsUser", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool CreateProcessAsUser(
            IntPtr hToken,
            string lpApplicationName,
            string lpCommandLine,
            ref SECURITY_ATTRIBUTES lpProcessAttributes,
            ref SECURITY_ATTRIBUTES lpThreadAttributes,
            bool bInheritHandles,
            uint dwCreationFlags,
            IntPtr lpEnvironment,
            string lpCurrentDirectory,
            ref STARTUPINFO lpStartupInfo,
            out PROCESS_INFORMATION lpProcessInformation);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern bool CreateProcessWithLogonW(
            String userName,
            String domain,
            String password,
            LogonFlags logonFlags,
            String applicationName,
            String commandLine,
            CreationFlags creationFlags,
            uint environment,
            String currentDirectory,
            ref STARTUPINFO startupInfo,
            out PROCESS_INFORMATION processInformation);


        [DllImport("advapi32.dll", EntryPoint = "DuplicateTokenEx", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool DuplicateTokenEx(
            IntPtr hExistingToken,
            uint dwDesiredAccess,
            ref SECURITY_ATTRIBUTES lpTokenAttributes,
            SECURITY_IMPERSONATION_LEVEL ImpersonationLevel,
            TOKEN_TYPE TokenType,
            out IntPtr phNewToken);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword,
                    int dwLogonType, int dwLogonProvider, out IntPtr phToken);

        
        public static Process StartProcess(string executablePath, string arguments,
            string username = null, string domain = null, string password = null)
        {
            // The path is quoted so spaces in it stay one token: C:\Program Files\App\svc.exe with
            // arguments -x becomes "C:\Program Files\App\svc.exe" -x. With a null application
            // name, Windows takes the program from this first token. The working directory is the
            // executable's folder.
            var applicationName = $"\"{executablePath}\" {arguments}";
            var currentDirectory = Path.GetDirectoryName(executablePath);

            var processInformation = new PROCESS_INFORMATION();
            var startupInfo = new STARTUPINFO();

            // A null or empty username runs the program under the calling process's own identity;
            // domain and password are then ignored.
            if (string.IsNullOrEmpty(username))
            {
                // Creation flags 0 and a null environment mean the child gets default creation
                // options and the caller's environment.
                if (CreateProcess(null, applicationName, IntPtr.Zero, IntPtr.Zero, false, 0, IntPtr.Zero,
                        currentDirectory, ref startupInfo, out processInformation))
                {
                    // The process ID from the native call becomes a managed Process; a failed call
                    // returns null without logging.
                    return Process.GetProcessById(processInformation.dwProcessId);
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return RunAsUser(executablePath, arguments, username, domain, password);
            }
        }

        /// <summary>
        /// For example, "svc$" with no password gives 9 (NEW_CREDENTIALS), while "svc" with a
        /// password gives 8 (NETWORK_CLEARTEXT).
        /// </summary>
        private static int GetLogonTypeFromArgs(string username, string password)
        {
            int logonType = ApplicationConfiguration.CheckGmsa(username, password) ? LOGON32_LOGON_NEW_CREDENTIALS : LOGON32_LOGON_NETWORK_CLEARTEXT;

            return logonType;
        }

        /// <summary>
        /// Must run right after the failing native call, before anything else resets the thread's
        /// last error. Returns "code - message", or only the code if building the message throws.
        /// </summary>
        private static string GetLastError()
        {
            var errorCode = Marshal.GetLastWin32Error();
            var errorMessage = errorCode.ToString();

            try
            {
                errorMessage = $"{errorCode} - {new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error()).Message}";
            }
            catch
            {
            }

            return errorMessage;
        }

        private static Process RunAsUser(string executablePath, string arguments,
            string username = null, string domain = null, string password = null)
        {
            IntPtr userHandle;
            var logonType = GetLogonTypeFromArgs(username, password);

            if (false == LogonUser(username, domain, password, logonType, LOGON32_PROVIDER_WINNT50, out userHandle))
            {
                Logger.Error("Logon failed for user {0}\\{1}. Error: {2}", domain, username, GetLastError());
                return null;
            }

            SECURITY_ATTRIBUTES processAttributes = new SECURITY_ATTRIBUTES();
            processAttributes.nLength = Marshal.SizeOf(processAttributes);
            IntPtr newUserHandle;

            // CreateProcessAsUser needs a primary token, so the logon token is duplicated as
            // TokenPrimary with maximum allowed access.
            if (false == DuplicateTokenEx(userHandle, MAXIMUM_ALLOWED, ref processAttributes, SECURITY_IMPERSONATION_LEVEL.SecurityIdentification,
                TOKEN_TYPE.TokenPrimary,
                out newUserHandle))
            {
                Logger.Error("DuplicateTokenEx failed: {0}", GetLastError());
                return null;
            }
            // From here on, both token handles are closed in the finally block, whether creation
            // succeeds, fails or throws.
            try
            {
                string app = $"\"{executablePath}\" {arguments}";
                var currentDirectory = Path.GetDirectoryName(executablePath);

                PROCESS_INFORMATION processInformation;
                STARTUPINFO startupInfo = new STARTUPINFO();

                SECURITY_ATTRIBUTES newProcessAttributes = new SECURITY_ATTRIBUTES();
                SECURITY_ATTRIBUTES threadAttributes = new SECURITY_ATTRIBUTES();
                newProcessAttributes.nLength = Marshal.SizeOf(newProcessAttributes);
                threadAttributes.nLength = Marshal.SizeOf(threadAttributes);

                // Uses a null application name, no inherited handles, flags 0 and a null
                // environment, as the CreateProcess path does, but under the duplicated token.
                if (false == CreateProcessAsUser(newUserHandle, null, app, ref newProcessAttributes, ref threadAttributes, false, 0,
                    IntPtr.Zero, currentDirectory, ref startupInfo, out processInformation))
                {
                    Logger.Error("CreateProcessAsUser failed: {0}", GetLastError());
                    return null;
                }

                // The native handles are released because GetProcessById opens its own handle to
                // the process.
                CloseHandle(processInformation.hProcess);
                CloseHandle(processInformation.hThread);

                return Process.GetProcessById(processInformation.dwProcessId);
            }
            finally
            {
                CloseHandle(userHandle);
                CloseHandle(newUserHandle);
            }
        }
    }
}
