/*
 * Keeps a processor process running for each instance in the system configuration, and handles
 * add, remove and SQL Server listing requests that arrive over a client connection to the central
 * host. Start reads SystemConfig into Config, launches one thread per configured instance, and
 * then opens the connection. Incoming messages are dispatched by runtime type to the Process
 * overloads, which edit Config, save it, and start or stop processes. On subscribing, the central
 * host's reply decides between running an update installer and pruning instances the central side
 * no longer lists. Running processes are tracked in m_proceses, which is only read or changed
 * under a lock on that list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Common.Logging;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.InstanceManagement
{
    public class InstanceManager
    {
        /// <summary>
        /// Created in StartCommunication, the last step of Start; the subscribe handler,
        /// SyncConfigurationWithCrd and Stop all dereference it.
        /// </summary>
        private ClientCommunicationManager m_communication;

        /// <summary>
        /// Any exception from the dispatch becomes a Failure reply, so the sender still gets a
        /// response rather than nothing.
        /// </summary>
        private void m_communication_MessageReceived(object sender,
            SendMessageEventArgs e)
        {
            try
            {
                Process(e);
            }
            catch (Exception ex)
            {
                e.ResponseMessage = ReplyMessage<CommMessageBase>.Failure(ex);
            }
        }

        /// <summary>
        /// Checks the three handled message types in order and stores each typed reply, converted
        /// with ConvertToBase, in e.ResponseMessage.
        /// </summary>
        public void Process(SendMessageEventArgs e)
        {
            if (e.Message is CommComplyAddMessage)
            {
                e.ResponseMessage = Process(e.Message as CommComplyAddMessage).ConvertToBase();
            }
            else if (e.Message is CommRequestSqlServerInstaces)
            {
                e.ResponseMessage = Process(e.Message as CommRequestSqlServerInstaces).ConvertToBase();
            }
            else if (e.Message is CommComplyRemoveMessage)
            {
                e.ResponseMessage = Process(e.Message as CommComplyRemoveMessage).ConvertToBase();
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
        /// Removes the matching instance from the saved configuration and stops its processor; a
        /// missing instance is not an error.
        /// </summary>
        public ReplyMessage<CommComplyRemoveMessage> Process(CommComplyRemoveMessage visited)
        {
            InstanceData instance;
            try
            {
                // A match needs both the same Name and the same IsCentral flag, so a central and a
                // non-central instance with one name stay distinct.
                instance =
                    Config.Instances.FirstOrDefault(
                        e => e.Instance.Name == visited.ComplyInstance.Name && e.Instance.IsCentral == visited.ComplyInstance.IsCentral);

                if (instance != null)
                {
                    // Config is changed and saved before the stop, which can block for up to ten
                    // seconds in InstanceProcess.Stop.
                    Config.Instances.Remove(instance);
                    Config.Save();
                    StopInstance(instance);
                }

                // The reply only reports whether the instance was found; when it was not, nothing
                // is saved or stopped.
                return new ReplyMessage<CommComplyRemoveMessage>(new CommComplyRemoveMessage()
                {
                    IsInstanceFoundInSystemConfig = instance != null
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, "IM: Error removing instance.");
                // Errors are returned as an Exception finish state with the message and stack
                // trace instead of being rethrown.
                return new ReplyMessage<CommComplyRemoveMessage>()
                {
                    Error = "IM: Error removing instance. ".FormatAuto(ex),
                    FinishState = ProcessingFinishState.Exception,
                    StackTrace = ex.StackTrace
                };
            }
        }

        /// <summary>
        /// Maps each SQL Server instance found locally to whether it is already among the installed
        /// Comply instances. For example, local names SQL1 and SQL2 with only SQL2 installed give
        /// {SQL1: false, SQL2: true}.
        /// </summary>
        public ReplyMessage<CommRequestSqlServerInstaces> Process(CommRequestSqlServerInstaces visited)
        {
            var localSqlServerInstances = Utils.ReadLocalServersFromRegistry();
            var auditedInstances = Utils.GetInstalledComplyInstances(false, true);
            var auditedInstanceNames = auditedInstances.Select(p => p.Name);

            // ToDictionary throws on a duplicate local name; that exception reaches
            // m_communication_MessageReceived and becomes a Failure reply.
            visited.SqlServerInstances = localSqlServerInstances.ToDictionary(instance => instance, instance => auditedInstanceNames.Any(audited => audited == instance));

            return new ReplyMessage<CommRequestSqlServerInstaces>(visited);
        }

        /// <summary>
        /// Registers a new instance, writes its default configuration, starts its processor, and
        /// echoes the message back with the folder filled in.
        /// </summary>
        public ReplyMessage<CommComplyAddMessage> Process(CommComplyAddMessage message)
        {
            // check if the specified instance exists already
            var instanceExists = Config.Instances.Any(p => p.Instance == message.Instance.Instance);

            // A duplicate returns a Failure before Config is touched.
            if (instanceExists)
            {
                return ReplyMessage<CommComplyAddMessage>.Failure(
                    "Comply instance " +
                    "on server '{0}' for SQL Server instance '{1}' is already present.",
                    message.Instance.Instance.Name.HostName,
                    message.Instance.Instance.Name.GetSqlInstanceNameForCommunicationId());
            }

            try
            {
                // Every added instance gets the system-wide Config.Folder as its folder.
                var instanceData = new InstanceData
                {
                    Instance = message.Instance.Instance,
                    Folder = Config.Folder,
                };

                LogHelper.Log("Adding new instance to Configuration: {0}", instanceData.Instance);
                // Config is saved before the instance configuration is built, so if a later step
                // throws, the entry already written to Config remains.
                Config.AddInstance(instanceData);
                Config.Save();


                // The default configuration is saved before the processor thread starts.
                var config = ConfigurationBuilder.BuildDefaultTamperProofConfiguration(instanceData, false);

                Configuration.SaveConfiguration(instanceData.Instance, config);

                // StartInstance blocks until the processor exits cleanly or is stopped, so it runs
                // on its own thread and the reply can return at once.
                var instanceRunner = new Thread(() => StartInstance(instanceData));
                instanceRunner.Start();


                // Sets the folder in the reply so the sender learns where the instance lives.
                message.Instance.Folder = Config.Folder;
                
                return new ReplyMessage<CommComplyAddMessage>(message);
            }
            catch (Exception ex)
            {
                // The failure reply carries only host and SQL instance names; the exception detail
                // goes to the log.
                Logger.Exception(ex);
                return ReplyMessage<CommComplyAddMessage>.Failure("Failed to add comply instance on server '{0}' " +
                                                      "for SQL Server instance '{1}'",
                                                      message.Instance.Instance.Name.HostName,
                                                      message.Instance.Instance.Name.GetSqlInstanceNameForCommunicationId());
            }
        }

        /// <summary>
        /// Null until Load runs; StartInstance and StartCommunication read it.
        /// </summary>
        private SystemConfig Config { get; set; }

        /// <summary>
        /// The order matters: Config must be loaded before processors start and before the central
        /// host and port are read, and communication starts last, so processors are already
        /// launched when messages begin arriving.
        /// </summary>
        public void Start()
        {
            Load();

            ConfigureLogging();
            RunComplyProcessors();
            StartCommunication();
        }

        private void Load()
        {
            Config = SystemConfig.Read();
        }

        private void StartCommunication()
        {
            // The client is identified by machine name; the server address comes from the loaded
            // configuration.
            var clientId = new InstanceManagerCommunicationId(Environment.MachineName);
            var serverId = new CentralCommunicationId(Config.CentralHostName, Config.CentralPort);

            m_communication = new ClientCommunicationManager(clientId, serverId);
            // Handlers are attached before Start so that events raised once the connection starts
            // are not missed.
            m_communication.MessageReceived += m_communication_MessageReceived;
            m_communication.Subscribed += client_Subscribed;

            m_communication.Start();
        }

        /// <summary>
        /// Handles the central host's reply to subscription: an IdMessage either demands an update
        /// or allows a configuration sync.
        /// </summary>
        void client_Subscribed(object sender, EventArgs<ReplyMessage<CommMessageBase>> e)
        {
            if (e.Value != null && e.Value.Success)
            {
                LogHelper.Log("Client {0} subscribed.".FormatWith(m_communication.LocalId));
                "e.Value.Message type:".FormatAuto((e.Value.Message != null) ? e.Value.Message.GetType().FullName : "null");

                var msg = e.Value.Message;
                var idMessage = msg as IdMessage;
                if (idMessage != null)
                {
                    LogHelper.Log("Checking if update is needed. Is it? {0} Central instance is running version {1} and instance manager is {2}", idMessage.IsUpdateNeeded, idMessage.ProductVersion, Constants.VersionString);
                    if(idMessage.IsUpdateNeeded)
                    {
                        LogHelper.Log("Update is needed! Sending Update Application message (in reply we await the zip containing application files).");
                        // The timeout is 300000 ms, five minutes, because the reply carries the
                        // zipped application files.
                        var response = m_communication.SendMessage<CommUpdateApplication>(new CommUpdateApplication(), 300000);
                        if(response.Success)
                        {
                            if(response.Message != null && response.Message.ApplicationFiles != null && response.Message.ApplicationFiles.Length > 0)
                            {
                                // Files are extracted for the central host's product version, and
                                // the installer is then run from that version's bin path with the
                                // argument UpdateRemote.
                                ZipHelper.ExtractApplicationFiles(response.Message.ApplicationFiles, idMessage.ProductVersion);
                                LogHelper.Log("Running installer to finish updating to new version. Goodbye cruel world!");
                                var versionForApplication = Constants.GetVersionSpecificBinPath(idMessage.ProductVersion);
                                var startInfo = new ProcessStartInfo(Path.Combine(versionForApplication, @"Installer\SelsaRen.Comply.Installer.Console.exe"), "UpdateRemote");
                                var instanceManagerProcessWithNewInstalledVersion = System.Diagnostics.Process.Start(startInfo);
                                // WaitForExit blocks this handler until the installer process
                                // ends.
                                instanceManagerProcessWithNewInstalledVersion.WaitForExit();
                                LogHelper.Log("Finished running installer. Well, this is an awkward situation.");
                            }
                            else
                            {
                                LogHelper.Error("Error in reply message for CommUpdateApplication message. Either reply message was null, or didn't contain a proper ApplicationFiles value.");
                            }
                        }
                        else
                        {
                            LogHelper.Error("Error receiving reply from Central instance for CommUpdateApplication message. ", response.Error);
                            LogHelper.Log("Failure reason", response.FailureReason);
                        }
                    }
                    else
                    {
                        // Queued on the thread pool so the handler returns without waiting on the
                        // 30-second request made by the sync.
                        ThreadPool.QueueUserWorkItem(c => SyncConfigurationWithCrd());
                    }
                }
                else
                {
                    LogHelper.Error("Client subscribed: Reply from server was not an IdMessage");
                }
            }
            else
            {
                LogHelper.Error("Error in client subscribed, reply was not a success. Error: {0}. Failure reason: {1}", e.Value.Error, e.Value.FailureReason);
            }
        }
        
        /// <summary>
        /// Checks if any instances in CRD have since been deleted via Comply Management studio. If found, deletes them in Config. and in Instance Manager.
        /// </summary>
        private void SyncConfigurationWithCrd()
        {
            LogHelper.Log("Synchronizing Config with CRD");
            var response = m_communication.SendMessage<CommRequestListOfLiveInstances>(new CommRequestListOfLiveInstances(m_communication.LocalId), 30000);

            if (response.Success)
            {
                // Selects non-central instances missing from the live list. For example, Config
                // holding A and B (non-central) and C (central) with live list [B] yields only A;
                // C is kept because central instances are never pruned.
                var instancesToRemove =
                    Config.Instances.Where(i => response.Message.Instances.Any(p => p == i.Instance) == false && i.Instance.IsCentral == false);

                // Materialised first because the query reads Config.Instances lazily, and removing
                // items while enumerating it would throw.
                var instancesToRemoveToList = instancesToRemove.ToList();

                LogHelper.Log("Synchronization with CRD found {0} obsoleted instances", instancesToRemoveToList.Count());

                if (instancesToRemoveToList.Count() > 0)
                {
                    foreach (var obsoletedInstance in instancesToRemoveToList)
                    {
                        LogHelper.Log("Instance {0} is detected as obsolete, it is removed from CRD and now it will be deleted from Config", obsoletedInstance.Instance);
                        Config.Instances.Remove(obsoletedInstance);    
                    }
                    // Saved once after all removals, and only then are the processors stopped.
                    Config.Save();

                    // actually stop them to stop processors that're still running
                    foreach (var obsoletedInstance in instancesToRemoveToList)
                    {
                        LogHelper.Log("Stopping obsoleted instance {0}", obsoletedInstance.Instance);
                        StopInstance(obsoletedInstance);
                    }
                }
            }
            else
            {
                LogHelper.Log("Synchornization to CRD failed due to communication error: {0}", response.FailureReason);
            }
        }

        public static void ConfigureLogging()
        {
            // The log name follows the executing assembly, so an assembly at a path ending in
            // X.exe logs to X.log in ComplyFileSystem.DefaultFolder.
            Logger.LogFileName = Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location) + ".log";
            Logger.LogFolder = ComplyFileSystem.DefaultFolder;
            Logger.Level = LoggingLevel.Information;

            var executingAssemblyLocation = Assembly.GetExecutingAssembly().Location;
            var executingAssemblyFullName = Assembly.GetExecutingAssembly().FullName;
            var loggerAssemblyLocation = typeof (Logger).Assembly.Location;
            var loggerAssemblyFullName = typeof (Logger).Assembly.FullName;

            LogHelper.Log("Current assembly: {0} {1}", executingAssemblyLocation, executingAssemblyFullName);
            LogHelper.Log("Logging assembly: {0} {1}", loggerAssemblyLocation, loggerAssemblyFullName);
        }

        /// <summary>
        /// Reads its own copy of SystemConfig, separate from Config; a null result throws and
        /// aborts Start before communication is opened.
        /// </summary>
        private void RunComplyProcessors()
        {
            var data = SystemConfig.Read();

            if (data == null)
            {
                LogHelper.Error("{0} is missing.", typeof(SystemConfig).Name);
                throw new Exception("{0} is missing.".FormatAuto(typeof(SystemConfig).Name));
            }

            LogHelper.Log("ReadFromRegistry returned:", data.ToXmlString());

            foreach (var i in data.Instances)
            {
                // A per-iteration copy keeps each thread bound to its own instance.
                var instanceLocal = i;
                // One thread per instance, because InstanceProcess.Start blocks for the
                // processor's whole lifetime.
                Thread instanceRunner = new Thread(() => StartInstance(instanceLocal));
                
                instanceRunner.Start();
            }
        }

        /// <summary>
        /// Shared by message handlers, the sync, and Stop; every access takes a lock on the list
        /// itself.
        /// </summary>
        private List<InstanceProcess> m_proceses = new List<InstanceProcess>();

        /// <summary>
        /// The process is registered before Start blocks so StopInstance can find it while it runs;
        /// the entry stays listed even after the processor exits cleanly.
        /// </summary>
        public void StartInstance(InstanceData instance)
        {
            LogHelper.Log("Starting instance: {0}", instance.Instance);

            var ip = new InstanceProcess(instance, Config);

            lock (m_proceses)
                m_proceses.Add(ip);

            ip.Start();
        }

        /// <summary>
        /// Takes the matching process out of the list under the lock, then stops it outside the
        /// lock so the wait of up to ten seconds does not block other threads.
        /// </summary>
        public void StopInstance(InstanceData instance)
        {
            InstanceProcess ip;
            lock (m_proceses)
            {
                ip = m_proceses.FirstOrDefault(c => c.Instance.Instance == instance.Instance);
                // With no match, ip is null and Remove simply returns false.
                m_proceses.Remove(ip);
            }

            if (ip != null)
            {
                LogHelper.Log("Stopping SelsaRen Comply Instance '{0}'", instance.Instance);
                ip.Stop();
            }
            else
            {
                LogHelper.Log("Attempt to stop SelsaRen Comply instance '{0}' failed because no running instance with given name is found.", instance.Instance.Name);
            }
        }

        /// <summary>
        /// Stops all non-central processes in parallel, then the central one, and finally closes
        /// the communication.
        /// </summary>
        public void Stop()
        {
            LogHelper.Log("Stopping auditing instances");

            List<InstanceProcess> serverInstances;
            lock (m_proceses)
                serverInstances = m_proceses.Where(p => p.Instance.Instance.IsCentral == false).ToList();

            var tasks = new List<Task>();

            foreach (var server in serverInstances)
            {
                var temp = server;

                var stopinstance = Task.Factory.StartNew(() => StopInstance(temp.Instance));

                tasks.Add(stopinstance);
            }

            // Each task can wait up to ten seconds plus a kill, and the central instance is
            // stopped only after all of them finish.
            Task.WaitAll(tasks.ToArray());

            // there is always only one central instance so no sense
            // trying to stop them in parallel
            InstanceProcess central;
            lock (m_proceses)
                central = m_proceses.FirstOrDefault(p => p.Instance.Instance.IsCentral);
            if (central != null)
            {
                StopInstance(central.Instance);
            }

            LogHelper.Log("Stopping Instance Manager communication.");
            m_communication.Stop();
        }
    }
}
