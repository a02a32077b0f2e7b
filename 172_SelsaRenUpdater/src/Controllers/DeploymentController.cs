/*
 * Runs downloaded installers on an hourly timer. Each tick lists the .exe files in the updater's
 * base folder and reads each one's product name and version. It matches them by name against the
 * installed applications, and runs an installer when the application may be updated and is not
 * already at that version. A successful run leaves a marker file named after the product id. Any
 * installer whose version now matches the installed one is deleted. IsBusy is raised for the
 * length of a pass so UpdateController can wait for it.
 */
using SelsaRen.Common.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Timers;
using SelsaRen.Updater.Core.Classes;
using SelsaRen.Updater.Core.Controllers;
using Timer = System.Timers.Timer;
using ProductIdentifier = SelsaRen.Common.Misc.SelsaRenProductId;

namespace SelsaRen.Updater.Controllers
{
    public class DeploymentController
    {
        private static readonly Lazy<DeploymentController> s_instance = new Lazy<DeploymentController>(() => new DeploymentController());

        /// <summary>
        /// Command-line arguments handed to every installer started by UpdateApplication.
        /// </summary>
        private const string args = "/VERYSILENT /SUPPRESSMSGBOXES /LOG=";

        /// <summary>
        /// Set true for the whole of InstallUpdates; UpdateController polls it before stopping this
        /// controller.
        /// </summary>
        public bool IsBusy = false;

        private Timer m_checkTimer;

        //1 hour
        private const double DEPLOYMENT_TIME = 3600;
        private const int MAX_UPDATE_TIME = 120000; //2 minutes

        public static DeploymentController Instance { get { return s_instance.Value; } }

        public void Start()
        {
            InitializeTimer();
        }

        public void Stop()
        {
            m_checkTimer?.Close();
        }

        /// <summary>
        /// Starts the installer with the shared arguments and waits up to MAX_UPDATE_TIME (120000
        /// ms); it returns true only when the process exits in time. A timed-out process is killed
        /// and reported as false, and an exception from starting or waiting is logged and also
        /// reported as false. UpdateController uses this for the updater's own installer too.
        /// </summary>
        public static bool UpdateApplication(string fullAppPath)
        {
            Process p = new Process();
            ProcessStartInfo info = new ProcessStartInfo(fullAppPath, args) {
                UseShellExecute = false
            };
            p.StartInfo = info;
            try
            {
                if (!p.Start()) return false;
                if (!p.WaitForExit(MAX_UPDATE_TIME))
                {
                    p.Kill();
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return false;
            }
            
        }

        /// <summary>
        /// Returns true when a running ssms process (devenv when vsCheck is set) has a main-module
        /// product major version equal to the number ReturnMajorVer gives for any .dat file in the
        /// application's install folder. Example: VS2017.dat maps to 15, so a running devenv with
        /// major version 15 yields true and blocks the update.
        /// </summary>
        private static bool CheckSsmsVsVersion(InstalledApplication availableApp, bool vsCheck = false)
        {
            var extensions = Directory.EnumerateFiles(availableApp.InstallationPath, "*.dat");

            foreach (Process ssms in Process.GetProcessesByName(vsCheck ? "devenv" : "ssms"))
            {
                foreach (var extension in extensions)
                {
                    // Modules[0] is the process's main module; a .dat name not known to
                    // ReturnMajorVer maps to 0.
                    if (ssms.Modules[0].FileVersionInfo.ProductMajorPart == ReturnMajorVer(Path.GetFileName(extension))) return true;
                }
            }
            return false;
        }

        private void CheckTimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            InstallUpdates();
        }

        private static bool CheckUpdateDeployed(Version updateVersion, InstalledApplication app)
        {
            app.UpdateApplicationVersion();
            var curVersion = app.InstalledVersion;
            return curVersion.Build == updateVersion.Build && curVersion.Major == updateVersion.Major && curVersion.Minor == updateVersion.Minor;
        }

        /// <summary>
        /// Replaces any earlier timer; AutoReset makes it fire every DEPLOYMENT_TIME seconds (3600
        /// s = 3600000 ms) on a thread-pool thread.
        /// </summary>
        private void InitializeTimer()
        {
            m_checkTimer?.Close();
            m_checkTimer = new Timer
            {
                Interval = TimeSpan.FromSeconds(DEPLOYMENT_TIME).TotalMilliseconds,
                AutoReset = true
            };
            m_checkTimer.Elapsed += CheckTimerOnElapsed;
            m_checkTimer.Start();
        }

        private void InstallUpdates()
        {
            IsBusy = true;
            // The installers are the .exe files DownloadController left in the base folder;
            // installed applications are scanned once per pass.
            var installers = Directory.EnumerateFiles(UpdaterConfiguration.BaseFolder, "*.exe");
            List<InstalledApplication> installedApps = ApplicationController.Instance.ScanInstalled(false);
            foreach (var inst in installers)
            {
                FileVersionInfo info = FileVersionInfo.GetVersionInfo(inst);
                Version updVersion = new Version(info.ProductVersion);
                // Trailing spaces are trimmed so the installer's product name can equal the
                // installed application's Name exactly; an installer with no matching application
                // is left in place.
                var appName = info.ProductName.TrimEnd(' ');
                var app = installedApps.FirstOrDefault(installed => installed.Application.Name == appName);
                if (app != null)
                {
                    // Installs only when IsSafeToUpdate allows it and the installed version
                    // differs from the installer's.
                    if (IsSafeToUpdate(app) && !CheckUpdateDeployed(updVersion, app))
                    {
                        //install the update
                        if (UpdateApplication(inst))
                        {
                            //success write log
                            Logger.Info($"Application {app.Application.Name} is updated");
                            //write temp file that indicates an update has occurred
                            var path = $"{UpdaterConfiguration.BaseFolder}\\{(long)app.Application.ProductId}.updated";
                            // The marker is named from the numeric product id, e.g.
                            // BaseFolder\42.updated for id 42, and AddAllAccessToFile is then
                            // applied to it.
                            File.Create(path);
                            UpdaterConfiguration.AddAllAccessToFile(path);
                        }
                        else
                        {
                            //write error
                            Logger.Error($"Error updating {app.Application.Name} application");
                        }
                    }

                    // Checked again after any install, so the installer is deleted both when this
                    // pass deployed it and when that version was already installed; a failed or
                    // skipped install keeps the file for the next hourly pass.
                    if (CheckUpdateDeployed(updVersion, app))
                    {
                        File.Delete(inst);
                    }
                }
            }

            IsBusy = false;
        }

        /// <summary>
        /// Returns false outright for the Defrag and Audit products. A non-add-in may be updated
        /// only when no process named by its ApplicationMutex is running. An add-in is blocked only
        /// when its ssms or devenv host of a matching major version is running.
        /// </summary>
        private static bool IsSafeToUpdate(InstalledApplication availableApp)
        {
            var app = availableApp.Application;
            if (app.ProductId == ProductIdentifier.Defrag || app.ProductId == ProductIdentifier.Audit) return false;

            //only check addins, applications will get closed in an update
            if (!app.IsAddin)
            {
                return Process.GetProcessesByName(app.ApplicationMutex).Length == 0;
            }

            if (app.IsSsms && CheckSsmsVsVersion(availableApp)) return false;
            if (app.IsVs && CheckSsmsVsVersion(availableApp, true)) return false;

            return true;
        }

        //parse name of extension
        private static int ReturnMajorVer(string fileName)
        {
            // Matches are exact and case-sensitive, and any name not listed falls through to 0.
            if (fileName == "VS2019.dat") return 16;
            if (fileName == "VS2017.dat" || fileName == "SSMS18.dat") return 15;
            if (fileName == "VS2015.dat" || fileName == "SSMS17.dat") return 14;
            if (fileName == "SSMS2016.dat") return 13;
            if (fileName == "SSMS2014.dat" || fileName == "VS2013.dat") return 12;
            if (fileName == "SSMS2012.dat" || fileName == "VS2012.dat") return 11;
            if (fileName == "VS2010.dat") return 10;
            
            return 0;
        }
    }
}
