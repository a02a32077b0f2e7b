/*
 * Sends package files from the packages folder to the central instance. A one-shot timer triggers
 * a folder scan, then re-arms itself for ten minutes later. The scan queues each unclaimed,
 * openable package, oldest first. Each package is claimed in m_processingPackages before a process
 * message is sent. Processing asks central for permission, uploads the bytes, then deletes or
 * renames the file on success or quarantines it on failure, and always releases the claim.
 */
using System.Linq;
using System.Threading;
using SelsaRen.Comply.Processor.Messages;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Shared.Engine;
using System.IO;
using System.Collections.Generic;

namespace SelsaRen.Comply.Processor.Actors.Distributed
{
    internal sealed class PackageSendingActor : ManagedActor, IVisitor<SendPackageToCentralMessage>, IVisitor<CheckPackagesOnFsMessage>, IVisitor<ProcessSendPackageToCentralMessage>
    {
        /// <summary>
        /// Milliseconds between folder scans.
        /// </summary>
        private int TIME_BETWEEN_FS_CHECK = 10 * 60 * 1000; //10 minutes
        private Timer m_checkPackagesTimer;
        /// <summary>
        /// Used as a set of package paths being handled; the values are always null.
        /// </summary>
        private Dictionary<string, string> m_processingPackages;

        internal PackageSendingActor(ComplyProcessor processor, Configuration config)
            : base(processor, ActorType.PackageSendingActor, ActorCategory.DistributedComply, config)
        {
        }

        protected override void StartActorMessageReceived(StartActorMessage message)
        {
            // Due time 0 and period 0 fire the callback once straight away; CheckFreePackages
            // re-arms it, so callbacks never overlap.
            m_checkPackagesTimer = new Timer(CheckFreePackages, null, 0, 0);
            m_processingPackages = new Dictionary<string, string>();
        }

        protected override void StopActorMessageReceived(StopActorMessage message)
        {
            JoinDisposeTimer(m_checkPackagesTimer);
            m_checkPackagesTimer = null;
        }

        private void CheckFreePackages(object state)
        {
            SendMessage(new CheckPackagesOnFsMessage());
            m_checkPackagesTimer.Change(TIME_BETWEEN_FS_CHECK, 0);
        }

        public void Visit(SendPackageToCentralMessage visited)
        {
            // A file can be queued twice by scans that run close together; the second message
            // finds the claim and does nothing.
            if (!m_processingPackages.ContainsKey(visited.PackageFileName))
            {
                m_processingPackages[visited.PackageFileName] = null;
                SendMessage(new ProcessSendPackageToCentralMessage(visited.PackageFileName));
            }
        }

        public void Visit(CheckPackagesOnFsMessage visited)
        {
            // Creation time ascending, so older packages are sent first.
            var orderedFilePaths = Directory.GetFiles(CurrentConfiguration.PackagesPath, "*.SelsaRenComplyPackage", SearchOption.TopDirectoryOnly)
                                            .Select(fileName => new { fileName, creationTime = File.GetCreationTime(fileName) })
                                            .OrderBy(a => a.creationTime)
                                            .Select(a => a.fileName)
                                            .ToList();
            foreach (var file in orderedFilePaths)
            {
                //check if some other thread is already processing this file
                if (!m_processingPackages.ContainsKey(file) && FileSystemTester.CanOpenFile(file))
                {
                    SendMessage(new SendPackageToCentralMessage(file));
                }
            }
        }

        public void Visit(ProcessSendPackageToCentralMessage visited)
        {
            try
            {
                // If central declines or does not answer, nothing is changed. The claim is
                // released in finally, so the next scan retries the file.
                var cancomm = Parent.Client.SendMessage<CommCanSendPackageMessagecs>(new CommCanSendPackageMessagecs(), 30000);
                if (cancomm.Success && cancomm.Message.CanSend)
                {
                    var comm = new CommPackageAvailableMessage();
                    comm.PackageFileName = visited.PackageFileName;
                    comm.PackageData = ReadAllBytesWithTimeout(visited.PackageFileName);
                    const int timeoutSend = 10 * 60 * 1000;
                    // The upload gets up to 10 minutes.
                    var send = Parent.Client.SendMessage(comm, timeoutSend);
                    if (send.Success)
                    {
                        string deleteOrRenameFileName = FileSystemTester.AddFileNameSufix(visited.PackageFileName, "delete");
                        if (
                            !FileSystemTester.TryDeleteOrRenameFile(visited.PackageFileName))
                        {
                            LogHelper.Log("Failed to delete or rename file - {0}", visited.PackageFileName);
                        }
                    }
                    else
                    {
                        QuarantineFile(visited.PackageFileName);
                    }
                    
                }
            }
            finally
            {
                // Runs even when reading or sending throws, so a failed file is not left claimed
                // forever.
                m_processingPackages.Remove(visited.PackageFileName);
            }
        }

        /// <summary>
        /// On an IOException it waits for the file to unlock with a limit of 2000 and retries once.
        /// A second failure propagates.
        /// </summary>
        private static byte[] ReadAllBytesWithTimeout(string fileName)
        {
            try
            {
                return File.ReadAllBytes(fileName);
            }
            catch (IOException)
            {
                FileSystemTester.WaitForFileToUnlock(fileName, 2000);
                return File.ReadAllBytes(fileName);
            }
        }
    }
}
