using System;
using System.ServiceProcess;

namespace SelsaRen.Comply.Shared.Service.Generic
{
    /// <summary>
    /// Stops a Windows service and waits until it has stopped.
    /// </summary>
    public static class ServiceStoppingUtility
    {
        /// <summary>
        /// True when the service has stopped within the timeout (0: wait as long as it takes).
        /// </summary>
        public static bool StopServiceAndWaitForExit(string serviceName, int timeoutInMilliseconds)
        {
            ServiceController service = GenericServiceInstaller.GetService(serviceName);
            if (service == null)
                return false;

            try
            {
                if (service.Status != ServiceControllerStatus.Stopped && service.Status != ServiceControllerStatus.StopPending)
                    service.Stop();

                if (timeoutInMilliseconds > 0)
                    service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMilliseconds(timeoutInMilliseconds));
                else
                    service.WaitForStatus(ServiceControllerStatus.Stopped);
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, "Error stopping service:");
                return false;
            }
        }
    }
}
