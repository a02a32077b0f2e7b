using System;
using System.Linq;
using System.Text;
using SelsaRen.Comply.Shared;
using System.IO;
using SelsaRen.Comply.Installer.Installation.WebConsole;
using SelsaRen.Comply.Shared.Service;
using SelsaRen.Comply.Shared.Helpers;
using System.Runtime.InteropServices;
using System.Reflection;

namespace SelsaRen.Comply.Installer.Installation.Upgrade
{
    /// <summary>
    /// Static steps of an upgrade. Each logs its progress through LogHelper.
    /// </summary>
    public class UpdateProcess
    {
        /// <summary>
        /// The CSIDL_COMMON_STARTMENU constant
        /// </summary>
        const int CSIDL_COMMON_STARTMENU = 0x16; //22
        [DllImport("shell32.dll")]
        static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner,
                                              [Out] StringBuilder lpszPath,
                                              int nFolder,
                                              bool fCreate);
                
        /// <summary>
        /// Copies all bin files to %ProgramData% under version specific folder
        /// </summary>
        internal static void CopyToProgramDataVersionSpecificBin()
        {
            try
            {
                // Get the path the files are located in and the version specific target path
                LogHelper.Log("Copying bin files to version specific directory for version:", Constants.Version);
                // The source is the parent of the folder holding the running assembly, so the
                // whole tree one level above it is copied. For example, with the assembly in
                // X\Installer, X is copied.
                string sourceDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                sourceDir = Directory.GetParent(sourceDir).FullName;
                string targetDir = ComplyFileSystem.GetVersionSpecificBinFolder();

                LogHelper.Log("Source directory:", sourceDir);
                LogHelper.Log("Version specific directory:", targetDir);

                // If target directory already exists, delete all files from it
                if (Directory.Exists(targetDir))
                {
                    LogHelper.Log("Deleting old files.");

                    // Deleting recursively means files dropped from a build don't survive a
                    // reinstall of the same version.
                    Directory.Delete(targetDir, true);

                }

                // Copy files to the version specific bin folder
                LogHelper.Log("Copying files.");

                IOHelper.DirectoryCopy(sourceDir, targetDir, true);

                LogHelper.Log("Done");
            }
            catch (Exception exc)
            {
                LogHelper.Log(exc, "Error copying files to version specific directory in ProgramData.");
                // The error is logged here, then rethrown so the caller still sees the copy
                // failed.
                throw;
            }
        }

        /// <summary>
        /// Sets Version in registry
        /// </summary>
        internal static void UpdateSystemConfigInRegistry()
        {
            LogHelper.Log("Updating Version in registry.");
            // Read returns null when the registry entry is missing or unreadable. That case
            // throws, so the version is never silently left unchanged.
            SystemConfig sc = SystemConfig.Read();
            if (sc != null)
            {
                sc.Version = Constants.VersionString;
                sc.Save();

                LogHelper.Log( "Updated Version in registry.");
            }
            else throw new Exception(MiscFormatting.FormatAuto("{0} is missing or couldn't be read from registry.", "SystemConfig"));
        }

        /// <summary>
        /// Updates the physical path of the IIS website
        /// </summary>
        internal static void UpdateWebSitePhysicalPath()
        {
            WebInstaller.UpdateSitePath();
        }

        /// <summary>
        /// Updates the executable file that shortcuts are pointing to
        /// </summary>
        internal static void UpdateShortcuts()
        {
            LogHelper.Log("Updating shortcuts.");

            // 260 characters is MAX_PATH, the buffer size SHGetSpecialFolderPath expects. Passing
            // fCreate false means a missing folder is not created.
            StringBuilder lpszPath = new StringBuilder(260);
            SHGetSpecialFolderPath(IntPtr.Zero, lpszPath, CSIDL_COMMON_STARTMENU, false);
            LogHelper.Log("Located common start menu in:", lpszPath.ToString());

            const string shortcutFolderName = @"SelsaRen Comply";
            // This resolves to <common start menu>\Programs\SelsaRen\SelsaRen Comply\SelsaRen
            // Comply.lnk.
            string shortcutFolder = Path.Combine(lpszPath.ToString(), "Programs", "SelsaRen", shortcutFolderName);
            string auditingDashboardShortcutPath = Path.Combine(shortcutFolder, "SelsaRen Comply.lnk");

            // The new target lives in the version-specific folder.
            // CopyToProgramDataVersionSpecificBin must run first, or the target check in
            // ReplaceShortcutWithBackup skips the update.
            var exePath = Path.Combine(ComplyFileSystem.GetVersionSpecificBinFolder(), "SelsaRen.Comply.Gui.exe");

            ReplaceShortcutWithBackup(auditingDashboardShortcutPath, exePath);
        }

        /// <summary>
        /// Moves the shortcut to shortcut.backup to unpin it from the taskbar. Creates the new shortcut and deletes
        /// the previously created shortcut.backup to get it back.
        /// </summary>
        /// <param name="shortcutFilename">The shortcut path to replace with a new shortcut.</param>
        /// <param name="pointTo">The path that shortcut should point to.</param>
        private static void ReplaceShortcutWithBackup(string shortcutFilename, string pointTo)
        {
            // Unpin the shortcut from the taskbar, by creating a backup of it
            if (!File.Exists(shortcutFilename))
            {
                // A missing shortcut is not an error, because there is nothing to repoint.
                LogHelper.Log("Shortcut doesn't exist:", shortcutFilename);
                return;
            }

            // What we are pointing at should exist
            if (!File.Exists(pointTo))
            {
                LogHelper.Error("Shortcut target path doesn't exist:", pointTo);
                return;
            }

            // For example, "SelsaRen Comply.lnk" becomes "SelsaRen Comply(Backup).lnk".
            var pinnedshortcut = shortcutFilename.Replace(".lnk", "(Backup).lnk");

            // Delete an existing backup if there is one already
            if (File.Exists(pinnedshortcut))
            {
                LogHelper.Log("Deleting previous backup shortcut: ", pinnedshortcut);
                File.Delete(pinnedshortcut);
            }
            LogHelper.Log("Creating backup shortcut:", pinnedshortcut);
                
                
            // Copy, not move, so the original stays in place while the updater rewrites it. The
            // backup is only used to restore on failure.
            File.Copy(shortcutFilename, pinnedshortcut);

            // Update the shortcut so the target of it points to the new version
            try
            {
                UpdateShortcut(shortcutFilename, pointTo);
                LogHelper.Log("Deleting backup shortcut:", pinnedshortcut);
                // The backup is deleted whenever UpdateShortcut returns without throwing. A
                // non-zero exit code from the updater is only logged, so the backup goes in that
                // case too.
                File.Delete(pinnedshortcut);
            }
            catch (Exception e)
            {
                // In case something fails, restore the backup so the user keeps the original shortcut
                LogHelper.Log(e, "Error creating shortcut: ", shortcutFilename);

                LogHelper.Log("Restoring backup shortcut.");
                try
                {
                    if (File.Exists(shortcutFilename))
                    {
                        // File.Move fails if the destination exists, so any partly written
                        // shortcut is removed first.
                        File.Delete(shortcutFilename);
                    }
                    File.Move(pinnedshortcut, shortcutFilename);
                }
                catch (Exception ex)
                {
                    // Restore failures are logged and swallowed, so this method never throws from
                    // the update step.
                    LogHelper.Log(ex, "Error restoring backup shortcut.");
                }
            }
        }

      
        /// <summary>
        /// Runs the updater executable found next to this assembly, with the shortcut path and
        /// target as two quoted arguments. It blocks until the process exits, and a non-zero exit
        /// code is logged only.
        /// </summary>
        public static void UpdateShortcut(string shortcutPath, string pointTo)
        {
            LogHelper.Log("Updating shortcut: {0} to point to {1}.", shortcutPath, pointTo);

            var target = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SelsaRen.Comply.ShortcutUpdater.exe");
            var startInfo = new System.Diagnostics.ProcessStartInfo(target);
            startInfo.UseShellExecute = false;
            startInfo.Arguments = MiscFormatting.FormatWith("\"{0}\" \"{1}\"", shortcutPath, pointTo);
            var proc = System.Diagnostics.Process.Start(startInfo);
            proc.WaitForExit();

            if (proc.ExitCode != 0)
            {
                LogHelper.Error("Error updating shortcuts.");
            }
        }

        /// <summary>
        /// Restarts the service to be sure that new configuration is loaded.
        /// </summary>
        internal static void RestartServiceInUpdateMode()
        {
            ServiceInstaller.HardRestart();
        }

        /// <summary>
        /// Updates the version in system configuration and restarts the service.
        /// </summary>
        public static void UpdateRemote()
        {
            // Same version update as UpdateSystemConfigInRegistry, followed by a hard service
            // restart.
            LogHelper.Log("Updating version in system configuration");
                SystemConfig systemConf = SystemConfig.Read();
                systemConf.Version = Constants.VersionString;
                systemConf.Save();

            LogHelper.Log("Restarting service");
                ServiceInstaller.HardRestart();
        }
    }
}
