/*
 * Builds the log folder and file name from the host wrapper's IDE kind and version, then starts
 * the shared extensibility logger and writes three startup lines. Logger ties the other methods
 * together. It initializes with GetSettingsFolder and GetLogFileName before any Info call, then
 * logs the Windows product name, a readable host name with the host executable's product version,
 * and the add-in's name and version.
 */
using SelsaRen.Common.Extensibility;
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Logging;
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using EnvDTE;

namespace SelsaRen.Common.Extensibility
{
    /// <summary>
    /// Represents a class for wrapper logger.
    /// </summary>
    public static class WrapperLoggerHelper
    {
        /// <summary>
        /// Gets the log file name.
        /// </summary>
        /// <param name="wrapper">Wrapper for log file name retrieval. </param>
        /// <returns>Log file name.</returns>
        public static string GetLogFileName(Wrapper wrapper)
        {
            // version starts as the wrapper's own number and is replaced only for SSMS, so VS with
            // Version 16 gives "VS16.log".
            var version = wrapper.Version;

            // The comparisons go through ToString, so the enum name and decimal text must match
            // exactly. SSMS 2019 becomes "SSMS18.log", 2017 becomes "SSMS17.log" and 2011 becomes
            // "SSMS2012.log"; other SSMS numbers such as 2016 pass through as "SSMS2016.log".
            if (wrapper.IDE.ToString() == "SSMS")
            {
                if (wrapper.Version.ToString() == "2019")
                {
                    version = 18;
                }

                if (wrapper.Version.ToString() == "2017")
                {
                    version = 17;
                }

                if (wrapper.Version.ToString() == "2011")
                {
                    version = 2012;
                }
            }

            return $"{wrapper.IDE}{version}.log";
        }

        /// <summary>
        /// Gets the log file directory.
        /// </summary>
        /// <returns>Log file directory path.</returns>
        public static string GetSettingsFolder()
        {
            // The path is only composed, not created: a fixed two-level subfolder under the user's
            // LocalApplicationData folder.
            return Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                @"SelsaRen\SelsaRenAddinsLogs");
        }

        /// <summary>
        /// Gets the host name string for log file.
        /// </summary>
        /// <param name="wrapper">Wrapper used to get host name. </param>
        /// <returns>Host name.</returns>
        internal static string GetHostNameForLogFile(Wrapper wrapper)
        {
            // Maps internal version numbers to display labels that end in a space, so the "(" that
            // Logger appends follows after a gap: SSMS 2019 gives "SSMS 18 (". Unlisted versions
            // and other IDEs return the bare enum name with no trailing space.
            switch (wrapper.IDE)
            {
                case IDE.SSMS:
                    switch (wrapper.Version)
                    {
                        case 2011:
                            return string.Format(wrapper.IDE.ToString() + " 2012 ");
                        case 2014:
                            return string.Format(wrapper.IDE.ToString() + " 2014 ");
                        case 2016:
                            return string.Format(wrapper.IDE.ToString() + " 2016 ");
                        case 2017:
                            return string.Format(wrapper.IDE.ToString() + " 17 ");
                        // Both 2018 and 2019 map to the same " 18 " label.
                        case 2018:
                            return string.Format(wrapper.IDE.ToString() + " 18 ");
                        case 2019:
                            return string.Format(wrapper.IDE.ToString() + " 18 ");
                        default:
                            return wrapper.IDE.ToString();
                    }

                case IDE.VS:
                    switch (wrapper.Version)
                    {
                        // VS versions are keyed by major number, from 10 for 2010 up to 16 for
                        // 2019; 13 is not listed and falls to the default.
                        case 10:
                            return string.Format(wrapper.IDE.ToString() + " 2010 ");
                        case 11:
                            return string.Format(wrapper.IDE.ToString() + " 2012 ");
                        case 12:
                            return string.Format(wrapper.IDE.ToString() + " 2013 ");
                        case 14:
                            return string.Format(wrapper.IDE.ToString() + " 2015 ");
                        case 15:
                            return string.Format(wrapper.IDE.ToString() + " 2017 ");
                        case 16:
                            return string.Format(wrapper.IDE.ToString() + " 2019 ");
                        default:
                            return wrapper.IDE.ToString();
                    }
                default:
                    return wrapper.IDE.ToString();
            }
        }

        internal static void Logger(Wrapper wrapper)
        {
            // Initialize must run before the Info calls below so that they write to the folder and
            // file chosen from this wrapper.
            ExtensibilityLogger.Instance.Initialize(GetSettingsFolder(), GetLogFileName(wrapper), LoggingLevel.Info, 5242880);

            ExtensibilityLogger.Instance.Info("Windows version: " + GetWindowsVersion());
            // Dte is cast to EnvDTE's _DTE, whose FullName is the host executable's path;
            // FileVersionInfo reads that file's ProductVersion for the part in parentheses.
            ExtensibilityLogger.Instance.Info("Host application: " + GetHostNameForLogFile(wrapper) + "(" + FileVersionInfo.GetVersionInfo(((_DTE)wrapper.Dte).FullName).ProductVersion + ")");
            ExtensibilityLogger.Instance.Info($"Initializing addin: {Misc.ProductInfo.Instance.ProductName} {Misc.ProductInfo.Instance.Version}");
        }
        private static string GetWindowsVersion()
        {
            // Reads the ProductName value from the Windows NT CurrentVersion key under
            // HKEY_LOCAL_MACHINE and casts it to string.
            return (string)Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion").GetValue("ProductName");
        }
    }
}
