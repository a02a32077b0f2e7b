/*
 * Zips the log files from the product's default folder and sends them to central as a logs
 * response for this instance, with a 30000 timeout. If the folder cannot be resolved, a warning is
 * logged and nothing is sent.
 */
using System.IO;
using System.Threading.Tasks;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply.Processor.Distributed
{
    public class AlertsDistributedFileSystemActor : WorkerActor<DistributedMangerActor>
    {
        public AlertsDistributedFileSystemActor(DistributedMangerActor managerActor)
            : base(managerActor)
        {
        }

        public Task SendLogsToCentral()
        {
            return Invoke(() =>
            {
                DirectoryInfo di = null;
                // The empty catch leaves di null, so any failure to build the DirectoryInfo ends
                // in the warning below.
                try
                {
                    di = new DirectoryInfo(ComplyFileSystem.DefaultFolder);
                }
                catch
                {
                    
                }

                if (di == null)
                {
                    Logger.Warning("Could not determine SelsaRen Comply directory for this instance.");
                    return;
                }
                
                var ms = ZipHelper.ZipLogFiles(new[] { di });
  
                // The send result is not checked.
                ManagerActor.CommunicationManager.SendMessage(new CommLogsAuditingResponse(
                    ManagerActor.Data.Instance, ms.ToArray()), 30000);
            });
        }
    }
}
