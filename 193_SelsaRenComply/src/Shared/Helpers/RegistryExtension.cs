using Microsoft.Win32;

namespace SelsaRen.Comply.Shared.Helpers
{
    /// <summary>
    /// Reads registry values from the 64-bit view, whatever the bitness of the process.
    /// </summary>
    public static class RegistryExtension
    {
        public const RegistryHive HKEY_LOCAL_MACHINE = RegistryHive.LocalMachine;

        /// <summary>
        /// Gets a value of a key as a string, or null when the key or the value does not exist.
        /// </summary>
        public static string GetRegKey(RegistryHive hive, string keyPath, string valueName)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, RegistryView.Registry64))
            using (RegistryKey key = baseKey.OpenSubKey(keyPath))
            {
                if (key == null)
                    return null;

                object value = key.GetValue(valueName);
                return value == null ? null : value.ToString();
            }
        }
    }
}
