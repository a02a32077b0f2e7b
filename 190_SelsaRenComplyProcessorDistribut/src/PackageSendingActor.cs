/*
 * Sends packages to the central server through the manager's communication manager, or buffers
 * them as files in the packages folder. At most 20 packages are in flight at once; extra ones are
 * saved to disk and marked available. Started, the periodic callback, and each successful send
 * scan or pick up pending files so the disk backlog drains one package at a time. The scheduled
 * set also tells the upgrade handler whether sends are still pending.
 */
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Messages;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace SelsaRen.Comply.Processor.Distributed
{
    public class PackageSendingActor : WorkerActor<DistributedMangerActor>
    {
        /// <summary>
        /// Above this many in-flight sends, ProcessPackage writes the package to disk instead of
        /// sending it.
        /// </summary>
        const int MAXIMUM_NUMBER_OF_PACKAGES_BUFFERED = 20;
        /// <summary>
        /// File names with a send in progress, compared case-insensitively.
        /// </summary>
        ConcurrentDictionary<String, Boolean> m_scheduledPackages;
        /// <summary>
        /// File names on disk waiting to be sent, compared case-insensitively.
        /// </summary>
        ConcurrentDictionary<String, Boolean> m_availablePackages;

        protected override int CallbackTimeoutInMilliseconds
        {
            get
            {
                return 600000; // 10 minutes
            }
        }

        protected override bool SupportsPeriodicalCallback
        {
            get
            {
                return true;
            }
        }
        public PackageSendingActor(DistributedMangerActor manager)
            : base(manager)
        {            
        }

        /// <summary>
        /// Both dictionaries are created in Started, so Started must run before this is called.
        /// </summary>
        public Task<bool> ProcessPackage(Package package)
        {
            if (m_scheduledPackages.Count < MAXIMUM_NUMBER_OF_PACKAGES_BUFFERED)
            {
                // Marked as scheduled before sending, so ProcessNextPackage does not pick the same
                // file. RemovePackage or a failed send clears the mark.
                m_scheduledPackages[package.FileName] = true;
                return SendPackageToCentral(package);                
            }
            else
            {
                // Overflow path: the save runs synchronously, so the returned task is already
                // complete, with false if the save threw.
                m_availablePackages[package.FileName] = true;
                var taskSavePackageToFile = new Task<bool>(TrySavePackageToFile, package);
                taskSavePackageToFile.RunSynchronously();
                return taskSavePackageToFile;
            }
        }
        private bool TrySavePackageToFile(object o)
        {
            try
            {
                SavePackageToFile(o);
                return true;
            }
            catch
            {
                return false;
            }
        }
        private void SavePackageToFile(Object o)
        {
            Package package = (Package)o;
            package.SaveToFile(ManagerActor.Data.PackagesFolder);
        }
        protected override void PeriodicalCallback()
        {
            CheckPackagesOnFs();
        }
        protected override void Started()
        {
            // Both maps are recreated on each start, so marks from before a restart are lost and
            // rebuilt by the folder scan.
            m_scheduledPackages = new ConcurrentDictionary<string, bool>(StringComparer.CurrentCultureIgnoreCase);
            m_availablePackages = new ConcurrentDictionary<string, bool>(StringComparer.CurrentCultureIgnoreCase);
            CheckPackagesOnFs();
        }

        public Boolean HasScheduledPackages { get { return m_scheduledPackages.Count > 0; } }

        private Task CheckPackagesOnFs()
        {
            return Invoke(() =>
                {
                    // Files are visited oldest first by creation time. A file that cannot be
                    // opened is skipped and picked up on a later scan.
                    Directory.GetFiles(ManagerActor.Data.PackagesFolder, "*.SelsaRenComplyPackage", SearchOption.TopDirectoryOnly)
                        .Select(fullFileName => new { fullFileName, creationTime = File.GetCreationTime(fullFileName) })
                        .Select(a => new { a, fileName = Path.GetFileName(a.fullFileName) })
                        .OrderBy(a => a.a.creationTime).Select(a => a.fileName)
                        .Foreach(file =>
                            {
                                if (FileSystemTester.CanOpenFile(Path.Combine(ManagerActor.Data.PackagesFolder, file)))
                                    m_availablePackages[file] = true;
                            });
                    ForceInvoke(() => ProcessNextPackage());
                });
        }

        private Task ProcessNextPackage()
        {
            return Invoke(() =>
                {
                    // Takes an available file that is not being sent. Key is null when every
                    // available file is already scheduled, so nothing is sent.
                    String fileNameToSend = m_availablePackages.FirstOrDefault(p => m_scheduledPackages.ContainsKey(p.Key) == false).Key;
                    if (fileNameToSend != null)
                        SendPackageToCentral(Package.LoadFromFile(Path.Combine(ManagerActor.Data.PackagesFolder, fileNameToSend)));
                }); 
        }

        private Task<Boolean> SendPackageToCentral(Package package)
        {
            return Invoke(() =>
                {
                    Boolean result = false;
                    // The central server is asked first. Data is sent only if that request
                    // succeeds and it answers CanSend.
                    var canSendResult = ManagerActor.CommunicationManager.SendMessage(new CommCanSendPackageMessagecs());
                    // If the central server declines (CanSend false) after a successful query,
                    // result is false and the package is saved to disk below.
                    result = canSendResult.Success && canSendResult.Message.CanSend;
                    if (result)
                    {

                        CommPackageAvailableMessage message = new CommPackageAvailableMessage();
                        message.PackageData = package.SaveToByteArry();
                        var messageResult = ManagerActor.CommunicationManager.SendMessage(message);
                        // On success the file is deleted and both marks are cleared; on failure
                        // the marks are cleared and the file stays.
                        RemovePackage(package, messageResult.Success);
                        result = messageResult.Success;
                    }
                    if (!result)
                    {
                        m_scheduledPackages.TryRemove(package.FileName);
                        try
                        {
                            LogHelper.Warn("Failed to send package over communication to Central Instance. Attempting to save package in folder: {0}", ManagerActor.Data.PackagesFolder);
                            package.SaveToFile(ManagerActor.Data.PackagesFolder);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Error("Failed to save package to FS when sending to Central instance. Details: {0}", ex.Message);
                            // False only when the package could neither be sent nor saved to disk.
                            return false;
                        }
                    }
                    // Each successful send starts the next pending package, so the backlog drains
                    // one package at a time. After a failure the periodic scan retries later.
                    if (result)
                        ForceInvoke(() => ProcessNextPackage());
                    // True means the package was either delivered or kept on disk for a later
                    // send.
                    return true;
                });
        }
        private void RemovePackage(Package package, Boolean deletePackage)
        {
            // Clearing both marks means a later ProcessNextPackage will not choose this file again
            // unless a scan marks it again.
            m_scheduledPackages.TryRemove(package.FileName);
            m_availablePackages.TryRemove(package.FileName);
            if (deletePackage)
            {
                string packageFileNameWithPath = package.GetFullName(ManagerActor.Data.PackagesFolder);
                // If the file cannot be deleted it is renamed instead, which keeps it out of the
                // "*.SelsaRenComplyPackage" scan. A failure of both is only logged.
                if (FileSystemTester.TryDeleteOrRenameFile(packageFileNameWithPath) == false)
                    LogHelper.Log("Failed to delete or rename file - {0}", packageFileNameWithPath);
            }
        }

    }
    
}
