using System;
using System.Diagnostics;
using System.ServiceProcess;
using SelsaRen.Common.Logging;
using SelsaRen.Comply.Shared.Service.Generic;

namespace SelsaRen.Comply.Shared.Service
{
    /// <summary>
    /// Installs and uninstalls services, and starts/stops them.
    /// </summary>
    public static class ServiceInstaller
    {
        //start/stop 30 second timeout
        public const int SERVICE_STARTSTOP_TIMEOUT_MILLISECONDS = 30000;

        /// <summary>
        /// Creates a service to passed parameters
        /// </summary>
        /// <param name="username">Service username</param>
        /// <param name="password">Service password</param>
        /// <param name="serviceExeLocation">Service executable location</param>
        public static void Install(string username, string password, string serviceExeLocation)
        {
            // Any existing registration is removed before the new one is created. Failures are
            // printed, logged as fatal and rethrown to the caller.
            LogHelper.Log("Installing service.");

            try
            {
                if (GenericServiceInstaller.IsServiceInstalled(ServiceConstants.SERVICE_NAME))
                {
                    LogHelper.Log("Uninstalling previous version of " , "SelsaRen Audit");
                    // This removal passes a zero timeout and no process names, unlike
                    // UninstallService.
                    GenericServiceInstaller.UninstallService(ServiceConstants.SERVICE_NAME, 0, null, null);
                }

                DisplayServiceVersion();

                // Quoting keeps a path with spaces from being split by the service control manager
                // when it starts the executable.
                var pathExe = string.Format("\"{0}\"", serviceExeLocation);

                NativeServiceApiWrapper.Install(ServiceConstants.SERVICE_NAME, "SelsaRen Audit", pathExe, username, password);

                LogHelper.Log("{0} installed successfully.", "SelsaRen Audit");
            }
            catch (Exception ex)
            {
                // This "failed" finishes the console line that DisplayServiceVersion began without
                // a newline.
                Console.WriteLine("failed");
                Console.WriteLine("Exception: {0}", ex);
                Logger.Fatal("{0} installation failed: {1}", "SelsaRen Audit", ex);
                throw;
            }
        }

        /// <summary>
        /// Uninstalls the Comply gatherer service
        /// </summary>
        public static void UninstallService()
        {
            // Uses the 30-second timeout and names the service executable plus the other related
            // processes.
            GenericServiceInstaller.UninstallService(ServiceConstants.SERVICE_NAME, SERVICE_STARTSTOP_TIMEOUT_MILLISECONDS, ServiceConstants.SERVICE_FILENAME, ServiceConstants.OTHER_PROCESS_NAMES);            
        }

        private static void DisplayServiceVersion()
        {
            Version version = Constants.Version;

            string displayMsg = String.Format("Installing {0} {1}.{2}.{3}: ", "SelsaRen Audit", version.Major, version.Minor, version.Build);
            Console.Write(displayMsg);

            Logger.Info(displayMsg);
        }

        /// <summary>
        /// Starts the Comply gatherer service.
        /// </summary>
        public static void Start()
        {
            LogHelper.Log("Starting service");
            GenericServiceInstaller.StartService(ServiceConstants.SERVICE_NAME);
        }

        /// <summary>
        /// Stops the Comply gatherer service.
        /// </summary>
        public static bool StopServiceAndWaitForExit(int timeoutInMilliseconds = 0)
        {
            // Only a Running service is stopped. Any other state, or a missing service, logs an
            // error and returns false. The default timeout of 0 is passed on unchanged.
            ServiceController service = GetComplyService();

            if (service != null && service.Status == ServiceControllerStatus.Running)
            {
                return ServiceStoppingUtility.StopServiceAndWaitForExit(ServiceConstants.SERVICE_NAME, timeoutInMilliseconds);
            }
            LogHelper.Error("Can't stop {0}, it isn't in running state or it doesn't exist.", ServiceConstants.SERVICE_NAME);
            return false;
        }

        /// <summary>
        /// Checks if Comply service is installed on the current machine.
        /// </summary>
        /// <returns>Comply service is installed or not</returns>
        public static bool IsComplyServiceInstalled()
        {
            return GenericServiceInstaller.IsServiceInstalled(ServiceConstants.SERVICE_NAME);
        }

        /// <summary>
        /// Checks if Comply service EX is installed on the current machine.
        /// </summary>
        /// <returns>Comply service EX is installed or not</returns>
        public static bool IsComplyServiceInstalled_Ex()
        {
            return (GetComplyService_Ex() != null);
        }

        /// <summary>
        /// Gets Comply service.
        /// </summary>
        /// <returns>Comply service if installed, otherwise null</returns>
        private static ServiceController GetComplyService()
        {
            return GenericServiceInstaller.GetService(ServiceConstants.SERVICE_NAME);
        }

        /// <summary>
        /// Checks if Comply gatherer service is running
        /// </summary>
        /// <returns>Comply gatherer service is running or not</returns>
        public static bool IsServiceRunning()
        {
            ServiceController service = GetComplyService();
            return service != null && service.Status == ServiceControllerStatus.Running;
        }

        /// <summary>
        /// Gets Comply service EX.
        /// </summary>
        /// <returns>Comply service EX if installed, otherwise null</returns>
        private static ServiceController GetComplyService_Ex()
        {
            return GenericServiceInstaller.GetService("SelsaRenComply");
        }

        /// <summary>
        /// Creates Comply path.
        /// </summary>
        /// <param name="applicationFilesFolder">Application files folder</param>
        /// <returns>Comply service location</returns>
        public static string GetServiceExeLocation(string applicationFilesFolder)
        {
            return System.IO.Path.Combine(applicationFilesFolder, ServiceConstants.SERVICE_FILENAME);
        }

        public static void StopProcessorConsoles()
        {
            // Kills every process with this name, whatever its owner or session. A process that
            // cannot be killed is skipped silently.
            Process[] processes = Process.GetProcessesByName("SelsaRen.Audit.Processor.Console");
            foreach (Process proc in processes)
            {
                try
                {
                    proc.Kill();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Restarts the comply service performing cleanup of any leftover processes that might prevent a clean and successful restart
        /// </summary>
        public static void HardRestart()
        {
            ServiceController complyService = GetComplyService();

            if (complyService == null)
            {
                LogHelper.Error("Service couldn't be restarted because it doesn't exist.");
                return;
            }

            LogHelper.Log("Stopping service.");

            //make sure the service is stopped and its parent process is exited
            if (complyService.Status != ServiceControllerStatus.Stopped)
            {
                // Runs for any state other than Stopped, including pending states, so the service
                // is fully down before it starts again.
                StopServiceWaitForExitOrKillProcesses();
            }

            // Start throws if the service cannot be started. The wait then throws
            // System.ServiceProcess.TimeoutException after 30 seconds, a value written separately
            // from SERVICE_STARTSTOP_TIMEOUT_MILLISECONDS.
            LogHelper.Log("Starting service.");

            //start the service again
            complyService.Start();

            //wait until the service enters running state or it times out
            complyService.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 30));
        }

        /// <summary>
        /// Stops the comply service, waits for it to exit if sent the stop command, and if the stop command fails or it takes too long, then kills the processes
        /// </summary>
        static void StopServiceWaitForExitOrKillProcesses()
        {
             GenericServiceInstaller.StopServiceWaitForExitKillProcesses(ServiceConstants.SERVICE_NAME, SERVICE_STARTSTOP_TIMEOUT_MILLISECONDS, ServiceConstants.SERVICE_FILENAME, ServiceConstants.OTHER_PROCESS_NAMES);
        }

        /// <summary>
        /// Uninstalls the Comply gatherer service
        /// </summary>
        public static void UninstallService_Ex()
        {
            GenericServiceInstaller.UninstallService("SelsaRenComply", SERVICE_STARTSTOP_TIMEOUT_MILLISECONDS, "SelsaRen.Comply.Service.exe", ServiceConstants.OTHER_PROCESS_NAMES);
        }    
    }
}
