/*
 * Runs the console installer from the per-user update folder with the Update argument, and blocks
 * until that process exits. IsDeleted always reports false and Dispose does nothing, so Run is the
 * only member with an effect.
 */
using System;
using System.Diagnostics;
using System.IO;
using SelsaRen.Common.UI;

namespace SelsaRen.Comply.UpdaterPostProcessor
{
    [Serializable, System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class PostProcessor : IPostProcessor
    {
        #region IPostProcessor Members

        public bool IsDeleted
        {
            get { return false; }
        }

		public void Run()
		{
            try
            {
                // Same file name as Constants.INSTALLER_CONSOLE_FILENAME, but written out here, so
                // changing one does not change the other.
                string pathToInstaller = "SelsaRen.Audit.Installer.Console.exe";
                    // This resolves to
                    // %LocalAppData%\SelsaRen\SelsaRenAudit\UpdateFiles\Installer. It uses the
                    // unversioned subfolder, unlike LocalAppDataSubfolder, so it has no major
                    // version suffix.
                    string tempInstallFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                     System.IO.Path.Combine(Constants.COMMON_APP_DATA_SUBFOLDER, @"UpdateFiles\Installer"));
                    string installerFile = Path.Combine(tempInstallFolder, pathToInstaller);

                    // Running an update using a console installer

                    ProcessStartInfo processStartInfo = new ProcessStartInfo(installerFile, "Update");
                    // Process.Start throws if the installer file is missing, and the catch
                    // rethrows it, so the caller sees that failure.
                    Process updateProcess = Process.Start(processStartInfo);
                    // Blocks the caller until the installer ends; its exit code is not checked.
                    updateProcess.WaitForExit();
                }

            catch (Exception)
            {
                throw;
            }
		}
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
 
		}
		#endregion
    }
}
