using System;
using System.Runtime.InteropServices;

namespace SelsaRen.Defrag.UI.Helpers
{
	/// <summary>
	/// Checks a Windows account's password (the account the agent service is to run under).
	/// </summary>
	public static class UserValidation
	{
		private const int LOGON32_LOGON_NETWORK = 3;
		private const int LOGON32_PROVIDER_DEFAULT = 0;

		[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
		private static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out IntPtr phToken);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool CloseHandle(IntPtr handle);

		/// <summary>True when Windows logs the account on; otherwise lastError holds the Windows error code.</summary>
		public static bool ValidateUserLogon(string userName, string password, string domain, out int lastError)
		{
			lastError = 0;
			if (!LogonUser(userName, domain, password, LOGON32_LOGON_NETWORK, LOGON32_PROVIDER_DEFAULT, out IntPtr token))
			{
				lastError = Marshal.GetLastWin32Error();
				return false;
			}
			CloseHandle(token);
			return true;
		}
	}
}
