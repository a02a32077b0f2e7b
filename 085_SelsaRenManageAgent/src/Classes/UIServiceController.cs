/*
 * Sends job notifications to the console's UI service on background tasks, looking up the console
 * address from the central repository on every call. A blank address skips the call, and any
 * exception is logged rather than passed on. This includes the case where the repository has not
 * been loaded yet.
 */
using System;
using System.Threading.Tasks;
using SelsaRen.Common.Logging;
using SelsaRen.Manage.Communications;
using SelsaRen.Manage.Communications.UIServiceReference;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Enums;

namespace SelsaRen.Manage.Agent.Classes
{
    public class UIServiceController
    {
        /// <summary>
        /// Fire-and-forget: callers get no result or error, and the notification may arrive after
        /// the caller has moved on.
        /// </summary>
        public static async void NotifyCommandExecuted(Guid jobId, OperationStatus status)
        {
            await Task.Run(() =>
            {
                try
                {
                    var url = MainManager.Instance.CentralRepository.GetConsoleAdress();
                    if (string.IsNullOrWhiteSpace(url))
                    {
                        return;
                    }
                    // A new client is created for each notification and closed right after the
                    // single call.
                    var uiClient = ServiceUtils.GetUIClient(url);
                    uiClient.NotifyCommandExecuted(jobId, status);
                    uiClient.Close();
                }
                catch (Exception e)
                {
                    Logger.Exception(e);
                }
            });
        }

        public static async void UpdateJobStatus(int jobId, JobStatusEnum status)
        {
            await Task.Run(() =>
            {
                try
                {
                    var url = MainManager.Instance.CentralRepository.GetConsoleAdress();
                    if (string.IsNullOrWhiteSpace(url))
                    {
                        return;
                    }
                    var uiClient = ServiceUtils.GetUIClient(url);
                    uiClient.UpdateJobStatus(jobId, status);
                    uiClient.Close();
                }
                catch (Exception e)
                {
                    Logger.Exception(e);
                }
            });
        }
    }
}
