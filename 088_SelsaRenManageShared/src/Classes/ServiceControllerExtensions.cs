/*
 * Async wrappers that start, restart or stop a Windows service through a ServiceController and
 * report success in a message box. Each wrapper runs the blocking Start, Stop or Continue call and
 * its WaitForStatus on a thread-pool task, so the caller's thread isn't held while the service
 * changes state. WaitForStatus is called without a timeout, so each task waits until the target
 * status is reached.
 */
using System.ServiceProcess;
using System.Threading.Tasks;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.Shared.Properties;

namespace SelsaRen.Manage.Shared.Classes
{
    /// <summary>
    /// Async extensions for the <see cref="ServiceController"/> class.
    /// </summary>
    internal static class ServiceControllerExtensions
    {
        /// <summary>
        /// Does nothing, and shows no message, unless the service is Stopped or Paused. A running
        /// or pending service is left as it is.
        /// </summary>
        public static async Task StartAsync(this ServiceController service)
        {
            if (service.Status == ServiceControllerStatus.Stopped
                || service.Status == ServiceControllerStatus.Paused)
            {
                // A stopped service is started here. Once WaitForStatus has seen Running, the
                // Paused check below no longer matches.
                if (service.Status == ServiceControllerStatus.Stopped)
                {
                    await Task.Run(() =>
                    {
                        service.Start();
                        service.WaitForStatus(ServiceControllerStatus.Running);
                    });

                }

                // A paused service is resumed with Continue rather than Start.
                if (service.Status == ServiceControllerStatus.Paused)
                {
                    await Task.Run(() =>
                    {
                        service.Continue();
                        service.WaitForStatus(ServiceControllerStatus.Running);
                    });

                }
                // The message names the service and machine taken from the controller and is shown
                // only after the service reached Running.
                MetroMessage.Info(null, string.Format(Resources.ServiceStartedSuccessful, service.ServiceName, service.MachineName));
            }
        }

        /// <summary>
        /// Unlike start and stop, restart has no status precondition and always shows its message
        /// once the service is running again.
        /// </summary>
        public static async Task RestartAsync(this ServiceController service)
        {
            await Task.Run(() =>
            {
                // Stop is skipped when the service is already stopped or stopping. The wait below
                // still applies, so a stop that is in progress is waited out before Start.
                if (service.Status != ServiceControllerStatus.Stopped && service.Status != ServiceControllerStatus.StopPending)
                {
                    service.Stop();
                }

                service.WaitForStatus(ServiceControllerStatus.Stopped);
                service.Start();
                service.WaitForStatus(ServiceControllerStatus.Running);
            });

            MetroMessage.Info(null, string.Format(Resources.ServiceRestartedSuccessful, service.ServiceName, service.MachineName));
        }

        /// <summary>
        /// Acts only on Running or Paused services. Any other status, including pending ones,
        /// returns without a message.
        /// </summary>
        public static async Task StopAsync(this ServiceController service)
        {
            if (service.Status == ServiceControllerStatus.Running
                || service.Status == ServiceControllerStatus.Paused)
            {
                await Task.Run(() =>
                {
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped);
                });

                MetroMessage.Info(null, string.Format(Resources.ServiceStoppedSuccessful, service.ServiceName, service.MachineName));
            }
        }
    }
}
