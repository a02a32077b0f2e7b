/*
 * Runs the instance manager: it reads the system configuration, starts one supervised processor
 * per configured instance, and then connects to the central host to serve requests. Start calls
 * Load, ConfigureLogging, the kill of other processes, RunComplyProcessors and StartCommunication
 * in that order. Later steps need Config set, and the handlers need m_communication. Incoming
 * messages are routed by type to Process overloads that add, remove or enumerate SQL Server
 * instances. On subscription the manager either updates itself from a zip sent by central, or
 * syncs its configuration with central's list of live instances and stops the obsolete ones.
 * Worker threads add to and remove from the shared m_proceses list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Service;
using SelsaRen.Comply.Shared.Service.Generic;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply.InstanceManagement
{
    public class InstanceManager
    {
        /// <summary>
        /// Assigned only in StartCommunication, the last step of Start; the subscription handler,
        /// SyncConfigurationWithCrd and Stop all use it.
        /// </summary>
        private ClientCommunicationManager m_communication;
        /// <summary>
        /// Every started InstanceProcess, added by StartInstance and removed by StopInstance while
        /// holding a lock on the list itself.
        /// </summary>
        private List<ProcessBase> m_proceses = new List<ProcessBase>();

        /// <summary>
        /// Any exception that escapes dispatch is turned into a failure reply and logged, so the
        /// sender still receives a response.
        /// </summary>
        private void m_communication_MessageReceived(object sender, SendMessageEventArgs e)
        {
            try
            {
                Process(e);
            }
            catch (Exception ex)
            {
                e.ResponseMessage = ReplyMessage<CommMessageBase>.Failure(ex);
                LogHelper.Log(ex);
            }
        }

        /// <summary>
        /// Dispatches on the runtime type of the message and converts each typed reply to the base
        /// reply type. Unknown or null messages leave ResponseMessage unset and are only logged.
        /// </summary>
        public void Process(SendMessageEventArgs e)
        {
            if (e.Message is CommInstanceAddMessage)
            {
                e.ResponseMessage = Process((CommInstanceAddMessage) e.Message).ConvertToBase();
            }
            else if (e.Message is CommRequestSqlServerInstaces)
            {
                e.ResponseMessage = Process((CommRequestSqlServerInstaces) e.Message).ConvertToBase();
            }
            else if (e.Message is CommInstanceRemoveMessage)
            {
                e.ResponseMessage = Process((CommInstanceRemoveMessage)e.Message).ConvertToBase();
            }
            else if (e.Message != null)
            {
                LogHelper.Warn("InstanceManager doesn't understand or care about messages of type: ", e.Message.GetType().Name);
            }
            else
            {
                LogHelper.Error("Can't process message because it's null");
            }
        }

        /// <summary>
        /// Removes the instance from the configuration and saves it before stopping its process.
        /// The reply flag tells whether the configuration held the instance. Stopping can block for
        /// up to a minute in ProcessBase.Stop, so the reply is sent only after that. Exceptions
        /// become a failure reply carrying the message and stack trace.
        /// </summary>
        public ReplyMessage<CommInstanceRemoveMessage> Process(CommInstanceRemoveMessage visited)
        {
            try
            {
                // Instances are matched with == on their Instance values, the same comparison used
                // for duplicates in the add handler.
                var instance = Config.Instances.FirstOrDefault(e => e.Instance == visited.Instance);

                if(instance != null)
                {
                    Config.Instances.Remove(instance);
                    Config.Save();

                    var instanceProcess = m_proceses.FirstOrDefault(p => (p is InstanceProcess) && p.Instance.Instance == instance.Instance);
                    StopInstance(instanceProcess);
                }

                return new ReplyMessage<CommInstanceRemoveMessage>(new CommInstanceRemoveMessage()
                {
                    IsInstanceFoundInSystemConfig = instance != null
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, "IM: Error removing instance.");
                return new ReplyMessage<CommInstanceRemoveMessage>()
                {
                    Error = MiscFormatting.FormatAuto("IM: Error removing instance. ", ex),
                    FinishState = ProcessingFinishState.Failure,
                    StackTrace = ex.StackTrace
                };
            }
        }

        /// <summary>
        /// Fills the request it receives and sends it back. Both maps are keyed by the local SQL
        /// Server instances read from the registry: one holds node names per instance, the other
        /// holds whether an installed audit instance has the same name.
        /// </summary>
        public ReplyMessage<CommRequestSqlServerInstaces> Process(CommRequestSqlServerInstaces visited)
        {
            var localInstances = Utils.ReadLocalServersFromRegistry();
            visited.NodeNamesPerInstances = localInstances.ToDictionary(k => k, v => Utils.GetNodeNamesForCurrentServer(v));

            // The Select is deferred, so the names are projected again for each local instance
            // tested below.
            var auditedInstances = Utils.GetInstalledComplyInstances(false, true)
                .Select(p => p.Name);

            visited.SqlServerInstances = localInstances.ToDictionary(instance => instance, instance => auditedInstances.Any(audited => audited == instance));
            LogHelper.Log("Searching for SQL Server instances");
            // A blank or whitespace-only cluster name is logged as "-".
            visited.SqlServerInstances.Foreach(p => LogHelper.Log("Found SQL Server instance: {0}; Is Audited: {1}; Is Cluster: {2}; Virtual Server Name: {3}", p.Key.FullName, p.Value, p.Key.IsCluster, p.Key.ClusterName.Trim().IsNullOrWhiteSpace() ? "-" : p.Key.ClusterName));

            return new ReplyMessage<CommRequestSqlServerInstaces>(visited);
        }

        /// <summary>
        /// A duplicate instance is rejected before the configuration is touched. Otherwise the
        /// instance is stored with the configuration's folder and saved, and its processor is
        /// started. The reply only confirms that the instance was added to the configuration, not
        /// that its processor started.
        /// </summary>
        public ReplyMessage<CommInstanceAddMessage> Process(CommInstanceAddMessage message)
        {
            if (Config.Instances.Any(p => p.Instance == message.Instance.Instance))
            {
                return ReplyMessage<CommInstanceAddMessage>.Failure("Audit instance on server '{0}' for SQL Server instance '{1}' is already present." ,message.Instance.Instance.Name.HostName,message.Instance.Instance.Name.GetSqlInstanceNameForCommunicationId());
            }

            try
            {
                var data = new InstanceData()
                {
                    Instance = message.Instance.Instance,
                    Folder = Config.Folder
                };

                LogHelper.Log("Adding new instance to Configuration: {0}", data.Instance);
                Config.AddInstance(data);
                Config.Save();

                // StartInstance blocks for the whole life of the processor loop, so it runs on its
                // own thread and the reply returns at once.
                var thread = new Thread(() =>
                {
                    StartInstance(data);
                });

                thread.Start();

                return new ReplyMessage<CommInstanceAddMessage>(message);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);

                return ReplyMessage<CommInstanceAddMessage>.Failure("Failed to add Audit instance on server '{0}' for SQL Server instance '{1}'", message.Instance.Instance.Name.HostName, message.Instance.Instance.Name.GetSqlInstanceNameForCommunicationId());
            }
        }

        /// <summary>
        /// Set only by Load. The handlers share it, and every InstanceProcess receives it.
        /// </summary>
        private SystemConfig Config { get; set; }

        public void Start()
        {
            Load();
            ConfigureLogging();

            // A failure here is logged, but startup carries on.
            if (!GenericServiceInstaller.KillOtherProcesses(ServiceConstants.OTHER_PROCESS_NAMES, 0))
            {
                LogHelper.Error("Failed to kill older auditing instances");
            }

            RunComplyProcessors();

            StartCommunication();
        }

        private void Load()
        {
            Config = SystemConfig.Read();
        }

        private void StartCommunication()
        {
            // The local side is identified by machine name, the central side by the host and port
            // from the configuration.
            var local = new InstanceManagerCommunicationId(Environment.MachineName);
            var central = new CentralCommunicationId(Config.CentralHostName, Config.CentralPort);
            m_communication = new ClientCommunicationManager(local, central);
            // Both handlers are attached before Start, so they are in place when communication
            // begins.
            m_communication.MessageReceived += m_communication_MessageReceived;
            m_communication.Subscribed += client_Subscribed;
            m_communication.Start();
        }

        /// <summary>
        /// After a successful subscription with an IdMessage, the handler either updates the
        /// application, when central says an update is needed, or schedules a configuration sync.
        /// Any other outcome is only logged.
        /// </summary>
        private void client_Subscribed(object sender, SelsaRen.Comply.Shared.EventArgs<ReplyMessage<CommMessageBase>> e)
        {
            if (e.Value != null && e.Value.Success)
            {
                LogHelper.Log("Client {0} subscribed.".With(m_communication.LocalId));

                var message = e.Value.Message;

                if (message is IdMessage)
                {
                    var id = (IdMessage)message;

                    LogHelper.Debug("Central instance is running version {0} and instance manager is {1}", id.ProductVersion, Constants.VersionString);

                    if (id.IsUpdateNeeded)
                    {
                        LogHelper.Log("Update is needed! Sending Update Application message (in reply we await the zip containing application files).");
                        // Waits up to 300000 ms (five minutes) for central to reply with the
                        // zipped application files.
                        var updateResponse = m_communication.SendMessage<CommUpdateApplication>(new CommUpdateApplication(), 300000);

                        if (updateResponse.Success)
                        {
                            if (updateResponse.Message != null && updateResponse.Message.ApplicationFiles != null && updateResponse.Message.ApplicationFiles.Length > 0)
                            {
                                // The files are extracted for central's product version, and then
                                // that version's installer runs with "UpdateRemote". WaitForExit
                                // blocks the subscription handler until the installer finishes.
                                ZipHelper.ExtractApplicationFiles(updateResponse.Message.ApplicationFiles, id.ProductVersion);

                                LogHelper.Log("Running installer to finish updating to new version.");

                                var versionSpecificBinPath = Constants.GetVersionSpecificBinPath(id.ProductVersion);
                                var info = new ProcessStartInfo(Path.Combine(versionSpecificBinPath, @"Installer\SelsaRen.Audit.Installer.Console.exe"), "UpdateRemote");
                                var installer = System.Diagnostics.Process.Start(info);
                                installer.WaitForExit();

                                LogHelper.Log("Finished running installer.");
                            }
                            else
                            {
                                LogHelper.Error("Error in reply message for CommUpdateApplication message. Either reply message was null, or didn't contain a proper ApplicationFiles value.");
                            }
                        }
                        else
                        {
                            LogHelper.Error("Error receiving reply from Central instance for CommUpdateApplication message. ", updateResponse.Error);
                            LogHelper.Log("Failure reason", updateResponse.FailureReason);
                        }
                    }
                    else
                    {
                        // The sync runs on the thread pool, so the handler does not wait on its
                        // request of up to 30 seconds.
                        ThreadPool.QueueUserWorkItem(param =>
                        {
                            SyncConfigurationWithCrd();
                        });
                    }
                }
                else
                {
                    LogHelper.Error("Client subscribed: Reply from server was not an IdMessage");
                }
            }
            else
            {
                // This path covers both a null reply and a failed one; the null checks let it log
                // in either case.
                LogHelper.Error("Error in client subscribed, reply was not a success. Error: {0}. Failure reason: {1}", e.Value != null ? e.Value.Error : null, e.Value != null ? (object)e.Value.FailureReason : null);
            }
        }

        /// <summary>
        /// Asks central for its live instances, waiting up to 30000 ms. Each configured non-central
        /// instance missing from that list is removed from the configuration, the configuration is
        /// saved once, and then each matching process is stopped one after another.
        /// </summary>
        private void SyncConfigurationWithCrd()
        {
            LogHelper.Log("Synchronizing Config with CRD");

            var response = m_communication.SendMessage<CommRequestListOfLiveInstances>(new CommRequestListOfLiveInstances(m_communication.LocalId), 30000);

            if (response.Success)
            {
                // The central instance is kept even if central does not list it. Example: the
                // configuration holds A, B and a central instance and the live list is [A]; only B
                // is obsolete.
                var missing = Config.Instances.Where(i => !response.Message.Instances.Any(p => p == i.Instance) && !i.Instance.IsCentral);

                // Materialised first, because the query reads Config.Instances, which the loop
                // below removes from.
                var missingList = missing.ToList();

                LogHelper.Log("Synchronization with CRD found {0} obsolete instances", missingList.Count());

                if (missingList.Count() > 0)
                {
                    foreach(var item in missingList)
                    {
                        LogHelper.Log("Instance {0} is detected as obsolete, it is removed from CRD and now it will be deleted from Config", item.Instance);

                        Config.Instances.Remove(item);
                    }

                    // Saved before any process is stopped, so the configuration already reflects
                    // the removals while the slow stops run.
                    Config.Save();

                    foreach (var instance in missingList)
                    {
                        LogHelper.Log("Stopping obsolete instance {0}", instance.Instance);

                        var proc = m_proceses.FirstOrDefault(p => (p is InstanceProcess) && p.Instance.Instance == instance.Instance);
                        if (proc != null)
                        {
                            StopInstance(proc);
                        }
                    }
                }
            }
            else
            {
                LogHelper.Error("Synchronization to CRD failed due to communication error: {0}", response.FailureReason);
            }
        }

        /// <summary>
        /// The log file is named after the executing assembly's file, so for example "X.dll" logs
        /// to "X.log" in the default folder, at every level.
        /// </summary>
        public static void ConfigureLogging()
        {
            Logger.LogFileName = System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location) + ".log";
            Logger.LogFolder = SelsaRen.Comply.Shared.ComplyFileSystem.DefaultFolder;
            Logger.Level = LoggingLevel.All;

            LogHelper.Debug("Current assembly: {0} {1}", Assembly.GetExecutingAssembly().Location, Assembly.GetExecutingAssembly().FullName);
            LogHelper.Debug("Logging assembly: {0} {1}", typeof(SelsaRen.Common.Logging.Logger).Assembly.Location, typeof(SelsaRen.Common.Logging.Logger).Assembly.FullName);
        }

        /// <summary>
        /// Throws when the configuration is missing, which ends Start before communication begins.
        /// Each instance gets its own thread because StartInstance blocks.
        /// </summary>
        private void RunComplyProcessors()
        {
            if (Config == null)
            {
                LogHelper.Error("{0} is missing.", "SystemConfig");
                throw new Exception("{0} is missing.".FormatAuto("SystemConfig"));
            }

            LogHelper.Log("SystemConfig:\n", Config.ToXmlString());

            foreach (var instance in Config.Instances)
            {
                // Gives each thread's lambda its own variable instead of depending on how the
                // foreach variable is captured.
                var instanceLocal = instance;
                var thread = new Thread(() => StartInstance(instanceLocal));
                thread.Start();
            }
        }

        /// <summary>
        /// The process is registered under the lock before Start, because Start blocks until the
        /// processor loop ends. Registering first lets StopInstance find the process while it runs.
        /// </summary>
        public void StartInstance(InstanceData instance)
        {
            LogHelper.Log("Starting instance: {0}", instance.Instance);
            var process = new InstanceProcess(instance, Config);
            lock (m_proceses)
            {
                m_proceses.Add(process);
            }
            process.Start();
        }

        /// <summary>
        /// Unregisters the process and then stops it. Stop may block for up to 60 seconds; the log
        /// labels the process "Instance" for InstanceProcess and "BeforeAfter" otherwise.
        /// </summary>
        public void StopInstance(ProcessBase process)
        {
            LogHelper.Log("Stopping SelsaRen Audit {1} '{0}'", process.Instance.Instance, process is InstanceProcess? "Instance" : "BeforeAfter");
            lock (m_proceses)
            {
                m_proceses.Remove(process);
            }
            process.Stop();
        }

        /// <summary>
        /// Non-central processes are stopped in parallel, so their waits of up to a minute overlap.
        /// The central process is stopped only after all of them finish, and communication is
        /// stopped last.
        /// </summary>
        public void Stop()
        {
            LogHelper.Log("Stopping auditing instances");

            var tasks = new List<Task>();
            // A snapshot list, because StopInstance removes entries from m_proceses while these
            // tasks run.
            var processes = m_proceses.Where(p => !p.Instance.Instance.IsCentral).ToList();

            foreach (var p in processes)
            {
                var temp = p;
                var task = Task.Factory.StartNew(() => StopInstance(temp));
                tasks.Add(task);
            }

            Task.WaitAll(tasks.ToArray());

            var centralProcess = m_proceses.FirstOrDefault(p => p.Instance.Instance.IsCentral);

            if(centralProcess != null)
            {
                StopInstance(centralProcess);
            }

            LogHelper.Log("Stopping Instance Manager communication.");
            m_communication.Stop();
        }
    }
}
