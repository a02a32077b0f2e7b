/*
 * Hosts the Windows service and handles the updater's own update. The constructor attaches an
 * UpdaterService as the NtService, and Program hands control to the base class Run. A timer fires
 * every SELF_UPDATE_TIME seconds (900 s), and DownloadController also calls SelfUpdateCheck on
 * each of its ticks. When an update for the updater product exists, SelfUpdate waits for each
 * other controller to go idle, stops it, then downloads and runs the installer. When the
 * self-update does not go ahead, the stopped controllers are restarted.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.NtService;
using SelsaRen.Updater.NtService;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using SelsaRen.Updater.Core.Classes;
using SelsaRen.Updater.Core.Controllers;
using Timer = System.Timers.Timer;
using ProductIdentifier = SelsaRen.Common.Misc.SelsaRenProductId;

namespace SelsaRen.Updater.Controllers
{
    public class UpdateController : ServiceControllerBase
    {
        private static readonly Lazy<UpdateController> s_instance = new Lazy<UpdateController>(() => new UpdateController());
        private const int SELF_UPDATE_TIME = 900;
        
        private Timer m_checkTimer;

        private UpdateController()
        {
            NtService = new UpdaterService();
        }

        public static UpdateController Instance { get { return s_instance.Value; } }

        /// <summary>
        /// Looks for an available update whose product is the updater itself. Any exception is
        /// caught and logged, including the one FirstOrDefault throws on a null list.
        /// </summary>
        public void SelfUpdateCheck()
        {
            try
            {
                AvailableVersion downloadItem =
                    ApplicationController.Instance.GetAvailableUpdates(false).FirstOrDefault(update =>
                        update.InstalledApplication.Application.ProductId == ProductIdentifier.Updater);
                if (downloadItem == null) return;

                //new version of updater available
                SelfUpdate(downloadItem);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
        }

        public void Start()
        {
            InitializeTimer();
        }

        public void Stop()
        {
            m_checkTimer?.Close();
        }

        protected override void InitializeLogging()
        {
            ApplicationController.InitializeLogging("");
        }

        /// <summary>
        /// Always reports non-debug mode to the base class.
        /// </summary>
        protected override bool IsDebugMode()
        {
            return false;
        }

        /// <summary>
        /// The timer is stopped during the check so ticks cannot overlap, and the interval is reset
        /// to 900 s before restarting. Because SelfUpdate is async void, the check can return
        /// before the self-update finishes.
        /// </summary>
        private void CheckTimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            //Stop timer to make sure the check happens once the code gets executed
            m_checkTimer.Stop();
            SelfUpdateCheck();
            m_checkTimer.Interval = TimeSpan.FromSeconds(SELF_UPDATE_TIME).TotalMilliseconds;
            //start the timer again after tasks complete
            m_checkTimer.Start();
        }

        private void InitializeTimer()
        {
            m_checkTimer?.Close();
            m_checkTimer = new Timer
            {
                Interval = TimeSpan.FromSeconds(SELF_UPDATE_TIME).TotalMilliseconds,
                AutoReset = true
            };
            m_checkTimer.Elapsed += CheckTimerOnElapsed;
            m_checkTimer.Start();
        }

        //self update during self-run would prevent overwritting the service file
        //runs separate file to overwrite everything
        private static async void SelfUpdate(AvailableVersion downloadItem)
        {
            // Tracks whether DeploymentController was stopped here, so the catch block restarts it
            // only if this method stopped it.
            bool deploymentStopped = false;
            try
            {
                // Polls once per second until the current download pass ends.
                while (DownloadController.Instance.IsBusy)
                {
                    // Waiting for async loading to finish
                    await Task.Delay(1000);
                }

                // Stopped before downloading so no timer pass runs alongside this one; it is
                // restarted on every exit except a successful install.
                DownloadController.Instance.Stop();
                //new version downloaded
                if (!DownloadController.Instance.DownloadUpdate(downloadItem))
                {
                    DownloadController.Instance.Start();
                    return;
                }

                while (DeploymentController.Instance.IsBusy)
                {
                    // Waiting for async loading to finish
                    await Task.Delay(1000);
                }
                DeploymentController.Instance.Stop();
                deploymentStopped = true;
                
                // Picks the first .exe in the base folder whose product name contains "SelsaRen
                // Updater"; when there is none, both controllers are restarted and nothing is
                // installed.
                var updaterDownloaded = Directory.EnumerateFiles(UpdaterConfiguration.BaseFolder, "*.exe").ToList()
                    .FirstOrDefault(x => FileVersionInfo.GetVersionInfo(x).ProductName.Contains("SelsaRen Updater"));
                if (updaterDownloaded == null)
                {
                    DownloadController.Instance.Start();
                    DeploymentController.Instance.Start();
                    return;
                }

                //start installing it
                Logger.Info("Starting self-update");
                
                //run the already downloaded updater executable which contains the update
                if (DeploymentController.UpdateApplication(updaterDownloaded)) return;
                //reset all that were stopped to update
                DownloadController.Instance.Start();
                // Reached only when the installer failed or timed out, so both controllers resume
                // their timers.
                DeploymentController.Instance.Start();
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                //reset all that were stopped to update
                DownloadController.Instance.Start();
                // DownloadController is always restarted here, and DeploymentController only if it
                // had been stopped.
                if (deploymentStopped) DeploymentController.Instance.Start();
            }
        }
    }
}
