using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using SelsaRen.Comply.Gui.Alerting.Models.Base;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Versioning;
using SelsaRen.Common.Misc;

namespace SelsaRen.Comply.Gui
{
    public class MainProgram
    {
        #region *** Static properties ***

        /// <summary>
        /// Local system configuration. 
        /// This is our shadow config, installed alongside the application
        /// and used only to bootstrap the software
        /// </summary>
        public static SystemConfig LocalConfig { get; set; }

        /// <summary>
        /// The <see cref="ClientCommunicationManager"/> instance
        /// </summary>
        internal static ClientCommunicationManager CommunicationManager { get; private set; }
        #endregion

        #region *** Methods ***

        /// <summary>
        /// Runs startup on a worker thread; true means the GUI may continue, false means this
        /// process should exit (missing config or a newer version was launched).
        /// </summary>
        public static async Task<bool> Initialize()
        {
            // Logging is configured first so that the config read and version check below are
            // already logged.
            return await Task.Factory.StartNew(() =>
            {
                // Configure our logging
                ConfigureLogging();

                LocalConfig = SystemConfig.Read();

                // If we don't have a configuration, we cannot start at all
                // Probably a new Shared machine or something wrong with installation, anyway
                // exiting
                if (LocalConfig == null)
                {
                    MessageBox.Show(GuiStrings.SystemConfigIsMissingPleaseContactSupport);

                    return false;
                }

                // Check for any newer installed version
                if (IsNewerInstalled())
                {
                    // A newer version has already been started by IsNewerInstalled, so this
                    // process must not go on to open a connection.
                    return false;
                }

                // Still here, so we are running with the same version as the one recorded as current/latest in the
                // shared system config, now initialize communication (will be needed for most GUI operations)
                InitializeConnection();

                return true;
            });
        }

        /// <summary>
        /// Safe to call before Initialize succeeds, since the manager is null until
        /// InitializeConnection runs; stop errors are only logged.
        /// </summary>
        public static void StopCommunication()
        {
            try
            {
                if (CommunicationManager != null)
                {
                    CommunicationManager.Stop();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, "Error stopping communication.");
            }
        }

        /// <summary>
        /// Configures the logging components, we do this as early as possible to
        /// get as many to logs as possible
        /// </summary>
        public static void ConfigureLogging()
        {
            SelsaRen.Comply.Shared.Helpers.ProductUrl.InitializeProductInfo(typeof(MainProgram).Assembly);
            SelsaRen.Common.Logging.Logger.LogFileName = "SelsaRen.Audit.Client.log";
            SelsaRen.Common.Logging.Logger.LogFolder = ComplyFileSystem.ComplyGuiProgramDataFolder;

            LogHelper.ManageLogLevel();
        }

        private static void InjectCustomResourceManagers()
        {
            // Auxiliary ones to avoid a circular reference nightmare
            ResourceManagerEx.InjectCustomResourceManagers(typeof(GuiStrings), "GuiStrings.resx");
        }

        /// <summary>
        /// Compares the version in the local config with the current one and, if newer is
        /// installed, launches the executable from that version's bin folder.
        /// </summary>
        private static bool IsNewerInstalled()
        {
            // LocalConfig must be non-null here; new Version throws if the recorded string is not
            // a valid version.
            var newer = VersionInfo.GetVersionStatusComparedToCurrent(LocalConfig.Version) == VersionStatus.Newer;

            if (newer)
            {
                LogHelper.Log("Detected newer installed version: {0}. Starting application from there, and exiting this process.",
                    LocalConfig.Version);

                var process = new Process();
                process.StartInfo.FileName = Path.Combine(Constants.GetVersionSpecificBinPath(LocalConfig.Version),
                                                          "SelsaRen.Audit.Gui.exe");
                process.Start();
            }

            return newer;
        }

        private static void InitializeConnection()
        {
            // Start listening for central server GUI clients (taking up from where the CentralService is beginning)
            CommunicationManager = new ClientCommunicationManager(new ManagerCommunicatonId(Environment.MachineName),
                new CentralCommunicationId(LocalConfig.CentralHostName, LocalConfig.CentralPort));

            // Published statically so other code can reach the same manager instance; must be set
            // before Start.
            ClientCommunicationManager.StaticCommunicationManager = CommunicationManager;
            ReportsModel.SendMessageHandler = (message, timeoutMiliseconds) => new BaseCommunicationViewModel().SendMessage(message, timeoutMiliseconds);

            CommunicationManager.Start();
        }
        #endregion
    }
}
