using System.Configuration.Install;
using Microsoft.Win32;

namespace SelsaRen.Audit.Shared
{
    /// <summary>
    /// Disables and removes a Windows service by its name.
    /// </summary>
    public static class ServiceHelper
    {
        /// <summary>
        /// Sets the service's start type to Disabled (4).
        /// </summary>
        public static void DisableService(string serviceName)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + serviceName, true))
            {
                if (key != null)
                    key.SetValue("Start", 4, RegistryValueKind.DWord);
            }
        }

        public static void Uninstall(string serviceName)
        {
            using (var installer = new System.ServiceProcess.ServiceInstaller())
            {
                installer.ServiceName = serviceName;
                installer.Context = new InstallContext();
                installer.Uninstall(null);
            }
        }
    }
}
