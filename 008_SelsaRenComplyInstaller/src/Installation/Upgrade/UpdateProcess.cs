using SelsaRen.Comply.Installer.Installation.WebConsole;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Service;
using SelsaRen.Common.Logging;
using Microsoft.Win32;
using RemEx;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;

namespace SelsaRen.Comply.Installer.Installation.Upgrade
{
	/// <summary>
	/// Upgrades from version 2014.0x to 2015 R1
	/// </summary>
	public class UpdateProcess
	{

		#region constants

		/// <summary>
		/// SHGetSpecialFolderPath
		/// Common Start Menu
		/// </summary>
		private const int CSIDL_COMMON_STARTMENU = 0x16;
		#endregion

		#region Native members

		/// <summary>
		/// Callers pass fCreate as false, so a missing folder is not created.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("shell32.dll")]
		static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner,
		   [System.Runtime.InteropServices.Out]StringBuilder lpszPath, int nFolder, bool fCreate);

        #endregion

        #region Action

        /// <summary>
        /// Copies the bin files to the version specific directory
        /// </summary>
        internal static void CopyToProgramDataVersionSpecificBin()
		{
			try
			{
				LogHelper.Log("Copying bin files to version specific directory for version:", Constants.Version);

				string sourceDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				// The source is the parent of the folder holding this assembly, so the whole
				// parent tree, including the installer's own folder, is copied.
				sourceDirectory = Directory.GetParent(sourceDirectory).FullName;
				// Destination directory, {ProgramData}\SelsaRen\SelsaRen Comply\v{YYMM}\bin
				// where YYMM is the first four digits of Constants.Version (which is year and month, ie 2019.03.xxx -> 1903)
				string destinationDirectory = ComplyFileSystem.GetVersionSpecificBinFolder();

				LogHelper.Log("Source directory:", sourceDirectory);
				LogHelper.Log("Version specific directory:", destinationDirectory);

				// if the old data exists, delete it for a clean copy of files.
				if (System.IO.Directory.Exists(destinationDirectory))
				{
					LogHelper.Log("Deleting old files.");
					Directory.Delete(destinationDirectory, true);
				}

				LogHelper.Log("Copying files.");
				Helpers.IOHelper.DirectoryCopy(sourceDirectory, destinationDirectory, true);

				LogHelper.Log("Done");
			}
			catch (Exception ex)
			{
				// Rethrown after logging so the caller sees the failed copy.
				LogHelper.Log(ex, "Error copying files to version specific directory in ProgramData.");
				throw;
			}
		}

		/// <summary>
		/// Update the version in the registry System.Config
		/// </summary>
		/// <returns></returns>
		internal static void UpdateVersionInSystemConfigInRegistry()
		{
			LogHelper.Log("Updating Version in registry.");

			// A null result means the settings are missing or could not be read, and the update is
			// aborted with an exception.
			SystemConfig config = SystemConfig.Read();
			if (config != null)
			{
				config.Version = Constants.VersionString;
				config.Save();
				LogHelper.Log("Updated Version in registry.");
			}
			else
			{
				throw new Exception("{0} is missing or couldn't be read from registry.".FormatAuto("SystemConfig"));
			}
		}

		/// <summary>
		/// Update website physical path
		/// </summary>
		internal static void UpdateWebSitePhysicalPath()
		{
			// The existing web reports site keeps its name, and only its physical path is moved to
			// the current web console folder.
			WebInstaller.UpdateSitePath("SelsaRenAuditWebReports", ComplyFileSystem.GetWebConsolePath());
		}

		/// <summary>
		/// Update the GUI shortcut to point to the version specific location
		/// </summary>
		internal static void UpdateGuiShortcut(string productFriendlyName)
		{
			LogHelper.Log("Updating shortcuts.");

			// We could use Environment.SpecialFolders.StartMenu, but Global Start Menu (All Users) is a different location.
			StringBuilder startMenu = new StringBuilder(260);
			// 260 is the MAX_PATH definition from Win32 = The maximum length that a path string can have
			SHGetSpecialFolderPath(IntPtr.Zero, startMenu, CSIDL_COMMON_STARTMENU, false);

			// The shortcut is pointed at the GUI in the version-specific bin folder that
			// CopyToProgramDataVersionSpecificBin fills.
			string exeLocation = Path.Combine(ComplyFileSystem.GetVersionSpecificBinFolder(), "SelsaRen.Audit.Gui.exe");

			LogHelper.Log("Located common start menu in:", startMenu.ToString());

			// Updating the .lnk (shortcut) for SelsaRen folder (Preferably, <Common Start Folder>\SelsaRen\{productFriendlyName})
			string shortcutDirectory = Path.Combine(startMenu.ToString(), "Programs\\SelsaRen\\{0}".FormatAuto(productFriendlyName));
			// If the product subfolder is missing, the shortcut is looked for directly under
			// Programs\SelsaRen. Nothing is created when neither folder exists.
			if (!Directory.Exists(shortcutDirectory))
			{
				shortcutDirectory = Path.Combine(startMenu.ToString(), "Programs\\SelsaRen");
			}

			if (Directory.Exists(shortcutDirectory))
			{
				string shortcutExeLocation = Path.Combine(shortcutDirectory, "{0}.lnk".FormatAuto(productFriendlyName));
				if (File.Exists(shortcutExeLocation))
				{
					LogHelper.Log("Replacing shortcut {0} to point to new location {1}", shortcutExeLocation, exeLocation);
					ReplaceShortcutWithBackup(shortcutExeLocation, exeLocation);
				}
				else
				{
					LogHelper.Log("Shortcut wasn't found.");
				}
			}
			else
			{
				LogHelper.Log("Shortcut folder wasn't found");
			}
		}

		/// <summary>
		/// Replaces a shortcut with a backup.
		/// </summary>
		/// <param name="shortcutFilename"></param>
		/// <param name="pointTo"></param>
		private static void ReplaceShortcutWithBackup(string shortcutFilename, string pointTo)
		{
			if (!File.Exists(shortcutFilename))
			{
				LogHelper.Log("Shortcut doesn't exist:", shortcutFilename);
				return;
			}

			if (!File.Exists(pointTo))
			{
				LogHelper.Error("Shortcut target path doesn't exist:", pointTo);
				return;
			}

			// Example: "...\SelsaRen Comply.lnk" becomes "...\SelsaRen Comply(Backup).lnk".
			// Replace changes every ".lnk" in the path.
			string backupFilename = shortcutFilename.Replace(".lnk", "(Backup).lnk");

			// Delete earlier backup if present.
			if (File.Exists(backupFilename))
			{
				LogHelper.Log("Deleting previous backup shortcut: ", backupFilename);
				// File.Copy without overwrite throws when the target exists, so any leftover
				// backup is removed first.
				File.Delete(backupFilename);
			}

			LogHelper.Log("Creating backup shortcut:", backupFilename);
			File.Copy(shortcutFilename, backupFilename);

			try
			{
				// UpdateShortcut only logs a non-zero exit code from the updater. The restore
				// below therefore runs only when an exception is thrown.
				UpdateShortcut(shortcutFilename, pointTo);

				// Remove backup.
				LogHelper.Log("Deleting backup shortcut:", backupFilename);
				File.Delete(backupFilename);
                
			}
			catch (Exception ex)
			{
				LogHelper.Log(ex, "Error creating shortcut: ", shortcutFilename);
				LogHelper.Log("Restoring backup shortcut.");
				try
				{
					// The updater may have left a changed shortcut behind, and File.Move fails
					// when its target exists, so the shortcut is deleted before the backup is
					// moved back.
					if (File.Exists(shortcutFilename))
					{
						File.Delete(shortcutFilename);
					}
					File.Move(backupFilename, shortcutFilename);
				}
				catch (Exception ex1)
				{
					// A failed restore is logged and swallowed, and the backup file may then
					// remain beside the shortcut.
					LogHelper.Log(ex1, "Error restoring backup shortcut.");
				}
			}
		}

		/// <summary>
		/// Update the shortcut
		/// </summary>
		/// <param name="shortcutPath"></param>
		/// <param name="pointTo"></param>
		public static void UpdateShortcut(string shortcutPath, string pointTo)
		{
			LogHelper.Log("Updating shortcut: {0} to point to {1}.", shortcutPath, pointTo);

			// The updater exe is expected next to this assembly. Both paths are quoted so that
			// spaces survive argument parsing.
			ProcessStartInfo info = new ProcessStartInfo(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SelsaRen.Comply.ShortcutUpdater.exe"));
			info.UseShellExecute = false;
			info.Arguments = "\"{0}\" \"{1}\"".With(shortcutPath, pointTo);

			Process process = Process.Start(info);
			// Blocks until the updater finishes so that ExitCode can be read.
			process.WaitForExit();

			if (process.ExitCode != 0)
			{
				LogHelper.Error("Error updating shortcuts.");
			}
		}

		/// <summary>
		/// Restart service
		/// </summary>
		internal static void RestartServiceInUpdateMode()
		{
			ServiceInstaller.HardRestart();
		}

		/// <summary>
		/// Delete the entry for earlier version
		/// </summary>
		internal static void DeleteOldVersionInAddRemovePrograms()
		{
			// DeleteSubKeyTree throws when the key is absent, so the key is opened first to check
			// that it exists.
			RegistryKey key = Registry.LocalMachine.OpenSubKey(InstallationInfo.OLD_UNINSTALL_REGISTRY_PATH);
			if (key != null)
			{
				Registry.LocalMachine.DeleteSubKeyTree(InstallationInfo.OLD_UNINSTALL_REGISTRY_PATH);
			}
		}

		/// <summary>
		/// Delete old shortcuts
		/// If the old Start Menu directory exists, it is deleted as a whole.
		/// </summary>
		internal static void DeleteOldVersionShortcuts()
		{
			LogHelper.Log("Deleting old shortcuts.");

			// We could use Environment.SpecialFolders.StartMenu, but Global Start Menu (All Users) is a different location.
			StringBuilder startMenu = new StringBuilder(260);
			// 260 is the MAX_PATH definition from Win32 = The maximum length that a path string can have
			SHGetSpecialFolderPath(IntPtr.Zero, startMenu, CSIDL_COMMON_STARTMENU, false);

			LogHelper.Log("Located common start menu in:", startMenu.ToString());

			// Figuring out the name of the shortcut (old), Preferably, (Common Start Folder\SelsaRen\SelsaRen Comply)
			string oldShortcutDirectory = Path.Combine(startMenu.ToString(), "Programs\\SelsaRen\\SelsaRen Comply");

			string shortcutExeLocation;
			// If the old product folder exists, it is removed with all its contents. Otherwise
			// only the listed 2014 shortcuts are deleted from the shared SelsaRen folder, and
			// other entries there stay.
			if (Directory.Exists(oldShortcutDirectory))
			{
				LogHelper.Log("Deleting old Start Menu directory", oldShortcutDirectory);
				Directory.Delete(oldShortcutDirectory, true);
			}
			else
            {
				oldShortcutDirectory = Path.Combine(startMenu.ToString(), "Programs\\SelsaRen");

				// Deleting SelsaRen Comply shortcut
				shortcutExeLocation = Path.Combine(oldShortcutDirectory, "SelsaRen Comply 2014.lnk");
				if (File.Exists(shortcutExeLocation))
				{
					LogHelper.Log("Deleting old start menu shortuct for GUI", shortcutExeLocation);
					File.Delete(shortcutExeLocation);
				}

				// Deleting SelsaRen Comply Reports shortcut
				shortcutExeLocation = Path.Combine(oldShortcutDirectory, "SelsaRen Comply 2014 Reports.lnk");
				if (File.Exists(shortcutExeLocation))
				{
					LogHelper.Log("Deleting old start menu shortuct for Web Reports", shortcutExeLocation);
					File.Delete(shortcutExeLocation);
				}

				// Deleting SelsaRen Auditing shortcut
				shortcutExeLocation = Path.Combine(oldShortcutDirectory, "SelsaRen Audit 2014.05.lnk");
				if (File.Exists(shortcutExeLocation))
				{
					LogHelper.Log("Deleting old start menu shortuct for GUI", shortcutExeLocation);
					File.Delete(shortcutExeLocation);
				}

				// Deleting SelsaRen Auditing Reports shortcut
				shortcutExeLocation = Path.Combine(oldShortcutDirectory, "SelsaRen Audit 2014.05 Reports.lnk");
				if (File.Exists(shortcutExeLocation))
				{
					LogHelper.Log("Deleting old start menu shortuct for Web Reports", shortcutExeLocation);
					File.Delete(shortcutExeLocation);
				}
			}

			// Deleting SelsaRen Comply desktop shortcut
			string desktopDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			// SpecialFolder.Desktop is the current user's desktop, so copies on other profiles or
			// on the all-users desktop are left in place.
			shortcutExeLocation = Path.Combine(desktopDirectory, "SelsaRen Audit 2014.05.lnk");
			if (File.Exists(shortcutExeLocation))
			{
				LogHelper.Log("Deleting old desktop shortuct for GUI", shortcutExeLocation);
				File.Delete(shortcutExeLocation);
			}

			shortcutExeLocation = Path.Combine(desktopDirectory, "SelsaRen Comply 2014.lnk");
			if (File.Exists(shortcutExeLocation))
			{
				LogHelper.Log("Deleting old desktop shortuct for GUI", shortcutExeLocation);
				File.Delete(shortcutExeLocation);
			}
		}
		#endregion
	}
}
