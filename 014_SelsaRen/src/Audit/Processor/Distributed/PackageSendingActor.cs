using SelsaRen.Audit.Processor.Core;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Helpers;
using SelsaRen.Audit.Shared.Messages;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace SelsaRen.Audit.Processor.Distributed
{
    /// <summary>
    /// Sends audit packages to the central server. When too many sends are already scheduled, or
    /// the central server refuses or is unreachable, packages go to the packages folder. Later they
    /// are picked up oldest first, one at a time.
    /// </summary>
    public class PackageSendingActor : WorkerActor<DistributedMangerActor>
    {
        #region Private consts

        // Used to limit the numver of package files scheduled in FS in case of connection problems
        // Number of packages per connection is not limited
        private const int MAXIMUM_NUMBER_OF_PACKAGES_BUFFERED = 20;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="PackageSendingActor"/> class.
        /// </summary>
        /// <param name="manager">The manager.</param>
        public PackageSendingActor(DistributedMangerActor manager)
            : base(manager)
        {
        }

        /// <summary>
        /// Processes the package.
        /// </summary>
        /// <param name="package">The package.</param>
        public Task<bool> ProcessPackage(Package package)
        {
            // The count check and the insert are not atomic, so concurrent callers can push the
            // scheduled count slightly past 20.
            if (m_scheduledPackages.Count < MAXIMUM_NUMBER_OF_PACKAGES_BUFFERED) 
            {
                // There are no prior packages for this connection
                m_scheduledPackages[package.FileName] = true;
                // Registered as scheduled before sending, so ProcessNextPackage does not pick the
                // same file while this send is in flight.
                return SendPackageToCentral(package);
            }

            // Save the package to FS, there are some uploads in progress
            return TrySavePackageToFile(package);
        }

        /// <summary>
        /// Periodicals the callback.
        /// </summary>
        protected override void PeriodicalCallback()
        {
            // Rescans the folder on every tick so files that arrive outside ProcessPackage are
            // picked up too.
            CheckPackagesOnFs();
        }

        /// <summary>
        /// Started actor callback
        /// </summary>
        protected override void Started()
        {
            // Keys are package file names compared without case, matching file-system name
            // semantics.
            m_scheduledPackages = new ConcurrentDictionary<string, bool>(StringComparer.CurrentCultureIgnoreCase);
            m_availablePackages = new ConcurrentDictionary<string, bool>(StringComparer.CurrentCultureIgnoreCase);
            CheckPackagesOnFs();
        }

        #region Private methods

        /// <summary>
        /// Packages are registered oldest first by creation time, and ProcessNextPackage takes the
        /// first one not yet scheduled.
        /// </summary>
        private Task CheckPackagesOnFs()
        {
            return Invoke(() =>
            {
                // Register the package files found on FS, oldest first
                foreach (var item in GetPossiblePackages()
                  .Select(fullFileName =>
                    new { fullFileName, creationTime = File.GetCreationTime(fullFileName) })
                  .Select(a => 
                    new { a, fileName = Path.GetFileName(a.fullFileName) })
                  .OrderBy(a => a.a.creationTime)
                  .Select(a => new { FileName = a.fileName, a.a.fullFileName }))
                {
                    m_availablePackages[item.FileName] = true;
                }

                // Starts the send chain. Each finished send queues the next, so packages drain one
                // after another.
                ForceInvoke(() => ProcessNextPackage());
            }, false);
        }

        private void DeletePackage(Package package)
        {
            var fileName = package.GetFullName(ManagerActor.Data.PackagesFolder);
            if (!FileSystemTester.TryDeleteOrRenameFile(fileName))
            {
                Common.Logging.Logger.Error("Failed to delete or rename the package file - {0}", fileName);
            }
        }

        /// <summary>
        /// Gets the list of files with potential package files
        /// </summary>
        /// <returns></returns>
        private IEnumerable<string> GetPossiblePackages()
        {
            var directory = new DirectoryInfo(ManagerActor.Data.PackagesFolder);
            List<string> files = new List<string>();
            // Only top-level files with the package extension are picked up; the quarantine folder
            // is not scanned unless it sits inside this folder.
            foreach (var file in directory.EnumerateFiles("*.SelsaRenComplyPackage", SearchOption.TopDirectoryOnly))
            {
                files.Add(file.FullName);

                // Can't use LINQ Take here because the iterator is forward only
                if (files.Count >= 5000)
                    break;
            }
            return files;
        }

        /// <summary>
        /// Moves to quarantine.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="reason">The reason.</param>
        private void MoveToQuarantine(string fileName, string reason)
        {
            string shortFileName = Path.GetFileName(fileName);
            ManagerActor.WriteErrorEvent(string.Format("Package loading failed. Package {0} will be moved to quarantine folder due to following error: {1}", shortFileName, reason), true);

            string quarantineFileName = Path.Combine(ManagerActor.Data.QuarantineFolder, shortFileName);
            // If the move fails, the file stays in the packages folder and may be loaded again,
            // which can send the same data twice.
            if (!FileSystemTester.TryMoveFile(fileName, quarantineFileName, true))
            {
                ManagerActor.WriteErrorEvent(string.Format("Unable to move package {0} to quarantine folder. Data duplication possible.", fileName), true);
            }
            // The file is dropped from both maps either way, so it is not retried until a later
            // scan finds it again.
            RemoveFromQueue(shortFileName);
        }

        /// <summary>
        /// Processes the next package based on available and sheduled packages
        /// </summary>
        private Task ProcessNextPackage()
        {
            return Invoke(() => 
            {
                // Pick the next available package that is not scheduled yet
                string nextPackageFile = m_availablePackages.FirstOrDefault(p => !m_scheduledPackages.ContainsKey(p.Key)).Key;

                if (nextPackageFile != null)
                {
                    Package package = null;
                    string fileName = Path.Combine(ManagerActor.Data.PackagesFolder, nextPackageFile);
                    try
                    {
                        package = Package.LoadFromFile(fileName);
                        m_scheduledPackages[package.FileName] = true;
                        // A load failure is handled by this catch, a send failure by the
                        // continuation.
                        SendPackageToCentral(package).ContinueWith(t =>
                        {
                            MoveToQuarantine(fileName, t.Exception.GetBaseException().Message);
                            ForceInvoke(() => ProcessNextPackage());
                        }, TaskContinuationOptions.OnlyOnFaulted);
                    }
                    catch (Exception ex)
                    {
                        MoveToQuarantine(fileName, ex.Message);
                        // After a bad file, processing moves on to the next one so one corrupt
                        // package does not block the queue.
                        ForceInvoke(() => ProcessNextPackage());
                    }
                }
            }, false); 
        }

        private void RemoveFromQueue(string fileName)
        {
            Helper.TryRemove(m_scheduledPackages, fileName);
            Helper.TryRemove(m_availablePackages, fileName);
        }

        private bool SavePackageForLaterProcessing(Package package, string messageReason = null)
        {
            try
            {
                // A null reason means nothing is logged at debug level; failures are still logged
                // as errors below.
                if (messageReason != null)
                    Common.Logging.Logger.Debug(messageReason);
                package.SaveToFile(ManagerActor.Data.PackagesFolder);
                return true;
            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Error("Failed to save package to FS. Error details: {0}", ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Sends the package to central.
        /// </summary>
        /// <param name="package">The package.</param>
        private Task<bool> SendPackageToCentral(Package package)
        {
            return Invoke(() =>
            {
                try
                {
                    var lastPackageMessage = new CommCanSendPackageMessagecs();
                    // The central server is asked first whether it can accept a package, with a
                    // 30000 ms timeout. A failed or refused check stores the package on disk and
                    // does not continue the chain.
                    var reply = (ManagerActor.CommunicationManager.SendMessage(lastPackageMessage, 30000));
                    if (!reply.Success)
                    {
                        return SavePackageForLaterProcessing(package);
                    }
                    if (!reply.Message.CanSend)
                    {
                        return SavePackageForLaterProcessing(package, string.Format("Saving package {0} to FS because Central Instance is busy. CanSend returned false", package.FileName));
                    }
                    var packageMessage = new CommPackageAvailableMessage();
                    packageMessage.PackageData = package.SaveToByteArry();

                    if ((ManagerActor.CommunicationManager.SendMessage(packageMessage, 30000)).Success)
                    {
                        // The file is deleted only after a confirmed send; a package that arrived
                        // in memory may have no file, and a failed delete is only logged.
                        DeletePackage(package);
                        ForceInvoke(() => ProcessNextPackage());
                        return true;
                    }
                    else
                    {
                        bool result = SavePackageForLaterProcessing(package);
                        // On a send failure the next package is still tried, so a failing central
                        // server cycles through stored packages.
                        ForceInvoke(() => ProcessNextPackage());
                        return result;
                    }
                }
                finally
                {
                    // Remove from queue in case of any possible outcomes
                    RemoveFromQueue(package.FileName);
                }

            }, false);
        }

        private async Task<bool> TrySavePackageToFile(Package package)
        {
            // Runs asynchronously
            try
            {
                // The package is marked available only in the save callback, so ProcessNextPackage
                // never sees a file that is not yet written.
                await package.SaveToFileAsync(ManagerActor.Data.PackagesFolder, () =>
                {
                    m_availablePackages[package.FileName] = true;
                });
                return true;
            }
            catch
            {
                // Any save failure is swallowed and reported as false, with no logging.
                return false;
            }
        }
        #endregion

        #region Private properties

        /// <summary>
        /// Gets the callback timeout in milliseconds.
        /// </summary>
        /// <value>
        /// The callback timeout in milliseconds.
        /// </value>
        protected override int CallbackTimeoutInMilliseconds { get { return (int)TimeSpan.FromMinutes(5).TotalMilliseconds; } }

        /// <summary>
        /// Gets a value indicating whether [supports periodical callback].
        /// </summary>
        /// <value>
        /// <c>true</c> if [supports periodical callback]; otherwise, <c>false</c>.
        /// </value>
        protected override bool SupportsPeriodicalCallback { get { return true; } }

        #endregion

        #region Private fields

        private ConcurrentDictionary<string, bool> m_availablePackages;
        private ConcurrentDictionary<string, bool> m_scheduledPackages;

        #endregion

        /// <summary>
        /// Becomes true during any in-flight send and false once every send has cleared its entry.
        /// </summary>
        public bool HasScheduledPackages
        {
            get
            {
                return m_scheduledPackages.Count > 0;
            }
        }
    }
}
