/*
 * Finds a Management Studio executable for a chosen editor version and launches it with connection
 * switches and a script file. Versions 2008 to 17 are found by scanning the Path environment
 * variable for ssms.exe in a folder whose text contains a version-specific subpath. Version 18
 * comes from a fixed install path or the registry, and 2005 uses the bare SqlWb.exe name.
 * OpenManagementStudio builds the argument string and tries to start the executable. If that
 * fails, it retries through a Path lookup, or else warns the user with a message built from the
 * version number and executable name.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using SelsaRen.Common.Db;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.Editor
{
    /// <summary>
    /// Helper class for opening scripts in SQL Server Management Studio
    /// </summary>
    public class Ssms
    {
        /// <summary>
        /// Returned as a bare name with no folder, so callers either join it to Path folders or
        /// rely on the process start to resolve it.
        /// </summary>
        private const string SSMS_2005_EXE = "SqlWb.exe";
        private const string SSMS_EXE = "ssms.exe";
        /// <summary>
        /// Checked first by GetSSMS18ExePath; the registry is only consulted when no file exists
        /// here.
        /// </summary>
        private const string SSMS18DEFAULTHPATH = @"C:\Program Files (x86)\Microsoft SQL Server Management Studio 18\Common7\IDE\ssms.exe";
        //looks for the path to the 18.0 executable in the registry
        private const string SSMS18REGISTRYPATH = @"Software\{0}Microsoft\AppEnv\15.0\Apps\ssms_15.0";
        
        /// <summary>
        /// Used to check for ssms executable file on a specific version
        /// </summary>
        public static string CheckSSMSExeWithSpecificPath(string pathPart)
        {
            // Path folders are split on semicolons and tested in order. The first folder that
            // holds ssms.exe and whose text contains pathPart wins. For example, with pathPart
            // 130\Tools\Binn\ManagementStudio, a folder ending in that text matches, while a 140
            // folder holding ssms.exe is skipped. The Contains match is case-sensitive.
            string strPath = System.Environment.GetEnvironmentVariables()["Path"] as string;
            if (strPath != null)
            {
                foreach (string strValue in strPath.Split(';'))
                {
                    if (File.Exists(strValue + @"\" + SSMS_EXE))
                    {
                        if (strValue.Contains(pathPart))
                        {
                            return Path.Combine(strValue, SSMS_EXE);
                        }
                    }
                }
            }
            // An empty result is what OpenManagementStudio treats as not found.
            return "";
        }

        /// <summary>
        /// Checks if SSMS exists on disk
        /// </summary>
        /// <returns></returns>
        public static bool CheckSsmsExists(EditorType version)
        {
            // For 2008 to 18 this is a full path or empty. For 2005 it is the bare SqlWb.exe name,
            // which File.Exists resolves against the current directory.
            string strSsmsExe = GetSSMSExe(version);
            if (File.Exists(strSsmsExe))
            {
                return true;
            }

            string strPathEnvVarValue = System.Environment.GetEnvironmentVariables()["Path"] as string;
            if (strPathEnvVarValue == null)
            {
                return false;
            }

            // Second chance: each Path folder is joined with the value from GetSSMSExe, which only
            // finds a file when that value is a bare file name.
            foreach (string strFolder in strPathEnvVarValue.Split(';'))
            {
                if (File.Exists(strFolder + @"\" + strSsmsExe))
                {
                    return true;
                }
            }
            return false;
        }

        public static void OpenManagementStudio(IWin32Window owner, IDatabaseInfo databaseInfo, string scriptPath, EditorType version)
        {
            // Empty means no matching executable was found for this version, so the user is warned
            // and nothing is started.
            string strSsmsExe = GetSSMSExe(version);

            if (String.IsNullOrEmpty(strSsmsExe))
            {
                MetroMessage.Warning(owner,
                    GetErrorMessageForSsmsExecutable(version),
                    MessageBoxButtons.OK);
                return;
            }

            // Example with a trusted connection to server srv, database Db and script C:\a.sql:
            // the arguments become  -S "srv" -d "Db" -E "C:\a.sql". Without databaseInfo only the
            // quoted script path is passed.
            StringBuilder sbArguments = new StringBuilder();
            if (databaseInfo != null)
            {
                //add server, database, login and password (if any)
                sbArguments.AppendFormat(" -S \"{0}\" -d \"{1}\" ",
                    EscapeQuotes(databaseInfo.ServerName),
                    EscapeQuotes(databaseInfo.DatabaseName));

                // Windows authentication takes precedence: -E is sent and Login and Password are
                // ignored. A password is passed with -P only for versions ordered before Ssms18 in
                // EditorType. For Ssms18, or when no password is set, only -U with the login is
                // sent.
                if (databaseInfo.TrustedConnection)
                {
                    sbArguments.Append("-E");
                }
                else if (!string.IsNullOrEmpty(databaseInfo.Password) && version < EditorType.Ssms18)
                {
                    //provide password and login
                    sbArguments.AppendFormat("-U \"{0}\" -P \"{1}\"",
                        EscapeQuotes(databaseInfo.Login),
                        EscapeQuotes(databaseInfo.Password));
                }
                else
                {
                    sbArguments.AppendFormat("-U \"{0}\"",
                        EscapeQuotes(databaseInfo.Login));
                }
            }
            //add script file
            sbArguments.AppendFormat(" \"{0}\"", scriptPath);
            
            try
            {
                // The executable is wrapped in quotes so a path with spaces stays one file name.
                System.Diagnostics.Process.Start("\"" + strSsmsExe + "\"", sbArguments.ToString());
            }
            catch (Exception)
            {
                // Fallback after a failed start: search Path for the first folder holding the
                // executable, else use the value itself, and start it only if that file exists. An
                // exception from this second start is not caught here and reaches the caller.
                string strSsmsPath = string.Empty;
                string strPathEnvVarValue = System.Environment.GetEnvironmentVariables()["Path"] as string;
                string strSsmsExePath;

                if (strPathEnvVarValue != null)
                {
                    foreach (string strFolder in strPathEnvVarValue.Split(';'))
                    {
                        strSsmsExePath = strFolder + @"\" + strSsmsExe;
                        if (File.Exists(strSsmsExePath))
                        {
                            strSsmsPath = strSsmsExePath;
                            break;
                        }
                    }
                }
                strSsmsExePath = strSsmsExe;
                if (strSsmsPath != string.Empty)
                {
                    strSsmsExePath = strSsmsPath;
                }

                if (File.Exists(strSsmsExePath))
                {
                    strSsmsExePath = "\"" + strSsmsExePath + "\"";
                    System.Diagnostics.Process.Start(strSsmsExePath, sbArguments.ToString());
                }
                else
                {
                    MetroMessage.Warning(owner,
                        GetErrorMessageForSsmsExecutable(version),
                        MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// Escapes double quotes so a value stays within its quoted command line argument
        /// </summary>
        private static string EscapeQuotes(string value)
        {
            // A null value stays null. Each double quote becomes a backslash plus a quote, so a"b
            // is sent as a\"b.
            return value?.Replace("\"", "\\\"");
        }

        /// <summary>
        /// Constructs <see cref="string"/> containing error message which will be shown if SSMS executable is missing
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        private static string GetErrorMessageForSsmsExecutable(EditorType version)
        {
            // The resource string gets the version number as its first argument and the executable
            // name as its second. Both are empty for an EditorType outside the Management Studio
            // cases.
            return string.Format(SelsaRen.Common.UI.Properties.GuiStrings.SsmsNotFound, GetSSMSVersionNumber(version), GetSSMSExeName(version));
        }

        /// <summary>
        /// Gets the path to SSMS 18.0 executable
        /// </summary>
        /// <returns>If not found <see cref="string.Empty"/></returns>
        private static string GetSSMS18ExePath()
        {
            if (File.Exists(SSMS18DEFAULTHPATH))
            {
                return SSMS18DEFAULTHPATH;
            }

            // On a 64-bit system the placeholder becomes WOW6432Node\, pointing the lookup at the
            // 32-bit registry branch; otherwise it is removed.
            string strSSMS18RegPath = string.Format(SSMS18REGISTRYPATH, Environment.Is64BitOperatingSystem ? @"WOW6432Node\" : string.Empty);
            try
            {
                RegistryKey regMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
                if (regMachine != null)
                {
                    RegistryKey key = regMachine.OpenSubKey(strSSMS18RegPath);

                    if (key != null)
                    {
                        // StubExePath holds the executable path. It is returned as stored, without
                        // checking that the file exists.
                        object regValue = key.GetValue("StubExePath");
                        
                        if (regValue != null)
                        {
                            return regValue.ToString();
                        }
                    }
                }

                return string.Empty;
            }
            catch (Exception)
            {
                // Any registry access failure is treated the same as a missing key.
                return string.Empty;
            }
        }

        /// <summary>
        /// Used to get Ssms executable name and path
        /// </summary>
        /// <returns>Returns executable name and path,if not found returns empty string</returns>
        private static string GetSSMSExe(EditorType version)
        {
            // Only Ssms2005 returns a bare name. 2008 to 17 search Path by their version
            // subfolder, 18 uses the default path or the registry, and any other EditorType, such
            // as External, gives an empty string.
            switch (version)
            {
                case EditorType.Ssms2005:
                    {
                        return SSMS_2005_EXE;
                    }
                case EditorType.Ssms2008:
                    {
                        return CheckSSMSExeWithSpecificPath(@"100\Tools\Binn");
                    }
                case EditorType.Ssms2012:
                    {
                        return CheckSSMSExeWithSpecificPath(@"110\Tools\Binn\ManagementStudio");
                    }
                case EditorType.Ssms2014:
                    {
                        return CheckSSMSExeWithSpecificPath(@"120\Tools\Binn\ManagementStudio");
                    }
                case EditorType.Ssms2016:
                    {
                        return CheckSSMSExeWithSpecificPath(@"130\Tools\Binn\ManagementStudio");
                    }
                case EditorType.Ssms17:
                    {
                        return CheckSSMSExeWithSpecificPath(@"140\Tools\Binn\ManagementStudio");
                    }
                case EditorType.Ssms18:
                    {
                        return GetSSMS18ExePath();
                    }

                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// Used to get Ssms executable name
        /// </summary>
        /// <returns>Returns executable name, if not found returns empty string</returns>
        private static string GetSSMSExeName(EditorType version)
        {
            // Unlike GetSSMSExe, this never touches the disk, so the error message can name the
            // executable even when it was not found.
            switch (version)
            {
                case EditorType.Ssms2005:
                    {
                        return SSMS_2005_EXE;
                    }
                case EditorType.Ssms2008:
                case EditorType.Ssms2012:
                case EditorType.Ssms2014:
                case EditorType.Ssms2016:
                case EditorType.Ssms17:
                case EditorType.Ssms18:
                    {
                        return SSMS_EXE;
                    }
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// Used to get Ssms version number
        /// </summary>
        /// <returns>Returns version number, if not found returns empty string</returns>
        private static string GetSSMSVersionNumber(EditorType version)
        {
            // Used only to build the not-found message.
            switch (version)
            {
                case EditorType.Ssms2005:
                    return "2005";
                case EditorType.Ssms2008:
                    return "2008";
                case EditorType.Ssms2012:
                    return "2012";
                case EditorType.Ssms2014:
                    return "2014";
                case EditorType.Ssms2016:
                    return "2016";
                case EditorType.Ssms17:
                    return "17";
                case EditorType.Ssms18:
                    return "18";
                default:
                    return string.Empty;
            }
        }
    }
}
