/*
 * Runs the test batch scripts, copies the running binaries into the version-specific program
 * folder, saves the installer log and starts a silent uninstall for installer tests. Scripts are
 * looked up in a CommandLineInterface\Test folder beside the executing assembly and started
 * through the shell, and the caller blocks until each one exits. CopyToProgramData stops the
 * service and processor consoles, deletes the destination folder and then copies the source tree
 * recursively, skipping .tmp files. Failures are logged through LogHelper and rethrown to the
 * caller.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using SelsaRen.Common.Misc;
using SelsaRen.Comply.Installer.CommandLineInterface;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Service;

namespace SelsaRen.Comply.Installer.CommandLineInterface.Test
{
    public class TestSetupHelper
    {
        /// <summary>
        /// Runs Uninstall.bat from the test script folder and blocks until it exits.
        /// </summary>
        public static void UninstallBySetupAndClean()
        {
            ExecuteScriptAndWait("Uninstall.bat");
        }

        /// <summary>
        /// Runs Clean.bat from the test script folder and blocks until it exits.
        /// </summary>
        public static void Clean()
        {
            ExecuteScriptAndWait("Clean.bat");
        }

        private static void ExecuteScriptAndWait(string script)
        {
            // Scripts are resolved relative to the executing assembly's folder, so they must be
            // deployed under CommandLineInterface\Test next to the binaries.
            string dir = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "CommandLineInterface\\Test");
            string scriptPath = Path.Combine(dir, script);
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(scriptPath);
                // Shell execution lets the .bat file be started through its file association, and
                // the working directory set to the script folder makes relative paths inside the
                // script resolve there.
                startInfo.UseShellExecute = true;
                startInfo.WorkingDirectory = dir;

                Process process = Process.Start(startInfo);
                // Blocks the caller until the script process ends; the exit code is not read.
                process.WaitForExit();
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, @"Error executing script ""{0}""", scriptPath);
                // Rethrows after logging so the caller still sees the original exception.
                throw;
            }
        }


        public static void CopyToProgramData(bool isFromServiceConsole = false)
        {
            try
            {
                LogHelper.Log("Copying bin files to version specific directory for version:", ProductInfo.Instance.Version);
                LogHelper.Log("Stopping service");
                // The service and processor consoles are stopped before the destination folder is
                // deleted and rewritten.
                ServiceInstaller.StopServiceAndWaitForExit(0);
                ServiceInstaller.StopProcessorConsoles();

                string sourceBinFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // Drops the last path segment, e.g. C:\app\bin\Console becomes C:\app\bin, so the
                // parent of the assembly folder is copied.
                if (isFromServiceConsole)  // go up one directory
                {
                    var folders = sourceBinFolder.Split(Path.DirectorySeparatorChar);
                    sourceBinFolder = String.Join(Path.DirectorySeparatorChar.ToString(), folders.Take(folders.Count() - 1).ToArray());
                }
                string destBinFolder = ComplyFileSystem.GetVersionSpecificBinFolder();

                LogHelper.Log("Source directory:", sourceBinFolder);
                LogHelper.Log("Version specific directory:", destBinFolder);

                if (Directory.Exists(destBinFolder))
                {
                    LogHelper.Log("Deleting old files.");
                    // Deletes recursively so the copy starts from an empty folder; the copy below
                    // does not overwrite, so any file left over would make it throw.
                    Directory.Delete(destBinFolder, true);
                }
            
                LogHelper.Log("Copying files.");
                DirectoryCopyExcludingTmpFiles(sourceBinFolder, destBinFolder, true);
                LogHelper.Log("Done");
            }
            catch(Exception ex)
            {
                LogHelper.Log(ex, "Error copying files to version specific directory in ProgramData.");
                throw;
            }
        }

        // Copy files in a folder skipping the .tmp files (so log doesn't get copied at this point)
        private static void DirectoryCopyExcludingTmpFiles(string sourceDirName, string destDirName, bool copySubDirs)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);
            }

            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            // Files ending in .tmp are skipped; all other files are copied with overwrite
            // disabled, so an existing file at the target path throws IOException.
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                if (file.Extension != ".tmp")
                {
                    file.CopyTo(temppath, false);
                }
            }

            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    // Recurses with the same flag, so the whole subtree is copied with the same
                    // .tmp filter.
                    DirectoryCopyExcludingTmpFiles(subdir.FullName, temppath, copySubDirs);
                }
            }
        }

        // Copy the log file to a fixed location so that testing scripts have a stable path
        // to look at it later to verify correct results.
        internal static void PreserveLogFile()
        {
            string logContents = File.ReadAllText(Path.Combine(Common.Logging.Logger.LogFolder, Common.Logging.Logger.LogFileName));
            var destFolder = @"c:\temp\InstallerLogs";
            if( !Directory.Exists(destFolder))
            {
                Directory.CreateDirectory(destFolder);
            }
            // Appends instead of overwriting, so repeated runs accumulate log text in the same
            // file under the fixed folder.
            File.AppendAllText(Path.Combine( destFolder, Path.GetFileName(Path.Combine(Common.Logging.Logger.LogFolder, Common.Logging.Logger.LogFileName))), logContents);
        }

        // Need to do unistall after a failed install since setup just leaves the install directory
        // when an install fails.
        internal static void UninstallbyInstaller()
        {
            // Splits the command string into arguments and runs the installer console entry point
            // in-process as a silent uninstall.
            string[] args = StringHelper.CommandLineToArgs("Uninstall --IsSilent");
            ProductInstallerConsole.Main(args);
        }
    }

    
   
}
