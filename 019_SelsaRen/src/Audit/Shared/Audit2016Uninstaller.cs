/*
 * Detects an older installation of the audit product and removes it. An installation counts as
 * present if the service executable is running or an uninstall string is registered. Removal then
 * runs in order: disable the service, kill both old executables, run the registered uninstaller
 * silently with a 45-second limit, remove the service and the uninstall key by hand, and delete
 * leftover folders. Every step catches and logs its own exceptions, so a failure in one step does
 * not stop the steps after it. The uninstaller's skin files are copied in before it runs and
 * deleted after it exits.
 */
using SelsaRen.Common.Logging;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace SelsaRen.Audit.Shared
{
    public static class Audit2016Uninstaller
    {
        #region Constant and Readonly Declarations

        private const string OLD_DISTRIBUTED_EXE = "SelsaRen.Audit.Processor.Distributed.Console.exe";
        private const string OLD_FOLDER_AUDITING = "Auditing";
        private const string OLD_FOLDER_CENTRAL = "Central";
        private const string OLD_FOLDER_BIN = "Bin";

        //old version
        private const string OLD_FOLDER_COMPANY = "SelsaRen";
        private const string OLD_FOLDER_DUMP = "Dump";
        private const string OLD_FOLDER_FAILED_SCRIPTS = "FailedScripts";
        private const string OLD_FOLDER_LOG = "LOG";
        private const string OLD_FOLDER_PRODUCT = "SelsaRenAudit";
        private const string OLD_FOLDER_TEMP = "Temp";

        private const string OLD_SERVICE_DISPLAY_NAME = "SelsaRen Audit";
        private const string OLD_SERVICE_EXE = "SelsaRen.Audit.Service.exe";
        private const string OLD_SERVICE_NAME = "SelsaRenAudit";
        /// <summary>
        /// The same key is held twice. Registry.LocalMachine.DeleteSubKeyTree needs the path
        /// relative to the hive, while Registry.GetValue needs the full path that starts with the
        /// root name.
        /// </summary>
        private const string UNINSTALL_BASE_REGISTRY_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\SelsaRen Audit_is1";
        private const string UNINSTALL_REGISTRY_KEY = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\SelsaRen Audit_is1";
        private const string UNINSTALL_REGISTRY_VALUE = "UninstallString";
        /// <summary>
        /// Milliseconds, as passed to Process.WaitForExit: 45000 ms is 45 seconds.
        /// </summary>
        private const int UNINSTALL_TIMEOUT = 45000;
        private const string VCL_SKIN_FOLDER = "VCLStylesSkin";

        #endregion Constant and Readonly Declarations

        #region Methods

        /// <summary>
        /// If OldVersionExist finds neither a running service process nor an uninstall string, the
        /// method returns without changing anything.
        /// </summary>
        public static void Uninstall()
        {
            if (!OldVersionExist())
            {
                return;
            }
            
            // stop & uninstall old service with UI
            DisableService();
            KillProcesses(OLD_SERVICE_EXE);
            KillProcesses(OLD_DISTRIBUTED_EXE);
            UninstallOldApp();
            RemoveManually();

            CleanupFolders();
        }

        /// <summary>
        /// Deletes the skin folder under LocalApplicationData, then tries the same path with
        /// "system32" replaced by "SysWOW64". The replace is case-sensitive and only changes paths
        /// that contain that exact text, such as a profile under Windows\system32. When there is no
        /// match, the second call finds the folder already gone and does nothing.
        /// </summary>
        private static void DeleteVCLStylesSkin()
        {
            // unnecessary, it's due to the old uninstaller
            try
            {
                var folderPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), VCL_SKIN_FOLDER);
                SafeDeleteFolder(folderPath);
                folderPath = folderPath.Replace("system32", "SysWOW64");
                SafeDeleteFolder(folderPath);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Copies into both the plain folder and the SysWOW64 variant, matching the two deletions
        /// in DeleteVCLStylesSkin.
        /// </summary>
        private static void CopyVCLStylesSkin()
        {
            CopyVCLStylesSkin(false);
            CopyVCLStylesSkin(true);
        }

        /// <summary>
        /// Copies Metro.vsf and VclStylesinno.dll from the executing assembly's folder, overwriting
        /// existing copies. Path.Combine with a single element returns that element unchanged. If
        /// the source files are missing, the first failing copy is logged and the remaining copies
        /// are skipped.
        /// </summary>
        private static void CopyVCLStylesSkin(bool force32bitRedirection)
        {
            // unnecessary, it's due to the old uninstaller
            try
            {
                var currentFolder = Path.Combine(new[] { Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) });
                var skin = Path.Combine(currentFolder, "Metro.vsf");
                var style = Path.Combine(currentFolder, "VclStylesinno.dll");
                var folderPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), VCL_SKIN_FOLDER);
                if (force32bitRedirection)
                {
                    folderPath = folderPath.Replace("system32", "SysWOW64");
                }
                var skinFile = Path.Combine(folderPath, "Metro.vsf");
                var styleFile = Path.Combine(folderPath, "VclStylesinno.dll");

                Logger.Info($"Creating Folder: {folderPath}");
                Directory.CreateDirectory(folderPath);

                Logger.Info($"Copying: {skin} -> {skinFile}");
                File.Copy(skin, skinFile, true);
                Logger.Info($"Copying: {style} -> {styleFile}");
                File.Copy(style, styleFile, true);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Only the Dump, LOG and FailedScripts folders inside each direct child are removed. For
        /// example, Central\X\LOG is deleted but Central\X stays. A missing instance folder is
        /// skipped silently.
        /// </summary>
        private static void CleanupInstanceFolder(string instanceFolder)
        {
            if (!Directory.Exists(instanceFolder))
            {
                return;
            }

            try
            {
                var folderInfo = new DirectoryInfo(instanceFolder);
                foreach (var subFolder in folderInfo.EnumerateDirectories())
                {
                    SafeDeleteFolder(Path.Combine(subFolder.FullName, OLD_FOLDER_DUMP));
                    SafeDeleteFolder(Path.Combine(subFolder.FullName, OLD_FOLDER_LOG));
                    SafeDeleteFolder(Path.Combine(subFolder.FullName, OLD_FOLDER_FAILED_SCRIPTS));
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// The product path is CommonApplicationData\SelsaRen\SelsaRenAudit, the same folder that
        /// AuditFileSystem.DefaultFolder resolves to. This method is public and can run without the
        /// rest of Uninstall.
        /// </summary>
        public static void CleanupFolders()
        {
            var productPath = Path.Combine(
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData),
                OLD_FOLDER_COMPANY, OLD_FOLDER_PRODUCT);
            // always remove Bin folder, Temp folder and all *.log files
            SafeDeleteFolder(Path.Combine(productPath, OLD_FOLDER_BIN));
            SafeDeleteFolder(Path.Combine(productPath, OLD_FOLDER_TEMP));
            // Deletes only *.log files at the top level of the product folder; subfolders are not
            // searched.
            DeleteLogFiles(productPath);

            CleanupInstanceFolder(Path.Combine(productPath, OLD_FOLDER_CENTRAL));
            CleanupInstanceFolder(Path.Combine(productPath, OLD_FOLDER_AUDITING));
        }

        /// <summary>
        /// If the folder does not exist, enumeration throws and the outer catch logs it. Each file
        /// is deleted in its own try, so one locked file does not stop the others.
        /// </summary>
        private static void DeleteLogFiles(string  folder)
        {
            try
            {
                var folderInfo = new DirectoryInfo(folder);
                foreach (var fi in folderInfo.EnumerateFiles("*.log"))
                {
                    try
                    {
                        fi.Delete();
                    }
                    catch (Exception exception)
                    {
                        Logger.Exception(exception);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        private static void DisableService()
        {
            try
            {
                ServiceHelper.DisableService(OLD_SERVICE_NAME);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// GetProcessesByName needs the name without its extension. The main module's file name is
        /// then compared case-insensitively with the full name, which drops processes with the same
        /// base name but a different file name. Reading MainModule can throw, for example when
        /// access is denied or the process has exited; such processes are logged and skipped. The
        /// method returns null only when enumeration itself fails, and an empty list when nothing
        /// matches.
        /// </summary>
        private static List<Process> GetRunningProcesses(string fullProcessName)
        {
            var processes = new List<Process>();
            try
            {
                foreach (var proc in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(fullProcessName)))
                {
                    try
                    {
                        if (string.Compare(Path.GetFileName(proc.MainModule.FileName), fullProcessName, StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            processes.Add(proc);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Exception(ex);
                    }
                }
                return processes;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return null;
            }
        }

        /// <summary>
        /// Registry.GetValue returns the supplied default, here null, both when the key is absent
        /// and when the value is absent, so both cases go through the first check. A value of any
        /// type other than string, such as a DWORD, is rejected.
        /// </summary>
        private static string GetUninstallPathFromRegistry()
        {
            try
            {
                object rk = Registry.GetValue(UNINSTALL_REGISTRY_KEY, UNINSTALL_REGISTRY_VALUE, null);
                if (rk == null)
                {
                    Logger.Warning("Couldn't access uninstall registry key");        
                    return null;
                }
                if (!(rk is string))
                {
                    Logger.Warning("Incorrect value of uninstall registry key");
                    return null;
                }
                return rk as string;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return null;
            }
        }

        /// <summary>
        /// A null list means the process lookup failed; an empty list kills nothing. Each Kill is
        /// in its own try, and the method does not wait for the processes to exit.
        /// </summary>
        private static void KillProcesses(string fullProcessName)
        {
            try
            {
                var prcs = GetRunningProcesses(fullProcessName);
                if (prcs == null)
                {
                    Logger.Warning($"Couldn't find process: {fullProcessName}");
                    return;
                }
                foreach (var proc in prcs)
                {
                    try
                    {
                        proc.Kill();
                    }
                    catch (Exception ex)
                    {
                        Logger.Exception(ex);
                    }
                }
            }
            catch (Exception ex1)
            {
                Logger.Exception(ex1);
            }
        }

        /// <summary>
        /// A running service process is checked first. A non-blank uninstall string alone also
        /// counts as an existing installation.
        /// </summary>
        private static bool OldVersionExist()
        {
            var processes = GetRunningProcesses(OLD_SERVICE_EXE);
            if ((processes != null) && (processes.Count > 0))
            {
                // there is a running app
                return true;
            }

            if (!string.IsNullOrWhiteSpace(GetUninstallPathFromRegistry()))
            {
                // unistaller exist
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs even after a successful uninstall. DeleteSubKeyTree(string) throws when the key no
        /// longer exists; that exception, like any error from the service removal, is caught and
        /// logged.
        /// </summary>
        private static void RemoveManually()
        {
            try
            {
                ServiceHelper.Uninstall(OLD_SERVICE_NAME); // unnecesary
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }

            // should exist due to the uninstall
            try
            {
                Registry.LocalMachine.DeleteSubKeyTree(UNINSTALL_BASE_REGISTRY_KEY);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Recursive delete; a missing folder is a no-op, and errors are logged rather than thrown.
        /// </summary>
        private static void SafeDeleteFolder(string folder)
        {
            try
            {
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// If the uninstall string cannot be read, FileName is null and Start throws. The exception
        /// is logged, and DeleteVCLStylesSkin is skipped because it is in the same try block.
        /// </summary>
        private static void UninstallOldApp()
        {
            try
            {
                CopyVCLStylesSkin();
                var uninstaller = GetUninstallPathFromRegistry();
                var process = new Process();
                process.StartInfo.FileName = uninstaller;
                // Asks the uninstaller to run without a user interface, a restart or message
                // boxes, and to write a log.
                process.StartInfo.Arguments = "/VERYSILENT /NORESTART /SUPPRESSMSGBOXES /LOG";
                process.StartInfo.UseShellExecute = false;
                process.Start();

                // On timeout the uninstaller process is killed and an error is logged. Execution
                // then continues to the skin cleanup and the later steps.
                if (!process.WaitForExit(UNINSTALL_TIMEOUT))
                {
                    process.Kill();
                    Logger.Error("Timeout exceeded while waiting for uninstall to complete.");
                }           
                DeleteVCLStylesSkin();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }
        #endregion Methods
    }
}
