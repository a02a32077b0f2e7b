/*
 * Queues outgoing audit packages for the central instance. Up to 20 are sent at once straight from
 * memory, and the rest are written to the packages folder for later. m_availablePackages holds the
 * names of package files known on disk, and m_scheduledPackages holds the names of sends in
 * progress; RemoveFromQueue drops a name from both when its send ends. CheckPackagesOnFs finds
 * saved files at start and on each periodic callback, and ProcessNextPackage sends them one at a
 * time, with SendPackageToCentral calling it again after each send. Started must run before
 * ProcessPackage because it creates both dictionaries.
 */
using SelsaRen.Comply;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Messages;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace SelsaRen.Comply.Processor.Distributed
{
    public class PackageSendingActor : WorkerActor<DistributedMangerActor>
    {
        /// <summary>
        /// Limit on names in m_scheduledPackages; once it is reached, ProcessPackage writes new
        /// packages to disk instead of sending them.
        /// </summary>
        const int MAXIMUM_NUMBER_OF_PACKAGES_BUFFERED = 20;

        /// <summary>
        /// 5 * 60 * 1000 = 300,000 ms, that is five minutes.
        /// </summary>
        protected override int CallbackTimeoutInMilliseconds => 5 * 60 * 1000;
        protected override bool SupportsPeriodicalCallback => true;

        /// <summary>
        /// Names of packages whose send is in progress, compared ignoring case; ProcessPackage
        /// checks this count against the limit.
        /// </summary>
        ConcurrentDictionary<string, bool> m_scheduledPackages;

        /// <summary>
        /// Names of package files in the packages folder waiting to be sent; ProcessNextPackage
        /// takes the first one here that is not already scheduled.
        /// </summary>
        ConcurrentDictionary<string, bool> m_availablePackages;

        public PackageSendingActor(DistributedMangerActor manager)
            : base(manager)
        {
        }

        /// <summary>
        /// Example: with 19 names scheduled, the package is marked and sent now; with 20, it is
        /// written to the packages folder and waits for ProcessNextPackage.
        /// </summary>
        public Task<bool> ProcessPackage(Package package)
        {
            if (m_scheduledPackages.Count < MAXIMUM_NUMBER_OF_PACKAGES_BUFFERED)
            {
                m_scheduledPackages[package.FileName] = true;
                return SendPackageToCentral(package);
            }

            return TrySavePackageToFile(package);
        }

        /// <summary>
        /// Any exception while writing is swallowed and reported only as false; the callback
        /// registers the name as available on disk.
        /// </summary>
        private async Task<bool> TrySavePackageToFile(Package package)
        {
            try
            {
                await package.SaveToFileAsync(ManagerActor.Data.PackagesFolder, () => m_availablePackages[package.FileName] = true);
                return true;
            }
            catch
            {
                return false;
            }
        }

        protected override void PeriodicalCallback()
        {
            LogHelper.Debug("PackageSendingActor.PeriodicalCallback executing. ");
            CheckPackagesOnFs();
        }

        protected override void Started()
        {
            m_scheduledPackages = new ConcurrentDictionary<string, bool>(StringComparer.CurrentCultureIgnoreCase);
            m_availablePackages = new ConcurrentDictionary<string, bool>(StringComparer.CurrentCultureIgnoreCase);
            // Picks up packages left in the folder by earlier runs.
            CheckPackagesOnFs();
        }

        /// <summary>
        /// True while any send is in progress, including sends of packages loaded from disk.
        /// </summary>
        public bool HasScheduledPackages => m_scheduledPackages.Count > 0;

        /// <summary>
        /// Records every matching file name in m_availablePackages, in order of creation time, then
        /// starts the send chain.
        /// </summary>
        private Task CheckPackagesOnFs()
        {
            return Invoke(() =>
            {
                GetPossiblePackages()
                    .Select(fullFileName => new { fullFileName, creationTime = File.GetCreationTime(fullFileName) })
                    .Select(a => new { a, fileName = Path.GetFileName(a.fullFileName) })
                    .OrderBy(a => a.a.creationTime)
                    .Select(a => new { FileName = a.fileName, a.a.fullFileName })
                    .Foreach(file => m_availablePackages[file.FileName] = true);

                ForceInvoke(() => ProcessNextPackage());
                LogHelper.Debug("PackageSendingActor.CheckPackagesOnFs executed. Total packages available {0}", m_availablePackages.Count);
            });
        }

        /// <summary>
        /// Sends one saved package. The chain goes on through SendPackageToCentral when the send
        /// completes, or through this method again when loading or sending fails.
        /// </summary>
        private Task ProcessNextPackage()
        {
            return Invoke(() =>
            {
                var nextFile = m_availablePackages.FirstOrDefault(p => !m_scheduledPackages.ContainsKey(p.Key)).Key;

                if (nextFile != null)
                {
                    Package package = null;

                    var fullFileName = Path.Combine(ManagerActor.Data.PackagesFolder, nextFile);
                    // Marking the name before loading keeps later calls from picking the same file
                    // while this one is in flight.
                    m_scheduledPackages[nextFile] = true;

                    try
                    {
                        package = Package.LoadFromFile(fullFileName);
                        // Only a faulted send is handled here; refusals and failed replies are
                        // saved back to disk inside SendPackageToCentral.
                        SendPackageToCentral(package).ContinueWith(t =>
                        {
                            MoveToQuarantine(fullFileName, t.Exception.GetBaseException().Message);
                            ForceInvoke(() => ProcessNextPackage());
                        }, TaskContinuationOptions.OnlyOnFaulted);
                    }
                    catch (Exception exc)
                    {
                        // A file that cannot be loaded is quarantined, so the next folder scan
                        // does not pick it again.
                        MoveToQuarantine(fullFileName, exc.Message);
                        ForceInvoke(() => ProcessNextPackage());
                    }
                }
            });
        }

        /// <summary>
        /// Two-step exchange: it asks whether Central can take a package, then sends the package
        /// bytes, and each message waits up to 30000 ms.
        /// </summary>
        private Task<bool> SendPackageToCentral(Package package)
        {
            return Invoke(() =>
            {
                try
                {
                    CommCanSendPackageMessagecs canSendMessage = new CommCanSendPackageMessagecs();

                    // Message to ask if Central is able to handle new package
                    ReplyMessage<CommCanSendPackageMessagecs> replyMessage = ManagerActor.CommunicationManager
                        .SendMessage<CommCanSendPackageMessagecs>(canSendMessage, 30000);

                    // When the ask gets no reply, the package is written back to disk and no
                    // further package is started; the next periodic scan resumes the chain.
                    if (!replyMessage.Success)
                        return SavePackageForLaterProcessing(package);

                    if (!replyMessage.Message.CanSend)
                    {
                        string saveReason = $"Saving package {package.FileName} to FS because Central Instance is busy. CanSend returned false";
                        return SavePackageForLaterProcessing(package, saveReason);
                    }

                    CommPackageAvailableMessage packageMessage = new CommPackageAvailableMessage();
                    packageMessage.PackageData = package.SaveToByteArry();

                    var response = ManagerActor.CommunicationManager.SendMessage<CommPackageAvailableMessage>(packageMessage, 30000);

                    if (response.Success)
                    {
                        // The disk copy, if any, is deleted only after Central has accepted the
                        // package.
                        DeletePackage(package);
                        ForceInvoke(() => ProcessNextPackage());

                        return true;
                    }

                    // A failed send puts the package back on disk but still moves on to the next
                    // one.
                    var saveResponse = SavePackageForLaterProcessing(package);
                    ForceInvoke(() => ProcessNextPackage());
                    return saveResponse;
                }
                finally
                {
                    // This runs on every path, so a package saved back to disk is no longer listed
                    // as available until the next folder scan finds it again.
                    RemoveFromQueue(package.FileName);
                }
            }, false);
        }

        /// <summary>
        /// Synchronous save used during a send; it logs the error and returns false instead of
        /// throwing.
        /// </summary>
        bool SavePackageForLaterProcessing(Package package, string messageReason = null)
        {
            try
            {
                if (messageReason != null)
                    LogHelper.Debug(messageReason);

                package.SaveToFile(ManagerActor.Data.PackagesFolder);
                return true;
            }
            catch (Exception exc)
            {
                LogHelper.Error("Failed to save package to FS. Error details: {0}", exc.ToString());
                return false;
            }
        }

        /// <summary>
        /// fileName is a full path, but the dictionaries are keyed by the bare file name, so the
        /// removal uses onlyFileName.
        /// </summary>
        void MoveToQuarantine(string fileName, string reason)
        {
            var onlyFileName = Path.GetFileName(fileName);


            ManagerActor.WriteErrorEvent($"Package loading failed. Package {onlyFileName} will be moved to quarantine folder due to following error: {reason}", true);

            var newFileName = Path.Combine(ManagerActor.Data.QuarantineFolder, onlyFileName);

            if (!FileSystemTester.TryMoveFile(fileName, newFileName))
            {
                ManagerActor.WriteErrorEvent($"Unable to move package {fileName} to quarantine folder. Data duplication possible.", true);
            }

            RemoveFromQueue(onlyFileName);
        }

        void RemoveFromQueue(string fileName)
        {
            m_scheduledPackages.TryRemove(fileName);
            m_availablePackages.TryRemove(fileName);
        }

        /// <summary>
        /// Packages sent straight from memory reach this method too; a failed delete or rename is
        /// only logged.
        /// </summary>
        void DeletePackage(Package package)
        {
            var fullFileName = package.GetFullName(ManagerActor.Data.PackagesFolder);
            if (!FileSystemTester.TryDeleteOrRenameFile(fullFileName))
            {
                LogHelper.Error("Failed to delete or rename the package file - {0}", fullFileName);
            }
        }

        /// <summary>
        /// Lists package files in the top level of the packages folder only, stopping after 5000 so
        /// one scan stays bounded.
        /// </summary>
        IEnumerable<string> GetPossiblePackages()
        {
            var dirInfo = new DirectoryInfo(ManagerActor.Data.PackagesFolder);

            List<string> possibleFiles = new List<string>();

            foreach (var file in dirInfo.EnumerateFiles("*.SelsaRenComplyPackage", SearchOption.TopDirectoryOnly))
            {
                possibleFiles.Add(file.FullName);
                if (possibleFiles.Count >= 5000)
                    break;
            }

            return possibleFiles;
        }
    }
}
