/*
 * Runs the installer console in update mode and waits for it to finish. Run configures the shared
 * Logger first, then builds the installer path in the per-user local application data folder. It
 * starts the executable with the Update option and blocks until the process exits. Failures are
 * logged and rethrown. Dispose does nothing, and IsDeleted is always false.
 */
using System;
using System.IO;
using System.Reflection;
using SelsaRen.Comply.UpdaterPostProcessor.Logging;
using SelsaRen.Common.UI;
using SelsaRen.Comply;
using System.Diagnostics;

namespace SelsaRen.Comply.UpdaterPostProcessor
{
    [Serializable, Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class PostProcessor : IPostProcessor
    {
        public bool IsDeleted => false;

        public void Run()
        {
            LoggerConfigurator.ConfigureLogging();

            try
            {
                string exeFileName = Constants.INSTALLER_CONSOLE_FILENAME;

                // Uses the unversioned subfolder under LocalApplicationData, giving
                // <LocalApplicationData>\SelsaRen\SelsaRenComply\UpdateFiles\Installer.
                string installerExeFolder =
                    Path.Combine(
                        System.Environment.GetFolderPath(
                            Environment.SpecialFolder.LocalApplicationData),
                            Path.Combine(Constants.COMMON_APP_DATA_SUBFOLDER,
                            "UpdateFiles\\Installer")
                    );

                string installerExePath = Path.Combine(installerExeFolder, exeFileName); // "$(installerExeFolder)\\SelsaRen.Comply.Installer.Console.exe

                Logger.Info("Assuming Installer is located at {0}", installerExePath);

                ProcessStartInfo startInfo = new ProcessStartInfo(installerExePath, Constants.CLI_OPTION_UPDATE);

                Logger.Info("Trying to run {0}", exeFileName);
                Process updaterProcess = Process.Start(startInfo);
                // Returns once the installer exits; its exit code is not read.
                updaterProcess.WaitForExit();
                Logger.Info("Finished running installer.");
            }
            catch (Exception e)
            {
                Logger.Error("Error running installer. {0}", e);
                throw;
            }
        }

        public void Dispose()
        {
        }
    }
}
