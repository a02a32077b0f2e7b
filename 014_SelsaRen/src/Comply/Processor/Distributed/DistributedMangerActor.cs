/*
 * Runs the per-instance manager that connects this instance to a central instance, obtains its
 * configuration, and owns the child actors that do the auditing work. The constructor builds the
 * communication client and every child actor, and routes locally finished packages to the package
 * sender. Starting opens communication and settles on a configuration: central first, then the
 * cached file, then a tampered default. Started then launches the trace manager only if that
 * configuration is not stopped, and launches every other child unconditionally. Each later
 * configuration, from a new subscription or a direct assignment, is saved to disk and raises
 * ConfigurationChanged, which the trace manager listens to in order to rebuild its traces.
 */
using SelsaRen.Comply;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Processor.Distributed.Trace;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Messages;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

namespace SelsaRen.Comply.Processor.Distributed
{
    /// <summary>
    /// Distributed manager
    /// </summary>
    public class DistributedMangerActor : ManagerActor
    {
        /// <summary>
        /// Fixed list of child actors built in the constructor and exposed through Actors; Started
        /// and Stopping walk it to start and stop the children.
        /// </summary>
        private Actor[] m_actors;
        /// <summary>
        /// Backing delegate for ConfigurationChanged, updated only by the compare-and-swap loops in
        /// the event accessors and invoked at the end of OnConfigurationChanged.
        /// </summary>
        private System.EventHandler m_configChangedHandler;
        private string m_auditingConnectionString;
        private SelsaRen.Comply.Shared.Configuration m_configuration;

        /// <summary>
        /// Actors initialized by current manager
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Actor> Actors
        {
            get { return m_actors; }
        }

        #region Child actors
        /// <summary>
        /// Trace collecting actor
        /// </summary>
        public TraceCollectingActor TraceCollectingActor { get; private set; }

        /// <summary>
        /// Trace manager actor
        /// </summary>
        public TraceManagerActor TraceManagerActor { get; private set; }

        /// <summary>
        /// Package sending actor
        /// </summary>
        public PackageSendingActor PackageSendingActor { get; private set; }

        /// <summary>
        /// Event filtering actor
        /// </summary>
        public EventFilteringActor EventFilteringActor { get; private set; }

        /// <summary>
        /// External left actor
        /// </summary>
        public ExternalActor ExternalActor { get; private set; }



        /// <summary>
        /// Alerts distributed actor
        /// </summary>
        public AlertsDistributedActor AlertsDistributedActor { get; private set; }

        /// <summary>
        /// Alerts distributed status actor
        /// </summary>
        public AlertsDistributedStatusActor AlertsDistributedStatusActor { get; private set; }

        /// <summary>
        /// Alerts distributed file system actor
        /// </summary>
        public AlertsDistributedFileSystemActor AlertsDistributedFileSystemActor { get; private set; }

        /// <summary>
        /// Before After actor
        /// </summary>
        public BeforeAfterActor BeforeAfterActor { get; private set; }
        #endregion Child actors 

        /// <summary>
        /// Auditing connection string
        /// </summary>
        public string AuditingConnectionString
        {
            get
            {
                // Built on first read and cached, so every later caller gets the same string.
                if (m_auditingConnectionString == null)
                {
                    // Points at the tempdb database of this manager's own instance, so auditing
                    // connections do not depend on any user database.
                    m_auditingConnectionString = Data.Instance.Name.AsConnectionString("tempdb");
                }
                return m_auditingConnectionString;
            }
        }


        /// <summary>
        /// Static, so the constructor of each new manager overwrites it and the most recently
        /// constructed manager decides the path.
        /// </summary>
        public static string DumpLogFileName { get; set; }

         
        /// <summary>
        /// Configuration changed event
        /// </summary>
        public event EventHandler ConfigurationChanged
        {
            add
            {
                // lock free
                System.EventHandler handler = m_configChangedHandler;
                // Atomic update: combine the new handler with the value read, publish it only if
                // the field still holds that value, and otherwise retry with what CompareExchange
                // returned, so concurrent subscribers are not lost.
                System.EventHandler prev;
                do
                {
                    prev = handler;
                    System.EventHandler newHandler = (System.EventHandler)System.Delegate.Combine(prev, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref m_configChangedHandler, newHandler, prev);
                }
                while (handler != prev);
            }
            remove
            {
                // lock free
                System.EventHandler handler = m_configChangedHandler;
                System.EventHandler prev;
                do
                {
                    prev = handler;
                    // Same retry loop as add, but removing the handler; if another thread changed
                    // the field in between, the removal is recomputed from the newer delegate.
                    System.EventHandler newHandler = (System.EventHandler)System.Delegate.Remove(prev, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref m_configChangedHandler, newHandler, prev);
                }
                while (handler != prev);
            }
        }
        /// <summary>
        /// Communication manager
        /// </summary>
        public ClientCommunicationManager CommunicationManager { get; private set; }


        /// <summary>
        /// Distributed manager
        /// </summary>
        /// <param name="port">Port for the communication between Central instanceName and current instanceName processor</param>
        /// <param name="data">Manager data (host configuration)</param>
        /// <param name="centralName">Central instanceName name</param>
        public DistributedMangerActor(InstanceData data, string centralName, int port)
            : base(data)
        {

            // The client identifies itself by this instance's name and targets the central
            // instance at the given name and port.
            CommunicationManager = new ClientCommunicationManager(new AuditingCommunicationId(Data.Instance.Name),
                new CentralCommunicationId(centralName, port));

            TraceManagerActor = new TraceManagerActor(this);
            PackageSendingActor = new PackageSendingActor(this);
            EventFilteringActor = new EventFilteringActor(this);
            TraceCollectingActor = new TraceCollectingActor(this);
            ExternalActor = new ExternalActor(this);
            AlertsDistributedActor = new AlertsDistributedActor(this);
            AlertsDistributedStatusActor = new AlertsDistributedStatusActor(this);
            AlertsDistributedFileSystemActor = new AlertsDistributedFileSystemActor(this);
            BeforeAfterActor = new BeforeAfterActor(this);

            // Order matters only where the list is walked: Started starts TraceManagerActor first
            // and then the rest in this order, and Stopping stops all of them in this order.
            m_actors = new Actor[] {
                    ExternalActor, 
                    TraceManagerActor ,
                    PackageSendingActor,
                    EventFilteringActor,
                    TraceCollectingActor,
                    AlertsDistributedActor,
                    AlertsDistributedFileSystemActor,
                    AlertsDistributedStatusActor,
                    BeforeAfterActor
                };

            // Every package the base manager reports as locally finished is handed to
            // PackageSendingActor.
            LocalPackageFinished += OnLocalPackageFinished;

            // Each construction picks a fresh file in the dump folder named with a new GUID, for
            // example dump_<guid>.log.
            DumpLogFileName = Path.Combine(Data.DumpFolder, "dump_{0}.log".With(Guid.NewGuid()));
        }

        /// <summary>
        /// Configuration
        /// </summary>
        public SelsaRen.Comply.Shared.Configuration Configuration
        {
            get { return m_configuration; }
            set
            {
                // Only a different object counts as a change; reassigning the same instance
                // neither saves nor raises the event.
                if (!ReferenceEquals(m_configuration, value))
                {
                    m_configuration = value;
                    // Persisted before the change is announced, so the cached copy that
                    // WaitForTheConfigurationOrUseTemp falls back to stays current.
                    SelsaRen.Comply.Shared.Configuration.SaveConfiguration(Data.Instance, value);
                    // The change handling runs through Invoke rather than inline in the setter.
                    Invoke(() => OnConfigurationChanged());  
                }
            }
        }

        void OnLocalPackageFinished(object sender, Shared.EventArgs<Package> e)
        {
            // Hands the finished package to PackageSendingActor.
            PackageSendingActor.ProcessPackage(e.Value);
        }

        /// <summary>
        /// Called on configuration changed
        /// </summary>
        protected virtual void OnConfigurationChanged()
        {
            WriteInfoEvent("Configuration update was received on {0}".With(Data.Instance.Name.FullName), true);
            // Stops or starts the trace manager only while this manager runs; when not running,
            // only the event is raised.
            if (IsRunning)
            {
                // A stopped configuration stops an active trace manager; an already stopped one is
                // left alone.
                if (Configuration.IsStopped)
                {
                    if (TraceManagerActor.IsRunning)
                    {
                        TraceManagerActor.Stop();
                        WriteInfoEvent("Audit instance {0} was stopped.".With(Data.Instance.Name), true);
                    }
                }
                else
                {
                    // A non-stopped configuration starts the trace manager only when it is not
                    // already running.
                    if (!TraceManagerActor.IsRunning)
                    {
                        TraceManagerActor.Start();
                        WriteInfoEvent("Audit instance {0} was started.".With(Data.Instance.Name), true);
                    }
                }
            }
            // Subscribers such as TraceManagerActor are notified after the trace manager has been
            // started or stopped.
            if (m_configChangedHandler != null)
            {
                m_configChangedHandler(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Called when actor is starting
        /// </summary>
        protected override void Starting()
        {
            LogHelper.Log("Starting DistriburedManagerActor on instance: {0}; Clustered: {1}; Virtual Address: {2}", Data.Instance.Name.FullName, Data.Instance.Name.IsCluster, Data.Instance.Name.ClusterName);
            // Communication must be started before the configuration wait, which depends on a
            // connection.
            CommunicationManager.Start();
            // Blocks startup until Configuration is set, since Started reads
            // Configuration.IsStopped.
            WaitForTheConfigurationOrUseTemp();
        }

        /// <summary>
        /// Called when actor is started
        /// </summary>
        protected override void Started()
        {
            // A stopped configuration keeps tracing off while the remaining children still start.
            if (Configuration.IsStopped)
            {
                LogHelper.Log("TraceManagerActor not started - it is stopped by user or activation expired");
            }
            else
            {
                TraceManagerActor.Start();
            }

            // TraceManagerActor is excluded here because the branch above already decided whether
            // it should start.
            Actors
                .Where(a => a != TraceManagerActor)
                .Foreach(a => a.Start());

            // Subscribed only once startup is complete, so subscriptions during startup do not
            // trigger a second configuration fetch.
            CommunicationManager.Subscribed += CommunicationManager_Subscribed;
            base.Started();
        }

        /// <summary>
        /// Called when actor is stopping
        /// </summary>
        protected override void Stopping()
        {
            // Base stop logic runs first, then the subscription handler is detached so no
            // configuration fetch arrives while children stop.
            base.Stopping();
            CommunicationManager.Subscribed -= CommunicationManager_Subscribed;
            // Children stop before the communication manager, so they can still use it while
            // shutting down.
            Actors.Foreach(a => a.Stop());
            CommunicationManager.Stop();
        }

        void CommunicationManager_Subscribed(object sender, Shared.EventArgs<ReplyMessage<CommMessageBase>> e)
        {
            // A successful subscription pulls a fresh configuration; a failed fetch leaves the
            // current configuration in place.
            if (e.Value != null && e.Value.Success)
            {
                SelsaRen.Comply.Shared.Configuration config = GetConfigurationFromCentral();
                if (config != null)
                {
                    Configuration = config;
                }
                LogHelper.Log("Client {0} subscribed.".With(Data.Instance.Name.ToCommunicationId()));
            }
            else if (e.Value == null)
            {
                LogHelper.Error("Error in client subscribing. Failure reason: {0}", null, null);
            }
            else
            {
                LogHelper.Error("Error in client subscribing. Failure reason: {0}", e.Value.Error, e.Value.FailureReason);
            }
        }

        /// <summary>
        /// Waits for the configuration from central instanceName, if not retrieved - used configuration cached on the filesystem (if any),
        /// if there is no cached configuration on the filesystem - use tampered configuration
        /// </summary>
        private void WaitForTheConfigurationOrUseTemp()
        {
            LogHelper.Log("Waiting for the configuration from Central server.");
            SelsaRen.Comply.Shared.Configuration config = null;
            // Waits up to 30000 ms (30 seconds) for a connection; without one the central instance
            // is not asked at all.
            if (CommunicationManager.WaitForConnection(30000))
            {
                // A second request is made only when the first returns null, so at most two
                // requests are sent.
                config = GetConfigurationFromCentral() ?? GetConfigurationFromCentral();   // retry if not retrieved
            }
            // Fallback chain: the cached file is read first, and the tampered configuration is
            // used only when no cached copy can be read.
            if (config == null)
            {
                LogHelper.Warn("Couldn't retrieve the configuration from Central instance. Reading the cached configuration from file system at: {0}.", ComplyFileSystem.ComplyConfiguration(Data.Instance));
                config = SelsaRen.Comply.Shared.Configuration.LoadConfiguration(Data);    // load configuration cached on the filesystem (if available)
                if (config == null)
                {
                    LogHelper.Warn("Couldn't read the cached configuration too. Using tampered configuration");
                    config = SelsaRen.Comply.Shared.Configuration.CreateTamperedConfiguration(Data.Instance);   // use tampered (default) configuration
                }
            }
            else
            {
                LogHelper.Log("Configuration successfully retrieved from Central server.");
            }
            // Assigning through the property saves the chosen configuration and raises the change,
            // whichever source supplied it.
            Configuration = config;
        }

        /// <summary>
        /// Retrieves the central instance configuration from central instance
        /// </summary>
        private SelsaRen.Comply.Shared.Configuration GetConfigurationFromCentral()
        {
            // Requests the configuration for this instance only.
            var requestMessage = new CommInstanceConfigurationRequest(new ConfigurationInfo(Data.Instance, null, String.Empty));
            ReplyMessage<CommInstanceConfigurationRequest> reply = CommunicationManager.SendMessage(requestMessage, BaseCommunicationManager.SEND_MESSAGE_TIMEOUT);
            // On failure the reply error is logged and null is returned, which callers treat as
            // "not retrieved".
            if (reply.Success)
            {
                return reply.Message.ConfigInfo.Config;
            }
            else
            {
                LogHelper.Error(reply.Error);
            }
            return null;
        }

        /// <summary>
        /// Opens a new connection on AuditingConnectionString; the caller owns it and must dispose
        /// it.
        /// </summary>
        public System.Data.SqlClient.SqlConnection OpenConnection()
        {
            var result = new SqlConnection(AuditingConnectionString);
            result.Open();
            return result;
        }

    }
}
