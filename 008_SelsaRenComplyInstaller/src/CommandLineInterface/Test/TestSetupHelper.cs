using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using SelsaRen.Comply.Shared.Service;
using System.Linq;

namespace SelsaRen.Comply.Installer.CommandLineInterface.Test
{
    /// <summary>
    /// Test helpers that run setup scripts and lay out built files in the version-specific bin
    /// folder.
    /// </summary>
    public class TestSetupHelper
    {
        public static void UninstallBySetupAndClean()
        {
            ExecuteScriptAndWait("Uninstall.bat");
        }

        public static void Clean()
        {
            ExecuteScriptAndWait("Clean.bat");
        }

        /// <summary>
        /// Scripts are looked up in CommandLineInterface\Test beside the test assembly and run from
        /// there; the call blocks until the script exits.
        /// </summary>
        private static void ExecuteScriptAndWait(string script)
        {
            string directory = Path.Combine(
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                @"CommandLineInterface\Test");

            var scriptPath = Path.Combine(directory, script);

            try
            {
                var info = new ProcessStartInfo(scriptPath);
                info.UseShellExecute = true;
                info.WorkingDirectory = directory;

                var p = Process.Start(info);
                p.WaitForExit();
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, "Error executing script \"{0}\"", scriptPath);
                // Rethrown after logging so the test fails instead of going on with a half-done
                // setup.
                throw;
            }
        }


        /// <summary>
        /// The service and processor consoles are stopped first so that the old files are not
        /// locked when the folder is deleted.
        /// </summary>
        public static void CopyToProgramData(bool isFromServiceConsole = false)
        {
            try
            {
                LogHelper.Log("Copying bin files to version specific directory for version:", Constants.VersionString);
                
                LogHelper.Log("Stopping service");
                if (SelsaRen.Comply.Shared.Service.ServiceInstaller.IsComplyServiceInstalled())
                {
                    SelsaRen.Comply.Shared.Service.ServiceInstaller.StopServiceAndWaitForExit(0);
                }
                SelsaRen.Comply.Shared.Service.ServiceInstaller.StopProcessorConsoles();

                var currentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // Some of the tests are launched from SelsaRen Audit service console, and their source directory is different
                // so we need to adjust it.
                if (isFromServiceConsole)
                {
                    // Drops the last path segment, e.g. "C:\build\bin\Tests" becomes
                    // "C:\build\bin".
                    var directories = currentDirectory.Split(Path.DirectorySeparatorChar);
                    currentDirectory = String.Join(Path.DirectorySeparatorChar.ToString(),
                                                   directories.Take(directories.Count() - 1).ToArray());
                }

                var targetDirectory = ComplyFileSystem.GetVersionSpecificBinFolder();

                LogHelper.Log("Source directory:", currentDirectory);
                LogHelper.Log("Version specific directory:", targetDirectory);

                if (Directory.Exists(targetDirectory))
                {
                    LogHelper.Log("Deleting old files.");
                    // The target is removed first because CopyTo is called with overwrite set to
                    // false and would throw on any file left in place.
                    Directory.Delete(targetDirectory, true);
                }

                LogHelper.Log("Copying files.");
                DirectoryCopyExcludingTmpFiles(currentDirectory, targetDirectory, true, isFromServiceConsole);

                LogHelper.Log("Done");
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, "Error copying files to version specific directory in ProgramData.");
                throw;
            }
        }

        private static void DirectoryCopyExcludingTmpFiles(string sourceDirName, string destDirName, bool copySubDirs, bool isFromServiceConsole = false)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            DirectoryInfo[] dirs = dir.GetDirectories();


            // The exclusion applies only at the top level; recursive calls pass no flag, so deeper
            // folders with these names are still copied.
            if (isFromServiceConsole)
            {
                // NOTE: These folders don't contain binaries that we need in other directories,
                //       and since it takes a lot of time to copy them, we can save that time by ignoring this setup files
                //       when copying files to version-specific ProgramData directory.
                var excludeDirs = new[] {"BeforeAfter", "Service", "Trigger", "Resources", "UpgradeFrom2014", "WebConsole" };
                dirs = dirs.Where(d => !excludeDirs.Contains(d.Name)).ToArray();
            }

            // If the source directory does not exist, throw an exception.
            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException("Source directory does not exist or could not be found: " + sourceDirName);
            }

            // If the destination directory does not exist, create it.
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }


            // Get the file contents of the directory to copy.
            FileInfo[] files = dir.GetFiles();

            foreach (FileInfo file in files)
            {
                // Create the path to the new copy of the file.
                string temppath = Path.Combine(destDirName, file.Name);

                // Exclude temporary files.
                if (file.Extension != ".tmp")
                {
                    // Copy the file.
                    file.CopyTo(temppath, false);
                }

            }

            // If copySubDirs is true, copy the subdirectories.
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    LogHelper.Debug("Copying subdir", subdir);
                    // Create the subdirectory.
                    string temppath = Path.Combine(destDirName, subdir.Name);

                    // Copy the subdirectories.
                    DirectoryCopyExcludingTmpFiles(subdir.FullName, temppath, copySubDirs);
                }
            }
        }

        /// <summary>
        /// Appends instead of overwriting, so logs from several runs build up in one file.
        /// </summary>
        internal static void PreserveLogFile()
        {
            //This will read the current log and add it to the temp folder.
            //This will work based on the fact that currently the log file isnt locked.
            var srcFilePath = File.ReadAllText(Path.Combine(SelsaRen.Common.Logging.Logger.LogFolder,
                SelsaRen.Common.Logging.Logger.LogFileName));
            var saveFolder = "c:\\temp\\InstallerLogs";
            if (!Directory.Exists(saveFolder))
            {
                Directory.CreateDirectory(saveFolder);
            }
            File.AppendAllText(Path.Combine(saveFolder, Path.GetFileName(Path.Combine(SelsaRen.Common.Logging.Logger.LogFolder, SelsaRen.Common.Logging.Logger.LogFileName))), srcFilePath);
        }
        
        internal static void UninstallbyInstaller()
        {
            // Runs the real console entry point in the test process with the same arguments a user
            // would type.
            var args = StringHelper.CommandLineToArgs("Uninstall --IsSilent");

            ProductInstallerConsole.Main(args);
        }

        public static string GetBinFolderPath(string fileName)
        {
            // A null or blank name returns the folder itself.
            if (fileName.IsNullOrWhiteSpace())
            {
                return ComplyFileSystem.GetVersionSpecificBinFolder();
            }
            return Path.Combine(ComplyFileSystem.GetVersionSpecificBinFolder(), fileName);
        } 
    }
}
