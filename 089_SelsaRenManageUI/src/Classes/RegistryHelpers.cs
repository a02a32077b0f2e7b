// Used by the Mask and Job hand-offs: finds an installed program by its display name in the
// uninstall keys of the registry, its version and its install folder.
using System;
using Microsoft.Win32;

namespace SelsaRen.Manage.UI.Classes
{
    public static class RegistryHelpers
    {
        private const string UNINSTALL_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        public static bool IsSoftwareInstalled(string displayName)
        {
            return FindValue(displayName, "DisplayName") != null;
        }

        /// <summary>
        /// True when the installed version is the given one or later.
        /// </summary>
        public static bool IsVersionOk(string displayName, string minimumVersion)
        {
            Version installed;
            return Version.TryParse(FindValue(displayName, "DisplayVersion"), out installed) && installed >= Version.Parse(minimumVersion);
        }

        public static string GetInstalledApplicationPath(string displayName)
        {
            return FindValue(displayName, "InstallLocation");
        }

        private static string FindValue(string displayName, string valueName)
        {
            foreach (RegistryView view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
            {
                using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                using (RegistryKey uninstall = baseKey.OpenSubKey(UNINSTALL_KEY))
                {
                    if (uninstall == null)
                        continue;
                    foreach (string name in uninstall.GetSubKeyNames())
                    {
                        using (RegistryKey program = uninstall.OpenSubKey(name))
                        {
                            if (program?.GetValue("DisplayName") as string == displayName)
                                return program.GetValue(valueName) as string;
                        }
                    }
                }
            }
            return null;
        }
    }
}
