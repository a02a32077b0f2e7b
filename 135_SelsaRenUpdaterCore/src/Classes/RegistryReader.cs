using System;
using Microsoft.Win32;

namespace SelsaRen.Common.Misc
{
    internal static class RegistryReader
    {
        private static readonly RegistryHive[] s_hives = { RegistryHive.LocalMachine, RegistryHive.CurrentUser };
        private static readonly RegistryView[] s_views = { RegistryView.Registry64, RegistryView.Registry32 };

        public static string GetRegValueAnyHiveAndBase(string keyPath, string valueName)
        {
            foreach (RegistryHive hive in s_hives)
            {
                foreach (RegistryView view in s_views)
                {
                    try
                    {
                        using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, view))
                        using (RegistryKey key = baseKey.OpenSubKey(keyPath))
                        {
                            object value = key?.GetValue(valueName);
                            if (value != null)
                                return value.ToString();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return null;
        }
    }
}
