/*
 * Packs the instance's log folder into an archive and sends it to the central side as a logs
 * response message. SendLogsToCentral does its work inside the base Invoke call. It resolves the
 * folder from ComplyFileSystem.DefaultFolder, zips it with ZipHelper and hands the bytes, tagged
 * with the manager's instance, to the manager's communication manager.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SelsaRen.Audit.BeforeAfter.AppLogic.Validation;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.SystemStatus;
using SelsaRen.Comply.Shared.SystemStatus.StatusTypes;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply.Processor.Distributed
{
    public class AlertsDistributedFileSystemActor : WorkerActor<DistributedMangerActor>
    {
        #region Ctor

        public AlertsDistributedFileSystemActor(DistributedMangerActor managerActor)
            : base(managerActor)
        {
        }

        #endregion

        #region API

        public Task SendLogsToCentral()
        {
            return Invoke(() =>
            {
                DirectoryInfo loggingFolder = null;

                try
                {
                    loggingFolder = new System.IO.DirectoryInfo(ComplyFileSystem.DefaultFolder);
                }
                catch
                {
                }

                // Any exception while building the DirectoryInfo leaves the variable null, so a
                // bad path ends with this warning and nothing is sent.
                if (loggingFolder == null)
                {
                    Logger.Warning("Could not determine SelsaRen Audit directory for this instance.");
                    return;
                }

                var cabinet = SelsaRen.Comply.Shared.Helpers.ZipHelper.ZipLogFiles(new DirectoryInfo[] { loggingFolder });
                ManagerActor.CommunicationManager.SendMessage(new CommLogsAuditingResponse(ManagerActor.Data.Instance, cabinet.ToArray()), 30000);
            });
        }

        #endregion
    }
}
