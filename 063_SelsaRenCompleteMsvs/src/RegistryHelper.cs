using System;
using Microsoft.Win32;

namespace SelsaRen.Complete.Msvs
{
    /// <summary>
    /// Whether a program is installed, from the machine's uninstall entries (registry).
    /// </summary>
    internal static class RegistryHelper
    {
        private const string UNINSTALL_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        /// <summary>
        /// True when an uninstall entry's display name starts with the given name.
        /// </summary>
        internal static bool IsApplicationInstalled(string applicationName)
        {
            using (RegistryKey uninstallKey = Registry.LocalMachine.OpenSubKey(UNINSTALL_KEY))
            {
                if (uninstallKey == null)
                    return false;

                foreach (string subKeyName in uninstallKey.GetSubKeyNames())
                {
                    using (RegistryKey subKey = uninstallKey.OpenSubKey(subKeyName))
                    {
                        string displayName = subKey != null ? subKey.GetValue("DisplayName") as string : null;
                        if (displayName != null && displayName.StartsWith(applicationName, StringComparison.OrdinalIgnoreCase))
                            return true;
                    }
                }
            }

            return false;
        }
    }
}
