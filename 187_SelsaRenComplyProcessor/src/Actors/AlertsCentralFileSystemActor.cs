/*
 * Gathers diagnostic logs from the central instance and from every audited host, saves each
 * arriving archive to disk and reports progress to the GUI manager.
 * Visit(LogsInitiateCollectingMessage) starts a 60-second timer, builds the list of hosts still
 * owing logs and zips the central instance's own logs. Each Visit(LogsArrivedMessage) writes one
 * archive, removes its sender from that list and sends a progress or completion message. If the
 * timer fires first, TimerBeat reports the hosts still missing. The list and the timer are shared
 * by these handlers and by the timer callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Timers;
using SelsaRen.Comply.Processor.Helpers;
using SelsaRen.Comply.Processor.Messages;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply.Processor.Actors
{
    internal class AlertsCentralFileSystemActor : FileSystemActor,
        SelsaRen.Shared.Engine.IVisitor<LogsInitiateCollectingMessage>, SelsaRen.Shared.Engine.IVisitor<LogsArrivedMessage>
    {
        /// <summary>
        /// Milliseconds, so the timer fires 60 seconds after collection starts.
        /// </summary>
        private const int LOG_COLLECTION_TIMEOUT = 60000;
        /// <summary>
        /// 0 while TimerBeat's body is idle and 1 while it runs; switched only through Interlocked
        /// calls.
        /// </summary>
        private int m_threadSemaphore = 0;
        private readonly Timer m_timer;

        public AlertsCentralFileSystemActor(ComplyProcessor processor, Configuration config)
            : base(processor, ActorType.AlertsCentralFileSystemActor, ActorCategory.CentralComply, config)
        {
            ServersThatNeedToSendLogs = new List<InstanceId>();

            m_timer = new Timer(LOG_COLLECTION_TIMEOUT);
            m_timer.Elapsed += TimerBeat;
        }

        private void TimerBeat(object sender, EventArgs e)
        {
            // Only the caller that swaps 0 for 1 runs the body, so timer callbacks that overlap
            // skip it instead of sending a second report.
            if (System.Threading.Interlocked.CompareExchange(ref m_threadSemaphore, 1, 0) == 0)
            {
                // Stopping here makes a timeout report go out once per collection round, even
                // though the timer would otherwise keep firing.
                m_timer.Stop();

                var guiManager = Parent.Central.GetGuiManager();

                if (guiManager != null)
                {
                    // An empty pending list is sent as null instead of an empty list.
                    Parent.Central.SendMessage(new CommLogsCollectingProgress(true, ServersThatNeedToSendLogs.Any() ? ServersThatNeedToSendLogs : null), guiManager);
                }

                System.Threading.Interlocked.Exchange(ref m_threadSemaphore, 0);
            }
        }

        public void Visit(LogsInitiateCollectingMessage visited)
        {
            // The timeout is measured from the start of collection, not from the last archive that
            // arrived.
            m_timer.Start();

            ServersThatNeedToSendLogs.Clear();

            //central needs to know about all servers that have auditing active

            if (visited.AuditingInstances != null)
            {
                var hostNames = new List<string>();

                // The central instance's host goes in first, so any audited instance on that same
                // host is skipped below. Example: central on host A with instances A\X, B\Y and
                // B\Z gives a list of central and B\Y.
                ServersThatNeedToSendLogs.Add(InstanceId);
                hostNames.Add(InstanceId.Name.HostName);

                foreach (var instance in visited.AuditingInstances)
                {
                    if (!hostNames.Contains(instance.Name.HostName))
                    {
                        ServersThatNeedToSendLogs.Add(instance);
                        hostNames.Add(instance.Name.HostName);
                    }
                }
            }

            CollectLogsFromCentral();
        }

        private void CollectLogsFromCentral()
        {
            DirectoryInfo centralComplyFolder = null;

            //try to find central comply
            try
            {
                // Three parents up from the active trace file is taken as the product folder; any
                // exception from the path calls is swallowed and leaves the folder null.
                centralComplyFolder = Directory.GetParent(Directory.GetParent(Directory.GetParent(CurrentConfiguration.ActiveTraceFilePath).FullName).FullName);
            }
            catch
            {

            }

            //complain if not found and leave
            if (centralComplyFolder == null)
            {
                Logger.Warning("Could not determine SelsaRen Comply directory for central instance.");
                return;
            }

            var zipStream = ZipLogFiles(centralComplyFolder);

            // The central instance sends its own archive through the same message path, so it is
            // handled like any other server's logs.
            var message = new LogsArrivedMessage(InstanceId, zipStream.ToArray());
            SendMessage(message);
        }

        private List<InstanceId> ServersThatNeedToSendLogs { get; set; }

        public void Visit(LogsArrivedMessage visited)
        {
            try
            {
                // we can receive an empty InstanceId
                if (!ServersThatNeedToSendLogs.Contains(visited.InstanceId))
                {
                    return;
                }

                //save logs
                if (visited.ZippedLogs != null)
                {

                    var folder = ComplyFileSystem.CollectedLogsFolder;

                    // Each backslash in the host name becomes a hyphen so it fits in a file name.
                    // An existing archive for the same host is overwritten.
                    var fileName = Path.Combine(folder, visited.InstanceId.Name.HostName.Replace("\\", "-") + ".zip");

                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }

                    File.WriteAllBytes(fileName, visited.ZippedLogs);
                }

                // The sender is removed even when no archive bytes came with the message, so it no
                // longer counts as pending.
                ServersThatNeedToSendLogs.Remove(visited.InstanceId);

                //send message that everything has arrived if on central
                if (InstanceId.IsCentral)
                {
                    var guiManager = Parent.Central.GetGuiManager();

                    if (guiManager != null)
                    {
                        //all logs arrived, we can notify WinForms client
                        if (ServersThatNeedToSendLogs.Count == 0)
                        {
                            Parent.Central.SendMessage(new CommLogsCollectingProgress(), guiManager);
                            // Once every server has reported, the timeout report is cancelled.
                            m_timer.Stop();
                        }
                        //update CommLogsCollectingProgress 
                        else
                        {
                            Parent.Central.SendMessage(new CommLogsCollectingProgress(false,ServersThatNeedToSendLogs), guiManager);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }
    }
}
