/*
 * Hosts the processing for one instance. Run waits until SQL Server answers, then starts a
 * ManagerActor that drives the actor messages. It then opens either a server (for the central
 * instance) or a client link to the central instance, and blocks until the manager actor is no
 * longer alive. Stop can come from a caller or from a file watcher that sees the stop file
 * created; it sets a volatile flag that the SQL wait loop reads and asks the actors to stop.
 * Messages arriving on either link are re-raised through OnMessageReceived, and once a client
 * subscribes it fetches its configuration and broadcasts it to the actors.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Threading;
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Processor.Helpers;
using SelsaRen.Comply.Processor.Messages;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Versioning;

namespace SelsaRen.Comply.Processor
{
    /// <summary>
    /// Represents SelsaRen Comply main class which encapsulates business logic.
    /// </summary>
    public sealed class ComplyProcessor
    {

        private readonly ManualResetEvent m_complyStoppedEvent = new ManualResetEvent(false);

        #region [ Private Members ]

        /// <summary>
        /// Created only by Run after SQL Server answers; until then it is null, so Dispatcher
        /// returns null and reading IsDiskFillingEnabled throws a NullReferenceException.
        /// </summary>
        private ManagerActor m_managerActor;

        /// <summary>
        /// Volatile because Stop sets it from a caller or FileSystemWatcher thread while Run's
        /// thread reads it in WaitForSqlServerInstance and right after that call.
        /// </summary>
        private volatile bool m_stopRequested;

        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Create a new instance of <see cref="ComplyProcessor"/> type.
        /// </summary>
        public ComplyProcessor(InstanceData instance, string centralInstanceHostName, int centralInstancePort)
        {
            // Both references must be non-null and the port positive; nothing connects here, and
            // the host and port are only used when Run reaches InitializeCommunication.
            CodeContract.ArgumentNotNull(instance, "serverName");
            CodeContract.ArgumentNotNull(centralInstanceHostName, "centralInstanceAddress");
            CodeContract.ArgumentConditionIsTrue(centralInstancePort > 0, "centralInstancePort must be greater than zero");

            ComplyInstanceData = instance;
            m_centralInstanceHostName = centralInstanceHostName;
            m_centralInstancePort = centralInstancePort;
        }

        #endregion

        #region [ Public members ]

        #region [ Events ]

        /// <summary>
        /// Occurs when processor started.
        /// </summary>
        public event EventHandler<EventArgs> ProcessorStarted;
        /// <summary>
        /// Occurs when processor stopped.
        /// </summary>
        public event EventHandler<EventArgs> ProcessorStopped;
        /// <summary>
        /// Occurs when message from Central instance has been received, containing all information needed for LAN switch.
        /// </summary>
        public event EventHandler<SendMessageEventArgs> OnMessageReceived;

        private string m_centralInstanceHostName;
        private int m_centralInstancePort;

        #endregion [ Events ]

        public InstanceData ComplyInstanceData { get; private set; }

        public InstanceName FullInstanceName
        {
            get
            {
                return ComplyInstanceData.Instance.Name;
            }
        }

        internal InstanceId InstanceId
        {
            get { return ComplyInstanceData.Instance; }
        }

        public ServerCommunicationManager Central { get; set; }

        public ClientCommunicationManager Client { get; set; }

        internal bool IsActivated
        {
            get
            {
                // Asks ComplyActivationHelper on every read; the value is not cached.
                return ComplyActivationHelper.IsActivated();
            }
        }

        internal bool IsCentralInstance
        {
            get { return ComplyInstanceData.Instance.IsCentral; }
        }

        internal IMessageDispatcher Dispatcher
        {
            get
            { 
                return m_managerActor;
            }
        }

        public bool IsDiskFillingEnabled
        {
            get
            {
                return m_managerActor.IsDiskFillingEnabled;
            }
        }

        /// <summary>
        /// Re-raises messages from whichever communication manager was created, with this processor
        /// as sender; with no subscriber the message goes nowhere.
        /// </summary>
        private void CommManager_MessageReceived(object sender, SendMessageEventArgs e)
        {
            if (OnMessageReceived != null)
            {
                OnMessageReceived(this, e);
            }
        }

        #endregion

        public delegate void MessageReceivedEventHandler(Stream inData, Stream outData);

        #region [ Methods ]

        /// <summary>
        /// Method used for executing server plugged in this Comply processor.
        /// </summary>           
        public void Run()
        {
            // The watcher starts before the SQL wait so that a stop file created while waiting
            // calls Stop, which sets the flag that ends the wait loop.
            WatchForStopSignal();
            WaitForSqlServerInstance();
            // A stop during the wait returns before any actor or link exists, so neither
            // ProcessorStarted nor ProcessorStopped is raised.
            if (m_stopRequested)
            {
                return;
            }

            // The manager actor must exist before InitializeCommunication, because a client
            // subscription triggers SyncConfigurationWithCrd, which broadcasts through it.
            m_managerActor = new ManagerActor(this, GetConfiguration());
            m_managerActor.StartProcessing();

            InitializeCommunication();

            if (ProcessorStarted != null)
            {
                ProcessorStarted(this, EventArgs.Empty);
            }

            // Polls every 200 ms, so this thread stays blocked here until the actors stop, for
            // example after Stop.
            while (m_managerActor.IsAlive)
            {
                Thread.Sleep(200);
            }

            if (ProcessorStopped != null)
            {
                ProcessorStopped(this, EventArgs.Empty);
            }

            // Links are closed only after ProcessorStopped has been raised; only the one created
            // for this instance's role is non-null.
            if (Central != null)
            {
                Central.Stop();
            }

            if (Client != null)
            {
                Client.Stop();
            }
        }

        /// <summary>
        /// Waits for an instance of sql server to be available.
        /// </summary>
        private void WaitForSqlServerInstance()
        {
            LogHelper.Log("ComplyProcessor.Run method initializing connection.");

            string connectionString = null;

            // The central instance connects to its own SelsaRenCrd database with Windows
            // integrated security; other instances use TraceAuditingConnectionString from their
            // configuration.
            if (IsCentralInstance)
            {
                connectionString = new SqlConnectionStringBuilder
                                               {
                                                   DataSource = FullInstanceName.FullName,
                                                   InitialCatalog = "SelsaRenCrd",
                                                   IntegratedSecurity = true,
                                                   ApplicationName = SelsaRen.Common.Misc.SelsaRenProductIdExtensions.ProductName(SelsaRen.Common.Misc.SelsaRenProductId.Audit)
                                               }.ToString();
            }
            else
            {
                var config = GetConfiguration();
                connectionString = config.TraceAuditingConnectionString;
            }

            // Retries every 3 seconds until a stop is requested; any exception, not only connection failures, is
            // logged as a warning and retried.
            while (!m_stopRequested)
            {
                try
                {
                    using (var connection = new SqlConnection(connectionString))
                    {
                        connection.Open();
                        connection.Close();
                    }

                    // The string is parsed again so the Password key can be removed before it is
                    // written to the log.
                    var loggedConnectionString = new SqlConnectionStringBuilder(connectionString);
                    loggedConnectionString.Remove("Password");
                    LogHelper.Log("ComplyProcessor.Run method successfully connected to Server. Connection string: {0}", loggedConnectionString.ConnectionString);
                    break;
                }
                catch (Exception x)
                {
                    LogHelper.Warn("ComplyProcessor.Run cannot be executed because no available connection to the server. Error: {0}",
                        x.ToString());
                }

                Thread.Sleep(3000);
            }
        }

        /// <summary>
        /// Stop executing the plugged server
        /// </summary>
        public void Stop()
        {
            // Setting the flag first lets a Stop that arrives during WaitForSqlServerInstance end
            // that loop even though no manager actor exists yet.
            m_stopRequested = true;
            if (m_managerActor == null)
            {
                return;
            }
            // Actors get a StopActor broadcast and 3 seconds to react before the manager's
            // processing is stopped; the caller is blocked for those 3 seconds.
            m_managerActor.BroadcastMessageToAvailableActors(MessageType.StopActor);
            Thread.Sleep(3000);
            m_managerActor.StopProcessing();
        }

        private void WatchForStopSignal()
        {
            // Only the directory of the stop file is watched; the handler filters events by file
            // name.
            var f = ComplyFileSystem.GetWatchedStopFile(InstanceId);

            var watcher = new FileSystemWatcher(Path.GetDirectoryName(f));

            watcher.EnableRaisingEvents = true;
            // Only creation counts, so a stop file already present when watching begins raises no
            // event; raising is switched off before Stop so later creations are ignored.
            watcher.Created += (sender, e) =>
                               {
                                   if (e.Name == ComplyFileSystem.ProcessorStopFileName)
                                   {
                                       watcher.EnableRaisingEvents = false;

                                       Stop();
                                   }
                               };
        }

        /// <summary>
        /// LoadConfiguration runs on every call, and a null result falls back to a default built by
        /// ConfigurationBuilder; Run calls this again for the manager even when
        /// WaitForSqlServerInstance already did.
        /// </summary>
        private Configuration GetConfiguration()
        {
            var result = Configuration.LoadConfiguration(ComplyInstanceData);

            if (result == null)
            {
                result = ConfigurationBuilder.BuildDefaultTamperProofConfiguration(ComplyInstanceData, false);
            }

            return result;
        }

        /// <summary>
        /// Requests this instance's configuration; the central instance answers in process through
        /// ExternalActor, while other instances send the request over the client link with a
        /// timeout argument of 30000.
        /// </summary>
        private void SyncConfigurationWithCrd()
        {
            var packageRequest = new CommInstanceConfigurationRequest(new ConfigurationInfo(ComplyInstanceData.Instance, null, ""));

            ReplyMessage<CommInstanceConfigurationRequest> reply = null;

            if (ComplyInstanceData.Instance.IsCentral)
            {
                reply = m_managerActor.ExternalActor.Process(packageRequest);
            }
            else
            {
                reply = Client.SendMessage(packageRequest, 30000);
            }

            // On success the returned Config is broadcast as an UpdateConfigurationMessage
            // addressed from and to ManagerActor; on failure only the error is logged and nothing
            // is broadcast.
            if (reply.Success)
            {
                m_managerActor.BroadcastMessage(new UpdateConfigurationMessage(ActorType.ManagerActor, ActorType.ManagerActor, reply.Message.ConfigInfo.Config));
            }
            else
            {
                LogHelper.Error(reply.Error);
            }
        }

        private void InitializeCommunication()
        {
            LogHelper.Log("Initializing communication");

            // Host and port come from the constructor; the central instance listens on them and
            // other instances connect to them.
            var centralInstanceId = new CentralCommunicationId(m_centralInstanceHostName, m_centralInstancePort);

            LogHelper.Log("Central instance is located at: {0}:{1}", m_centralInstanceHostName, m_centralInstancePort);

            // The central instance gets a server manager that reports exceptions, client
            // connections and messages; other instances get a client manager named by this
            // instance's communication ID that reports subscription and messages.
            if (IsCentralInstance)
            {
                LogHelper.Log("Creating a server. Current instance communication ID:", centralInstanceId);

                Central = new ServerCommunicationManager(centralInstanceId);

                Central.ExceptionOccured += server_ExceptionOccured;
                Central.ClientConnected += server_ClientConnecting;
                Central.MessageReceived += CommManager_MessageReceived;

                Central.Start();
            }
            else
            {
                LogHelper.Log("Connecting to central instance. Current instance communication ID:", FullInstanceName.ToCommunicationId());

                Client = new ClientCommunicationManager(FullInstanceName.ToCommunicationId(), centralInstanceId);

                Client.Subscribed += client_Subscribed;
                Client.MessageReceived += CommManager_MessageReceived;

                Client.Start();
            }
        }

        /// <summary>
        /// There are three outcomes: a successful reply is logged and triggers a configuration
        /// sync, while a null reply and a failed reply are only logged as errors.
        /// </summary>
        private void client_Subscribed(object sender, EventArgs<ReplyMessage<CommMessageBase>> e)
        {
            if (e.Value != null && e.Value.Success)
            {
                LogHelper.Log("Client {0} subscribed.".FormatWith(FullInstanceName.ToCommunicationId()));

                SyncConfigurationWithCrd();
            }
            else if (e.Value == null)
            {
                LogHelper.Error("Error in client subscribed, no reply was received.");
            }
            else
            {
                LogHelper.Error("Error in client subscribed, reply was not a success. Error: {0}. Failure reason: {1}", e.Value.Error, e.Value.FailureReason);
            }
        }

        /// <summary>
        /// Runs as each client connects. Only clients with an AuditingCommunicationId whose version
        /// status compares as Newer are changed: their message gets IsUpdateNeeded set and
        /// ProductVersion replaced by this build's Constants.VersionString.
        /// </summary>
        private void server_ClientConnecting(object sender, EventArgs<IdMessage> e)
        {
            var msg = e.Value;

            LogHelper.Log("Client connected: {0} ({1})", msg.Id, msg.ProductVersion);

            // Client with an older version has connected, we need to notify it that the update is needed
            if (msg.Id is AuditingCommunicationId &&
                VersionInfo.GetVersionStatusComparedToCurrent(msg.ProductVersion.ToString()) == VersionStatus.Newer)
            {
                LogHelper.Log("Older version detected, initiating update.");

                msg.IsUpdateNeeded = true;
                msg.ProductVersion = Constants.VersionString;
            }
        }

        /// <summary>
        /// Only logs; the exception is not rethrown and the server is not stopped here.
        /// </summary>
        private void server_ExceptionOccured(object sender, EventArgs<Exception> e)
        {
            LogHelper.Log(e.Value, "Server communication manager threw an exception:", e.Value);
        }

        #endregion
    }
}
