/*
 * Periodically downloads pending update installers into the updater's base folder. The timer
 * interval comes from the configuration, and the timer is rebuilt whenever the configuration
 * changes. Each tick first asks UpdateController for a self-update check, then fetches every
 * available update unless auto-update is disabled. Each download lands in a Temp subfolder and is
 * moved to BaseFolder\ProductNameWithoutSpaces.exe, where DeploymentController picks it up. IsBusy
 * marks a download pass so UpdateController can wait before stopping this controller.
 */
using SelsaRen.Updater.Core.Classes;
using SelsaRen.Updater.Core.Controllers;
using System;
using System.Diagnostics;
using System.IO;
using System.Timers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Updater.NtService;
using Timer = System.Timers.Timer;
using System.Collections.Generic;

namespace SelsaRen.Updater.Controllers
{
    public class DownloadController
    {
        private static readonly Lazy<DownloadController> s_instance = new Lazy<DownloadController>(() => new DownloadController());

        //1 min
        private const int TIMEOUT_DOWNLOAD = 60000;
        public bool IsBusy = false;

        private Timer m_checkTimer;

        private DownloadController()
        {
        }

        public static DownloadController Instance { get { return s_instance.Value; } }

        /// <summary>
        /// Returns false when there is no update info or no release to fetch; with fast ring
        /// enabled, a patch, when present, replaces the release. Returns true without downloading
        /// when the target file already has the same product version; a file with any other version
        /// is deleted first. Example: product name "Foo Bar" targets BaseFolder\FooBar.exe.
        /// </summary>
        public bool DownloadUpdate(AvailableVersion availableVersion)
        {
            if (availableVersion.UpdateInfo == null) return false;
            ReleaseInfo downloadInfo = availableVersion.UpdateInfo.Release;

            //if is patch
            if (availableVersion.InstalledApplication.FastRingEnabled && availableVersion.UpdateInfo.Patch != null) downloadInfo = availableVersion.UpdateInfo.Patch;

            if (downloadInfo == null) return false;

            var fullRelPath = Path.Combine(UpdaterConfiguration.BaseFolder ?? "", downloadInfo.ProductName.Replace(" ", "") + ".exe");
            
            //make sure folder structure is created
            Directory.CreateDirectory(UpdaterConfiguration.BaseFolder ?? "");

            // The Temp folder must exist before the download writes into it.
            Directory.CreateDirectory($"{UpdaterConfiguration.BaseFolder}\\Temp");

            //check if not already downloaded
            if (File.Exists(fullRelPath))
            {
                // Compares the whole Version, revision included, with the release's SystemVersion.
                if (new Version(FileVersionInfo.GetVersionInfo(fullRelPath).ProductVersion) == downloadInfo.SystemVersion) return true;
                
                //if different, delete and start fresh
                File.Delete(fullRelPath);
            }

            // The temporary name keeps the spaces of ProductName; only the final name strips them.
            var tmpFileName = Path.Combine($"{UpdaterConfiguration.BaseFolder}\\Temp", downloadInfo.ProductName + ".exe");


            // Downloads with a 60-second timeout. A failure here or in the move throws out of this
            // method, and DownloadUpdates logs it and goes on to the next update.
            Downloader.DownloadFile(downloadInfo.DownloadURL, tmpFileName, TIMEOUT_DOWNLOAD, "");

            //move the temp file to official file
            File.Move(tmpFileName, fullRelPath);
            Logger.Info($"{downloadInfo.ProductName} {downloadInfo.Version} successfully downloaded");

            return true;
        }

        public void Start()
        {
            UpdaterConfiguration.Instance.ConfigurationChanged += InstanceOnConfigurationChanged;

            InitializeTimer();
        }

        public void Stop()
        {
            m_checkTimer?.Close();
        }

        /// <summary>
        /// The self-update check runs first on every tick, before this controller's own downloads.
        /// </summary>
        private void CheckTimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            //Check for self update
            UpdateController.Instance.SelfUpdateCheck();
            DownloadUpdates();
        }

        private void DownloadUpdates()
        {
            IsBusy = true;

            // When auto-update is disabled or the list is null, IsBusy is cleared and nothing is
            // downloaded.
            List<AvailableVersion> installed = ApplicationController.Instance.GetAvailableUpdates(false);
            if (UpdaterConfiguration.Instance.DisableAutoUpdate || installed == null)
            {
                IsBusy = false;
                return;
            }
            foreach (var available in installed)
            {
                // Each update is tried on its own, so one failure is logged without stopping the
                // rest.
                try
                {
                    DownloadUpdate(available);
                }
                catch (Exception e)
                {
                    Logger.Exception(e);
                }
                
            }
            IsBusy = false;
        }

        /// <summary>
        /// UpdateCheckIntervalSeconds is converted to milliseconds, e.g. 600 becomes 600000; the
        /// previous timer is closed first.
        /// </summary>
        private void InitializeTimer()
        {
            m_checkTimer?.Close();
            m_checkTimer = new Timer
            {
                Interval = TimeSpan.FromSeconds(UpdaterConfiguration.Instance.UpdateCheckIntervalSeconds).TotalMilliseconds,
                AutoReset = true
            };
            m_checkTimer.Elapsed += CheckTimerOnElapsed;
            m_checkTimer.Start();
        }

        private void InstanceOnConfigurationChanged()
        {
            InitializeTimer();
        }
    }
}
