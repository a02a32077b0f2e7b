/*
 * Collects zipped log archives from the central host and from one auditing instance per other host
 * into the collected-logs folder, and reports progress to the GUI client. LogsInitiateCollecting
 * rebuilds the pending-server list, starts a one-minute timer, and immediately zips the central's
 * own default folder and passes it to LogsArrived. LogsArrived writes each expected archive as a
 * per-host zip file and drops that instance from the pending list. It then sends a progress
 * message, or a completion message and a timer stop once the list is empty. If the timer fires
 * first, TimerBeat stops it and reports the servers still pending. The pending list is shared by
 * the timer callback and the Invoke bodies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Messages;
using System.Timers;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Shared.Communication;
using Timer = System.Timers.Timer;

namespace SelsaRen.Comply.Processor.Central
{
    /// <summary>
    /// Alerts central actor that is in charge of file system operations
    /// regarding alerts.
    /// </summary>
    public class AlertsCentralFileSystemActor : WorkerActor<CentralManagerActor>
    {
        #region Consts

        /// <summary>
        /// Time in milliseconds (60000 = one minute) after which the still-pending servers are
        /// reported to the GUI.
        /// </summary>
        private const int LOG_COLLECTION_TIMEOUT = 60000;

        #endregion

        #region Fields

        /// <summary>
        /// Flag holding 0 or 1; it keeps overlapping Elapsed callbacks from both sending a report.
        /// </summary>
        private int m_threadSemaphore;

        private readonly Timer m_timer;

        #endregion

        #region Properties

        /// <summary>
        /// Instances whose archive has not yet been received; LogsArrived ignores any id that is
        /// not in this list.
        /// </summary>
        private List<InstanceId> ServersThatNeedToSendLogs { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Main constructor.
        /// </summary>
        /// <param name="manager">Alerts central manager actor.</param>
        public AlertsCentralFileSystemActor(CentralManagerActor manager)
            : base (manager)
        {
            ServersThatNeedToSendLogs = new List<InstanceId>();
            // The timer starts disabled; only LogsInitiateCollecting starts it.
            m_timer = new Timer(LOG_COLLECTION_TIMEOUT);
            m_timer.Elapsed += TimerBeat;
        }

        #endregion

        #region Log Collecting

        /// <summary>
        /// Interval for periodically calling central servers to deliver us 
        /// collected data from the past timer interval.
        /// </summary>
        private void TimerBeat(object sender, EventArgs e)
        {
            // Only the callback that switches the flag from 0 to 1 does the work; any concurrent
            // callback returns without sending.
            if (Interlocked.CompareExchange(ref m_threadSemaphore, 1, 0) == 0)
            {
                // Stopping here limits each collection round to one timeout report; the next round
                // restarts the timer.
                m_timer.Stop();

                var client = ManagerActor.CommunicationManager.GetGuiManager();
                if (client != null)
                {
                    // An empty pending list is sent as null rather than as an empty list.
                    ManagerActor.CommunicationManager.SendMessage(new CommLogsCollectingProgress(true, ServersThatNeedToSendLogs.Any() ? ServersThatNeedToSendLogs : null), client);
                }

                Interlocked.Exchange(ref m_threadSemaphore, 0);
            }
        }

        /// <summary>
        /// Initiates central - tunnel - agent "collaboration" in order
        /// to gather today's log data and archive it on central.
        /// </summary>
        /// <returns>Task</returns>
        public System.Threading.Tasks.Task LogsInitiateCollecting(IEnumerable<InstanceId> auditingInstances)
        {
            return Invoke(() =>
            {
                m_timer.Start();

                // Leftovers from an earlier round are discarded, so a late archive from that round
                // is ignored.
                ServersThatNeedToSendLogs.Clear();

                var hostsVisited = new List<string>();

                // The central is listed first so that its own archive, produced below, is accepted
                // by LogsArrived.
                ServersThatNeedToSendLogs.Add(ManagerActor.Data.Instance);
                hostsVisited.Add(ManagerActor.Data.Instance.Name.HostName);

                // Instances are de-duplicated by host name because archives are named per host.
                // Example: central on A, auditing instances on A, A and B gives a pending list of
                // the central and the first B instance.
                foreach (var instance in auditingInstances)
                {
                    if (hostsVisited.Contains(instance.Name.HostName))
                        continue;

                    ServersThatNeedToSendLogs.Add(instance);
                    hostsVisited.Add(instance.Name.HostName);
                }

                // The resulting LogsArrived task is not awaited here.
                CollectLogsFromCentral();
            }, false);
        }

        /// <summary>
        /// Prepares files for tunneling - files should be compresed and archived.
        /// </summary>
        private void CollectLogsFromCentral()
        {
            var logDirPath = new DirectoryInfo(ComplyFileSystem.DefaultFolder);
            var file = ZipHelper.ZipLogFiles(new[] { logDirPath }); // memory stream

            LogsArrived(ManagerActor.Data.Instance, file.ToArray());
        }

        /// <summary>
        /// Callback for central - tunnel - agent "collaboration" to carry out it's functional part.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="zippedLogs"></param>
        /// <returns>Task</returns>
        public System.Threading.Tasks.Task LogsArrived(InstanceId id, byte[] zippedLogs)
        {
            return Invoke(() =>
            {
                try
                {
                    if (!ServersThatNeedToSendLogs.Contains(id))
                        return;

                    // A null archive still counts as delivered: the instance is removed from the
                    // pending list, but no file is written.
                    if (zippedLogs != null)
                    {
                        var collectedLogsFolder = ComplyFileSystem.CollectedLogsFolder;
                        var zippedFilePath = Path.Combine(collectedLogsFolder,
                                                              id.Name.HostName.Replace("\\", "-") + ".zip");
                        if (!Directory.Exists(collectedLogsFolder))
                        {
                            Directory.CreateDirectory(collectedLogsFolder);
                        }

                        File.WriteAllBytes(zippedFilePath, zippedLogs);
                    }
                    ServersThatNeedToSendLogs.Remove(id);

                    var client = ManagerActor.CommunicationManager.GetGuiManager();
                    // Without a GUI client, nothing is sent and the timer stop below is also
                    // skipped.
                    if (client == null) return;

                    if (ServersThatNeedToSendLogs.Count == 0)
                    {
                        ManagerActor.CommunicationManager.SendMessage(new CommLogsCollectingProgress(), client);

                        m_timer.Stop();
                    }
                    else
                    {
                        ManagerActor.CommunicationManager.SendMessage(new CommLogsCollectingProgress(false, ServersThatNeedToSendLogs), client);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, such as a write failure, is logged; if it occurs before
                    // Remove, the instance stays pending.
                    LogHelper.Log(ex);
                }
            }, false);
        }

        #endregion
    }
}
