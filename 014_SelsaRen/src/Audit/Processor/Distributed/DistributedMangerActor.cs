/*
 * Connects an audited SQL Server instance to a central node, obtains its configuration and drives
 * a fixed set of worker actors from it. The constructor creates the client communication manager
 * and nine worker actors, hooks the subscription reply handler, and forwards each locally finished
 * package to the package sending actor. Starting logs server details, starts communication and
 * waits up to 30 s for a subscription that delivers configuration, falling back to a cached file
 * and then to a tampered configuration. Started then starts the trace manager unless the
 * configuration is stopped, followed by the other actors. Assigning a new Configuration saves it
 * and runs OnConfigurationChanged, which starts or stops tracing and raises ConfigurationChanged.
 */
using SelsaRen.Audit.Processor.Core;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Communication;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Common.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace SelsaRen.Audit.Processor.Distributed
{
    public class DistributedMangerActor : ManagerActor
    {
        // timeout for server connection - 30s
        private const int WAIT_FOR_CONNECTION_TIMEOUT = 30000;
        /// <summary>
        /// Polling interval in milliseconds, shared by the subscription wait and the upgrade wait:
        /// 30000 / 500 gives at most 60 sleeps while waiting for subscription.
        /// </summary>
        private const int WAIT_STEP = 500;
        /// <summary>
        /// Passed to StopCommunicationFor when central reports an upgrade, and also the length of
        /// the idle wait in Started (120 sleeps of 500 ms).
        /// </summary>
        private const int WAIT_FOR_UPGRADE_FILES_TIMEOUT = 60000;

        /// <summary>
        /// Fixed order in which Actors is exposed; Started and Stopping walk it in this order.
        /// </summary>
        private readonly Actor[] m_actors;
        private string m_auditingConnectionString;
        /// <summary>
        /// Set to true by the subscription handler on any successful reply and polled by
        /// WaitForSubscription; nothing here sets it back to false.
        /// </summary>
        private bool m_clientSubscribed;
        private Configuration m_configuration;
        /// <summary>
        /// Set when central reports an upgrade; it makes Started only wait and return without
        /// starting any actor.
        /// </summary>
        private bool m_waitingForUpgrade;

        /// <summary>
        /// Raised at the end of OnConfigurationChanged; TraceManagerActor subscribes to it to
        /// rebuild its trace.
        /// </summary>
        public event EventHandler ConfigurationChanged;

        public DistributedMangerActor(InstanceData data, string centralName, int port)
            : base(data)
        {
            m_clientSubscribed = false;
            m_waitingForUpgrade = false;

            CommunicationManager = new ClientCommunicationManager(
                new AuditingCommunicationId(Data.Instance.Name),
                new CentralCommunicationId(centralName, port)
                );

            // Detached again in Stopping so replies arriving during shutdown no longer change
            // Configuration.
            CommunicationManager.Subscribed += CommunicationManager_Subscribed;

            TraceManagerActor = new TraceManagerActor(this);
            PackageSendingActor = new PackageSendingActor(this);
            EventFilteringActor = new EventFilteringActor(this);
            TraceCollectingActor = new TraceCollectingActor(this);
            ExternalActor = new ExternalActor(this);
            AlertsDistributedActor = new AlertsDistributedActor(this);
            AlertsDistributedStatusActor = new AlertsDistributedStatusActor(this);
            AlertsDistributedFileSystemActor = new AlertsDistributedFileSystemActor(this);
            BeforeAfterActor = new BeforeAfterActor(this);

            m_actors = new Actor[]
                       {
                           ExternalActor,
                           TraceManagerActor,
                           PackageSendingActor,
                           EventFilteringActor,
                           TraceCollectingActor,
                           AlertsDistributedActor,
                           AlertsDistributedFileSystemActor,
                           AlertsDistributedStatusActor,
                           BeforeAfterActor
                       };

            // Packages finished by the base manager take the same sending path as those built by
            // TraceCollectingActor.
            LocalPackageFinished += (s, e) => PackageSendingActor.ProcessPackage(e.Value);
        }

        public override IEnumerable<Actor> Actors
        {
            get
            {
                return m_actors;
            }
        }

        public AlertsDistributedActor AlertsDistributedActor
        {
            get;
            private set;
        }

        public AlertsDistributedFileSystemActor AlertsDistributedFileSystemActor
        {
            get;
            private set;
        }

        public AlertsDistributedStatusActor AlertsDistributedStatusActor
        {
            get;
            private set;
        }

        public string AuditingConnectionString
        {
            get
            {
                // Built on first read and cached; the connection string targets the instance's
                // tempdb database.
                if (m_auditingConnectionString == null)
                {
                    m_auditingConnectionString = Data.Instance.Name.AsConnectionString("tempdb");
                }

                return m_auditingConnectionString;
            }
        }

        public BeforeAfterActor BeforeAfterActor
        {
            get;
            private set;
        }

        public ClientCommunicationManager CommunicationManager
        {
            get;
            private set;
        }

        public Configuration Configuration
        {
            get
            {
                return m_configuration;
            }

            set
            {
                // Only a value that differs by != is stored, so reassigning the current value
                // neither saves nor notifies.
                if (m_configuration != value)
                {
                    m_configuration = value;

                    // Persisted for the instance before the change handler runs, so the file cache
                    // holds the latest configuration.
                    Configuration.SaveConfiguration(Data.Instance, value);

                    Invoke(() => OnConfigurationChanged(), false);
                }
            }
        }

        public EventFilteringActor EventFilteringActor
        {
            get;
            private set;
        }

        public ExternalActor ExternalActor
        {
            get;
            private set;
        }

        public PackageSendingActor PackageSendingActor
        {
            get;
            private set;
        }

        public TraceCollectingActor TraceCollectingActor
        {
            get;
            private set;
        }

        public TraceManagerActor TraceManagerActor
        {
            get;
            private set;
        }

        /// <summary>
        /// Checks three prerequisites in order and returns at the first failure: -101 when the
        /// central connection does not start, -102 when that attempt throws, -103 when the
        /// instance's tempdb cannot be opened, -104 when the instance folder is not writable; 0
        /// means all passed.
        /// </summary>
        public static int TestSettings(InstanceData data, string centralName, int port)
        {
            // test connection to central
            try
            {
                var communicationManager = new ClientCommunicationManager(
                    new AuditingCommunicationId(data.Instance.Name),
                    new CentralCommunicationId(centralName, port)
                    );

                // Uses its own communication manager, separate from any running one; StopInternal
                // is reached only after a successful start.
                if (!communicationManager.StartInternal())
                    return -101;

                communicationManager.StopInternal();
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return -102;
            }

            // test sql server connection
            try
            {
                using (var connection = new System.Data.SqlClient.SqlConnection(data.Instance.Name.AsConnectionString("tempdb")))
                    connection.Open();
            }
            catch (Exception e)
            {
                Logger.Exception(e);

                return -103;
            }

            // test folder access
            try
            {
                // A random name with DeleteOnClose makes the write probe leave no file behind.
                using (File.Create(Path.Combine(data.GetFolder(), Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose)) { }
            }
            catch (Exception e)
            {
                Logger.Exception(e);

                return -104;
            }

            return 0;
        }

        protected virtual void OnConfigurationChanged()
        {
            WriteInfoEvent($"Configuration update received on {Data.Instance.Name.FullName}");

            // Tracing is only switched while this manager is running; otherwise the change is just
            // logged and announced.
            if (IsRunning)
            {
                if (Configuration.IsStopped)
                {
                    if (TraceManagerActor.IsRunning)
                    {
                        TraceManagerActor.Stop();
                        WriteInfoEvent($"Audit instance {Data.Instance.Name} stopped.");
                    }
                }
                else
                {
                    if (!TraceManagerActor.IsRunning)
                    {
                        TraceManagerActor.Start();
                        WriteInfoEvent($"Audit instance {Data.Instance.Name} started.");
                    }
                }
            }

            // Raised after the start or stop above, so subscribers see the trace manager already
            // in its new state.
            ConfigurationChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void Started()
        {
            // With an upgrade pending, the method sleeps 60 s and returns without starting actors
            // or calling base.Started.
            if (m_waitingForUpgrade)
            {
                for (int i = 0; i < WAIT_FOR_UPGRADE_FILES_TIMEOUT; i += WAIT_STEP)
                {
                    Thread.Sleep(WAIT_STEP);
                }

                return;
            }

            // Configuration must be non-null here; WaitForTheConfigurationOrUseTemp is what
            // assigns it when central does not.
            if (Configuration.IsStopped)
            {
                Logger.Info("TraceManagerActor not started - it is stopped by user or activation expired");
            }
            else
            {
                TraceManagerActor.Start();
            }

            // The trace manager is excluded because it was handled above and may deliberately stay
            // stopped.
            foreach (var actor in Actors.Where(a => a != TraceManagerActor))
                actor.Start();

            base.Started();
        }

        protected override void Starting()
        {
            var sqlServerInfo = SqlHelper.GetSqlServerInfo(AuditingConnectionString);
            if (sqlServerInfo.IsConnectable)
            {
                string message =
                    $"Connected to SQL Server: {Data.Instance.Name.FullName}\r\n" +
                    $"\tSql server version: {sqlServerInfo.VersionString}" +
                    $"\tLanguage: {sqlServerInfo.Language}\r\n" +
                    $"\tProcessor count: {sqlServerInfo.ProcessorCount}\r\n" +
                    $"\tPhysical memory: {sqlServerInfo.PhysicalMemory}"
                    ;

                if (Data.Instance.Name.IsCluster)
                    message += $"\r\n\tClustered server with virtual address: {Data.Instance.Name.ClusterName}";

                Logger.Info(message);
            }
            else
                Logger.Info("Server not connected");

            // The subscription reply comes back through the Subscribed event, which sets
            // m_clientSubscribed that the following wait polls.
            CommunicationManager.Start();

            WaitForTheConfigurationOrUseTemp();
        }

        protected override void Stopping()
        {
            // Unsubscribing comes before stopping actors, and communication is stopped last, after
            // every actor in array order.
            base.Stopping();

            CommunicationManager.Subscribed -= CommunicationManager_Subscribed;

            foreach (var actor in Actors)
                actor.Stop();

            CommunicationManager.Stop();
        }

        /// <summary>
        /// A null or failed reply only logs and leaves m_clientSubscribed false, so the startup
        /// wait times out and the cached configuration is used.
        /// </summary>
        private void CommunicationManager_Subscribed(ReplyMessage<IdMessage> message)
        {
            if (message == null)
            {
                Logger.Error("Error subscribing client, no reply received");
                return;
            }

            if (!message.Success)
            {
                Logger.Error($"Error subscribing client: {message.Error}, {message.FailureReason}");
                return;
            }

            if (message.Message.UpgradeAvailable)
            {
                Logger.Info($"Upgrade available, waiting for new files");

                m_waitingForUpgrade = true;
                // Communication is paused for the upgrade window and the flag is set without any
                // configuration, so the startup fallback still assigns one.
                CommunicationManager.StopCommunicationFor(WAIT_FOR_UPGRADE_FILES_TIMEOUT);
                m_clientSubscribed = true;
            }
            else
            {
                // Blocking request from inside the handler, taking up to 30 s; a null result keeps
                // the existing configuration.
                var config = GetConfigurationFromCentral();
                if (config != null)
                    Configuration = config;

                // Set only after the fetch and assignment attempt, so the startup wait ends once
                // the configuration request has finished.
                m_clientSubscribed = true;

                Logger.Info("Client {0} subscribed", new AuditingCommunicationId(Data.Instance.Name));
            }
        }

        /// <summary>
        /// Sends a configuration request describing this instance and returns the configuration
        /// from a successful reply, or logs the error and returns null.
        /// </summary>
        private Configuration GetConfigurationFromCentral()
        {
            var configInfoMessage = new CommInstanceConfigurationRequest(
                new ConfigurationInfo(Data.Instance, null, ""));

            var reply = CommunicationManager.SendMessage(configInfoMessage, WAIT_FOR_CONNECTION_TIMEOUT);
            if (reply.Success)
            {
                return reply.Message.ConfigInfo.Config;
            }

            Logger.Error(reply.Error);

            return null;
        }

        /// <summary>
        /// Checks the flag before each 500 ms sleep; if it becomes true at 1.2 s, the check after
        /// the sleep ending at 1.5 s sees it, and without it the method returns false after 30 s.
        /// </summary>
        private bool WaitForSubscription()
        {
            for (int i = 0;;  i += WAIT_STEP)
            {
                if (m_clientSubscribed || i >= WAIT_FOR_CONNECTION_TIMEOUT)
                    break;

                Thread.Sleep(WAIT_STEP);
            }

            return m_clientSubscribed;
        }

        private void WaitForTheConfigurationOrUseTemp()
        {
            // Returns early only when subscription succeeded and a configuration was actually
            // received.
            if (WaitForSubscription() && Configuration != null)
                return;

            Logger.Warning("Couldn't retrieve the configuration from Central instance. " +
                           "Reading the cached configuration from file system at: {0}.", AuditFileSystem.ComplyConfiguration(Data.Instance));

            var configFromFS = Configuration.LoadConfiguration(Data);

            if (configFromFS == null)
            {
                Logger.Warning($"Couldn't read the cached configuration too. Using tampered configuration");

                // Used when neither central nor the file cache supplies a configuration.
                configFromFS = Configuration.CreateTamperedConfiguration(Data.Instance);
            }

            // Assigned through the setter, so the fallback is saved again and
            // OnConfigurationChanged runs.
            Configuration = configFromFS;
        }
    }
}
