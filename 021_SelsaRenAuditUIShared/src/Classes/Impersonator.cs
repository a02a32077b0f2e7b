/*
 * Logs on with a user name, domain and password and impersonates that account on the calling
 * thread until disposed. The constructor does all the work: it drops any current impersonation,
 * logs on, duplicates the token and starts impersonating. On failure it records the Win32 error
 * text in ErrorMessage instead of throwing. TestCredentials uses a short-lived instance to check
 * whether logon succeeds.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace SelsaRen.Audit.UI.Shared.Classes
{
	public class Impersonator : IDisposable
	{
		#region Dll Imports

		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool CloseHandle(IntPtr handle);

		[DllImport("advapi32.dll", EntryPoint = "DuplicateToken", CharSet = CharSet.Auto, SetLastError = true)]
		private extern static int DuplicateToken(IntPtr hToken, int impersonationLevel, ref IntPtr hNewToken);

		[DllImport("advapi32.dll", SetLastError = true)]
		private static extern int LogonUser(string lpszUserName,
			string lpszDomain,
			string lpszPassword,
			int dwLogonType,
			int dwLogonProvider,
			ref IntPtr phToken);

		[DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool RevertToSelf();

		const int LOGON32_LOGON_INTERACTIVE = 2;
		const int LOGON32_PROVIDER_DEFAULT = 0;

		#endregion

		WindowsImpersonationContext m_impersonationContext;

		public Impersonator(string userName, string domainName, string password)
		{
			ImpersonateValidUser(userName, domainName, password);
		}

		public static bool TestCredentials(string userName, string domainName, string password)
		{
			try
			{
				using (var creds = new Impersonator(userName, domainName, password))
				{
					// True only when every native step succeeded; any exception also counts as
					// invalid credentials.
					return string.IsNullOrEmpty(creds.ErrorMessage);
				}
			}
			catch
			{
				return false;
			}
		}

		public string ErrorMessage { get; private set; }

		public void Dispose()
		{
			UndoImpersonation();
		}

		/// <summary>
		/// Does nothing when impersonation never started, so disposing a failed instance is
		/// harmless.
		/// </summary>
		public void UndoImpersonation()
		{
			if (m_impersonationContext != null)
				m_impersonationContext.Undo();
		}

		void ImpersonateValidUser(string userName, string domain, string password)
		{
			WindowsIdentity tempWindowsIdentity = null;
			IntPtr token = IntPtr.Zero;
			IntPtr tokenDuplicate = IntPtr.Zero;

			try
			{
				// Returns the thread to the process identity first, so the logon is not made under
				// an earlier impersonation.
				if (RevertToSelf())
				{
					if (LogonUser(userName, domain, password, LOGON32_LOGON_INTERACTIVE,
						LOGON32_PROVIDER_DEFAULT, ref token) != 0)
					{
						if (DuplicateToken(token, LOGON32_LOGON_INTERACTIVE, ref tokenDuplicate) != 0)
						{
							tempWindowsIdentity = new WindowsIdentity(tokenDuplicate);
							m_impersonationContext = tempWindowsIdentity.Impersonate();
						}
						else
						{
							ErrorMessage = new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error()).Message;
						}
					}
					else
					{
						// LogonUser returned zero; its error code is read right away, before
						// another call can overwrite it.
						ErrorMessage = new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error()).Message;
					}
				}
				else
				{
					ErrorMessage = new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error()).Message;
				}

			}
			finally
			{
				// Handles are closed whether or not logon succeeded.
				if (token != IntPtr.Zero)
					CloseHandle(token);
				if (tokenDuplicate != IntPtr.Zero)
					CloseHandle(tokenDuplicate);
			}
		}
	}
}
