/*
 * Answers central's request for this instance's logs. It walks three directory levels up from the
 * active trace file path, zips the log files found there into memory, and sends the bytes to
 * central together with the instance id.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using SelsaRen.Comply.Processor.Messages;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply.Processor.Actors
{
    internal class AlertsDistributedFileSystemActor : FileSystemActor,
        SelsaRen.Shared.Engine.IVisitor<SendLogsToCentralMessage>
    {
        public AlertsDistributedFileSystemActor(ComplyProcessor processor, Configuration config)
            : base(processor, ActorType.AlertsDistributedFileSystemActor, ActorCategory.DistributedComply, config)
        {
        }

        # region Public methods

        #region IVisitor<SendLogsToCentralMessage> Members
        public void Visit(SendLogsToCentralMessage visited)
        {
            DirectoryInfo acqDir = null;
            try
            {
                // For a trace file at X\Inst\Data\Trace\file.trc, the result is X\Inst. Any
                // failure on the way is swallowed and leaves acqDir null.
                acqDir = Directory.GetParent(
                Directory.GetParent(
                Directory.GetParent(
                CurrentConfiguration.ActiveTraceFilePath
                ).FullName).FullName);
            }
            catch { }

            // When no directory is found, only a warning is logged and nothing is sent to central.
            if (acqDir == null)
            {
                Logger.Warning("Could not determine SelsaRen Comply directory for this instance.");
                return;
            }

            MemoryStream memStream = FileSystemActor.ZipLogFiles(acqDir);

            this.Parent.Client.SendMessage<CommLogsAuditingResponse>(new CommLogsAuditingResponse(InstanceId, memStream.ToArray()), 30000);
        }
        #endregion

        # endregion Public methods
    }
}
