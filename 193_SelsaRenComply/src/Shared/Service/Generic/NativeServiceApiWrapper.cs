using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace SelsaRen.Comply.Shared.Service.Generic
{
    /// <summary>
    /// Creates and deletes Windows services through the service control manager (advapi32).
    /// </summary>
    public static class NativeServiceApiWrapper
    {
        private const uint SC_MANAGER_ALL_ACCESS = 0xF003F;
        private const uint SERVICE_ALL_ACCESS = 0xF01FF;
        private const uint SERVICE_WIN32_OWN_PROCESS = 0x10;
        private const uint SERVICE_AUTO_START = 0x2;
        private const uint SERVICE_ERROR_NORMAL = 0x1;
        private const uint DELETE = 0x10000;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr OpenSCManager(string machineName, string databaseName, uint desiredAccess);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr CreateService(IntPtr scManager, string serviceName, string displayName, uint desiredAccess, uint serviceType,
            uint startType, uint errorControl, string binaryPathName, string loadOrderGroup, IntPtr tagId, string dependencies,
            string serviceStartName, string password);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr OpenService(IntPtr scManager, string serviceName, uint desiredAccess);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool DeleteService(IntPtr service);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool CloseServiceHandle(IntPtr handle);

        /// <summary>
        /// Installs an automatically started service running the given command line under the given account
        /// (a null username runs it as LocalSystem).
        /// </summary>
        public static void Install(string serviceName, string displayName, string binaryPath, string username, string password)
        {
            IntPtr manager = OpenSCManager(null, null, SC_MANAGER_ALL_ACCESS);
            if (manager == IntPtr.Zero)
                throw new Win32Exception(Marshal.GetLastWin32Error());
            try
            {
                IntPtr service = CreateService(manager, serviceName, displayName, SERVICE_ALL_ACCESS, SERVICE_WIN32_OWN_PROCESS,
                    SERVICE_AUTO_START, SERVICE_ERROR_NORMAL, binaryPath, null, IntPtr.Zero, null, username, password);
                if (service == IntPtr.Zero)
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                CloseServiceHandle(service);
            }
            finally
            {
                CloseServiceHandle(manager);
            }
        }

        /// <summary>
        /// Marks the service for deletion.
        /// </summary>
        public static void Uninstall(string serviceName)
        {
            IntPtr manager = OpenSCManager(null, null, SC_MANAGER_ALL_ACCESS);
            if (manager == IntPtr.Zero)
                throw new Win32Exception(Marshal.GetLastWin32Error());
            try
            {
                IntPtr service = OpenService(manager, serviceName, DELETE);
                if (service == IntPtr.Zero)
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                try
                {
                    if (!DeleteService(service))
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                }
                finally
                {
                    CloseServiceHandle(service);
                }
            }
            finally
            {
                CloseServiceHandle(manager);
            }
        }
    }
}
