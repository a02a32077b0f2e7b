/*
 * Extends the base actor with a notification sent to the manager actor when the pump thread ends,
 * and with a helper that quarantines a file and records success or failure as an audit event.
 */
using System;
using System.IO;
using SelsaRen.Comply.Processor.Messages;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Processor.Actors
{
    internal abstract class ManagedActor : Actor
    {
        protected ManagedActor(ComplyProcessor processor, ActorType type,
                ActorCategory category, Configuration config)
            : base(processor, type, category, config)
        {
        }

        protected sealed override void ActorThreadStopped()
        {
            // Runs in the pump's finally block; because the destination is the manager actor, the
            // message goes through the dispatcher unless this actor is itself of that type.
            SendMessage(ActorType.ManagerActor, MessageType.ManagedActorStopped);
        }

        #region ### Methods ###

        protected override void DisposeAdditional(bool disposing)
        {
        }

        protected void QuarantineFile(string fileName)
        {
            // The size is read before the try, so a missing file throws from FileInfo.Length
            // without writing a failure event.
            var collectedSize = new FileInfo(fileName).Length;

            /* Empty files are deleted instead of being moved */
            try
            {
                if (collectedSize == 0)
                {
                    File.Delete(fileName);
                }
                else
                {
                    // The file keeps its name inside QuarantinedFilesPath; File.Move throws if a
                    // file of that name is already there.
                    File.Move(fileName,
                        Path.Combine(CurrentConfiguration.QuarantinedFilesPath, Path.GetFileName(fileName)));
                }

                WriteEvent(AuditEventType.FileQuarantined,
                       customData: new object[]
                    {
                        "FileName", fileName,
                        "Path", CurrentConfiguration.QuarantinedFilesPath,
                        "Size", collectedSize
                    });
            }
            catch (Exception ex)
            {
                WriteEvent(AuditEventType.FileQuarantiningFailed,
                       textData: ex.ToString(),
                       customData: new object[]
                    {
                        "FileName", fileName,
                        "Path", CurrentConfiguration.QuarantinedFilesPath,
                        "Size", collectedSize
                    });
                // The failure event is written first, and then the original exception is rethrown
                // to the caller.
                throw;
            }
        }

        #endregion ### Methods ###
    }
}
