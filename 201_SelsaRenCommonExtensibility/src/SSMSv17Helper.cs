/*
 * Finds the SQL Server Management Studio 17 install folder. It first reads the StubExePath value
 * from the app's registry key under HKLM and cuts the file name off it. Only when that key or
 * value is missing does it check a fixed default folder. Any exception is logged and the result
 * becomes null, so callers get either a path or null and never an exception.
 */
using System;
using System.IO;
using Microsoft.Win32;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Extensibility
{
    /// <summary>
    /// A class for check if SSMSv17 is installed and return it`s install location
    /// </summary>
    internal class SSMSv17Helper
    {
        /// <summary>
        /// Get SSMSv17 Install location
        /// </summary>
        /// <returns>Returns SSMSv17 Install location string</returns>
        public static string GetSSMSv17InstallPath()
        {
            try
            {
                Logger.Info("Searching SSMSv17 install location...");
                string dirInCLSID = @"C:\Program Files (x86)\Microsoft SQL Server\140\Tools\Binn\ManagementStudio";

                // On a 64-bit OS the key is read under WOW6432Node, the registry branch that holds
                // 32-bit application entries; on a 32-bit OS no prefix is added.
                string IDEPathRegConfig = String.Format(@"Software\{0}Microsoft\AppEnv\14.0\Apps\ssms_14.0", 
                    Environment.Is64BitOperatingSystem ? @"WOW6432Node\" : String.Empty);

                object result = null;

                RegistryKey regUserKey = null;
                RegistryKey ssmsRegConfigKey = null;

                regUserKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);

                if (regUserKey != null)
                {
                    ssmsRegConfigKey = regUserKey.OpenSubKey(IDEPathRegConfig);

                    if (ssmsRegConfigKey != null)
                    {
                        result = ssmsRegConfigKey.GetValue("StubExePath");

                        if (result != null)
                        {
                            string temp = result.ToString();

                            // Drops the last 8 characters of the stored path, so a 40-character
                            // value yields its first 32. A value shorter than 8 characters throws
                            // here, which ends in the catch and gives null.
                            return temp.Remove(temp.Length - 8, 8);
                        }
                        else
                        {
                            Logger.Info("ssmsInstallLocation null");
                        }
                    }
                    else
                    {
                        Logger.Info("ssmsRegConfigKey null");
                    }
                }
                else
                {
                    Logger.Info("RegUserKey null");
                }

                // Reached only after one of the registry steps came back empty. The default folder
                // is then returned only if it exists on disk.
                if (ssmsRegConfigKey == null || result == null)
                {
                    if (Directory.Exists(dirInCLSID))
                    {
                        Logger.Info("Default SSMS install directory exist!");

                        return dirInCLSID;
                    }
                    else
                    {
                        Logger.Info("Default SSMS install directory doesn`t exist!!");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("GetHostInstallLocation - SSMSv17, " + ex.ToString());
            }
            return null;
        }
    }
}
