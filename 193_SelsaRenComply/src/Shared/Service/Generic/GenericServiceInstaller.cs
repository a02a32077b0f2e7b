using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;

namespace SelsaRen.Comply.Shared.Service.Generic
{
    /// <summary>
    /// Finds, starts, stops and removes a Windows service by its name through the service control manager.
    /// </summary>
    public static class GenericServiceInstaller
    {
        /// <summary>
        /// The service of that name, or null when none is installed.
        /// </summary>
        public static ServiceController GetService(string serviceName)
        {
            return ServiceController.GetServices().FirstOrDefault(s => string.Equals(s.ServiceName, serviceName, StringComparison.OrdinalIgnoreCase));
        }

        public static bool IsServiceInstalled(string serviceName)
        {
            return GetService(serviceName) != null;
        }

        public static void StartService(string serviceName)
        {
            ServiceController service = GetService(serviceName);
            if (service == null)
            {
                LogHelper.Error("Can't start {0}, it doesn't exist.", serviceName);
                return;
            }
            if (service.Status != ServiceControllerStatus.Running)
            {
                service.Start();
                service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
            }
        }

        /// <summary>
        /// Stops the service; what is still running after the timeout (the service exe and the other processes) is killed.
        /// </summary>
        public static void StopServiceWaitForExitKillProcesses(string serviceName, int timeoutInMilliseconds, string serviceExeName, string[] otherProcessNames)
        {
            ServiceController service = GetService(serviceName);
            if (service != null && service.Status != ServiceControllerStatus.Stopped)
            {
                ServiceStoppingUtility.StopServiceAndWaitForExit(serviceName, timeoutInMilliseconds);
            }
            KillOtherProcesses(serviceExeName == null ? otherProcessNames : new[] { serviceExeName }.Concat(otherProcessNames ?? new string[0]).ToArray(), timeoutInMilliseconds);
        }

        /// <summary>
        /// Stops the service, then removes it from the service control manager.
        /// </summary>
        public static void UninstallService(string serviceName, int timeoutInMilliseconds, string serviceExeName, string[] otherProcessNames)
        {
            if (!IsServiceInstalled(serviceName))
            {
                LogHelper.Log("Service isn't installed: ", serviceName);
                return;
            }
            StopServiceWaitForExitKillProcesses(serviceName, timeoutInMilliseconds, serviceExeName, otherProcessNames);
            NativeServiceApiWrapper.Uninstall(serviceName);
            LogHelper.Log("Service uninstalled: ", serviceName);
        }

        /// <summary>
        /// Kills the processes of the given exe names (with or without ".exe"); true when all of them have exited
        /// within the timeout (0: 10 s each).
        /// </summary>
        public static bool KillOtherProcesses(string[] processNames, int timeoutInMilliseconds)
        {
            bool allExited = true;
            if (processNames == null)
                return allExited;

            foreach (string name in processNames.Where(n => !string.IsNullOrEmpty(n)))
            {
                foreach (Process process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(name)))
                {
                    try
                    {
                        LogHelper.Log("Killing process: ", process.ProcessName);
                        process.Kill();
                        allExited &= process.WaitForExit(timeoutInMilliseconds > 0 ? timeoutInMilliseconds : 10000);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log(ex, "Error killing process:");
                        allExited = false;
                    }
                }
            }
            return allExited;
        }
    }
}
