// The operating system details the package logs, as 161's package has them (internal there).
using System;
using Microsoft.Win32;

namespace SelsaRen.SourceControl.Ssms.VSPackagesFiles
{
    /// <summary>
    /// The operating system details the package writes to its log at start
    /// </summary>
    internal static class OSVersionInfo
    {
        private const string CURRENT_VERSION_KEY = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";

        internal enum SoftwareArchitecture
        {
            Bit32,
            Bit64
        }

        public static string VersionString => Environment.OSVersion.VersionString;

        public static string Name => ReadCurrentVersion("ProductName") ?? Environment.OSVersion.Platform.ToString();

        public static string Edition => ReadCurrentVersion("EditionID");

        public static string ServicePack => string.IsNullOrEmpty(Environment.OSVersion.ServicePack) ? null : Environment.OSVersion.ServicePack;

        public static SoftwareArchitecture OSBits => Environment.Is64BitOperatingSystem ? SoftwareArchitecture.Bit64 : SoftwareArchitecture.Bit32;

        public static SoftwareArchitecture ProcessorBits => Environment.Is64BitOperatingSystem || Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432") != null
            ? SoftwareArchitecture.Bit64
            : SoftwareArchitecture.Bit32;

        private static string ReadCurrentVersion(string name)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(CURRENT_VERSION_KEY))
                {
                    return key == null ? null : key.GetValue(name) as string;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
