/*
 * Central manager that owns the server communication manager and the worker actors, starts and
 * stops them, and tracks activation, configuration and system settings for the central instance.
 * On start it waits for an activation check, starts communication, and starts package loading only
 * when activated. It then starts every other actor and loads the central configuration from CRD.
 * Activation is rechecked every hour through the periodic callback and written back into the
 * central instance's stored configuration. A change in activation starts or stops package loading.
 * The Configuration and SystemSettings setters raise their events only when the value differs, and
 * a configuration change can pause or resume package loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Settings;
using SelsaRen.Comply.Shared.Types;
using Guid = System.Guid;

namespace SelsaRen.Comply.Processor.Central
{
    /// <summary>
    /// Central manager actor
    /// </summary>
    public class CentralManagerActor : ManagerActor
    {
        /// <summary>
        /// The order of this array is the order in which Started and Stopping walk the actors.
        /// </summary>
        private Actor[] m_actors;
        /// <summary>
        /// Built lazily on first read of CrdConnectionString and reused afterwards.
        /// </summary>
        private string m_crdConnectionString;
        /// <summary>
        /// Written only through the IsActivated setter, so that the package-loading side effects
        /// run.
        /// </summary>
        private bool m_isActivated;

        private Configuration m_configuration;
        private SystemSettings m_systemSettings;

        /// <summary>
        /// Triggered when activation status is changed
        /// </summary>
        public event EventHandler IsActivatedChanged;

        /// <summary>
        /// Triggered when configuration changes
        /// </summary>
        public event EventHandler ConfigurationChanged;

        /// <summary>
        /// Triggered when system settings change
        /// </summary>
        public event EventHandler SystemSettingsChanged;



        //default constructor for Central ManagerActor
        /// <summary>
        /// Default constructor for Central ManagerActor
        /// </summary>
        public CentralManagerActor(InstanceData data, int communicationPort)
            : base(data)
        {
            CommunicationManager = new ServerCommunicationManager(new CentralCommunicationId(data.Instance.Name.HostName, communicationPort));
            this.ExternalActor = new ExternalActor(this);
            this.PackageLoadingActor = new PackageLoadingActor(this);
            this.CrdIntegrityActor = new CrdIntegrityActor(this);
            this.AlertsCentralActor = new AlertsCentralActor(this);
            this.AlertsMailActor = new AlertsMailActor(this);
            this.AlertsCrdActor = new AlertsCrdActor(this);
            this.AlertsCentralFileSystemActor = new AlertsCentralFileSystemActor(this);
            this.ReportsActor = new ReportsActor(this);
            // AlertsCrdActor starts first and ExternalActor last; PackageLoadingActor is skipped
            // during this pass in Started.
            m_actors = new Actor[] { this.AlertsCrdActor, AlertsCentralFileSystemActor, this.AlertsMailActor, this.AlertsCentralActor, this.PackageLoadingActor, this.CrdIntegrityActor, this.ReportsActor, this.ExternalActor };

            // Each locally finished package is handed to PackageLoadingActor; the returned task is
            // not awaited.
            LocalPackageFinished += (s, e) => this.PackageLoadingActor.ProcessPackage(e.Value);
        }

        /// <summary>
        /// Communication manager for the active instance. Only central one can communicate with gui.
        /// </summary>
        public ServerCommunicationManager CommunicationManager
        {
            get;
            private set;
        }

        /// <summary>
        /// Indicates whether Comply is activated or not
        /// </summary>
        public bool IsActivated
        {
            get { return m_isActivated; }
            private set
            {
                // Assigning the same value does nothing, so an unchanged hourly check does not
                // restart or stop package loading.
                if (m_isActivated != value)
                {
                    m_isActivated = value;
                    OnActivationChanged();
                }
            }
        }

        /// <summary>
        /// Crd connection string
        /// </summary>
        public string CrdConnectionString
        {
            get
            {

                if (m_crdConnectionString == null)
                {
                    // The connection string comes from the instance name, targeting the
                    // "SelsaRenCrd" database.
                    m_crdConnectionString = Data.Instance.Name.AsConnectionString("SelsaRenCrd");
                }
                return m_crdConnectionString;
            }
        }

        protected override void Started()
        {
            // Blocking here ensures IsActivated is set before the branch below. If the check
            // changed it to true, OnActivationChanged has already called Start once.
            CheckActivationStatus().Wait();

            CommunicationManager.Start();

            if (IsActivated)
            {
                PackageLoadingActor.Start();
            }
            else
            {
                LogHelper.Log("PackageLoadingActor is not started - activation expired");
            }

            // Every remaining actor is started, including the alert, mail and reports actors.
            Actors.Where(a => a != PackageLoadingActor)
                .Foreach(a => a.Start());

            // The configuration is loaded after the actors are started and before base.Started
            // runs.
            UpdateConfiguration();
            base.Started();
        }

        private void UpdateConfiguration()
        {
            try
            {
                var mgrEf = new ComplyDbManager(CrdConnectionString);

                // The first instance flagged as central supplies the configuration.
                var central = mgrEf.ComplyInstances.FirstOrDefault(i => i.IsCentralInstance);
                if (central == null)
                {
                    LogHelper.Log("Could not find central instance in database");
                    return;
                }

                var configuration = central.GetConfiguration();
                Configuration = configuration;
            }
            catch
            {
                // Any exception is swallowed after logging, and Configuration keeps its previous
                // value.
                LogHelper.Log("There was an error retrieving configuration for central instance from database.");
            }
        }


        protected override void Stopping()
        {
            // Shutdown order: base first, then every actor in array order (including
            // PackageLoadingActor), and the communication manager last.
            base.Stopping();

            Actors.Foreach(a => a.Stop());

            CommunicationManager.Stop();
        }

        /// <summary>
        /// Checks the activation and optionally turns off features if necessary
        /// </summary>
        public Task CheckActivationStatus()
        {
            return Invoke(() =>
            {
                try
                {
                    IsActivated = ComplyActivationHelper.IsActivated();
                    // The save is requested after IsActivated is assigned, so it writes the
                    // freshly computed value.
                    ForceInvoke(() => SaveActivationStatus());
                }
                catch (Exception e)
                {
                    // A failure during the check is recorded as an error event that includes the
                    // exception text.
                    WriteErrorEvent(string.Format("Unable to save configuration during activation check {0}", e), false);
                }
            });
        }

        /// <summary>
        /// Saves the activation status in configuration
        /// </summary>
        /// <returns></returns>
        private Task SaveActivationStatus()
        {
            return Invoke(OnSaveActivationStatus);
        }

        /// <summary>
        /// Writes the current activation status into the central instance configuration
        /// </summary>
        private void OnSaveActivationStatus()
        {
            var manager = new ComplyDbManager(CrdConnectionString);
            manager.ComplyInstances.AppendFilter(p => p.IsCentralInstance, EntitySetFilterConstants.Equal, true);

            var central = manager.ComplyInstances.First();
            var configuration = central.GetConfiguration();
            // Only the activation flag changes; the rest of the stored configuration is written
            // back as it was read.
            configuration.IsActivated = IsActivated;
            central.SetConfiguration(configuration);
            manager.Save();
        }

        /// <summary>
        /// Retrives the central instance configuration
        /// </summary>
        public Configuration Configuration
        {
            get { return m_configuration; }
            set
            {
                if (m_configuration != value)
                {
                    m_configuration = value;
                    // The change handler is dispatched through Invoke instead of running inside
                    // the setter.
                    Invoke(() => OnConfigurationChanged());
                }
            }
        }

        /// <summary>
        /// Provides access to system-wide settings (like smtp server addresses, etc)
        /// </summary>
        public SystemSettings SystemSettings
        {
            get { return m_systemSettings; }
            set
            {
                if (m_systemSettings != value)
                {
                    m_systemSettings = value;
                    // Unlike Configuration, handlers run synchronously on the setter's thread.
                    OnSystemSettingsChanged();
                }
            }
        }

        /// <summary>
        /// Performs the actual action of switching activation setting
        /// </summary>
        private void OnActivationChanged()
        {
            if (IsActivated)
            {
                PackageLoadingActor.Start();
            }
            else
            {
                LogHelper.Log("PackageLoadingActor stopped due to activation change to: False");
                PackageLoadingActor.Stop();
            }

            if (IsActivatedChanged != null)
            {
                IsActivatedChanged(this, EventArgs.Empty);
            }
        }

        protected virtual void OnConfigurationChanged()
        {
            WriteInfoEvent("Configuration update was received on central.");
            // Package loading is changed only while the manager is running and activated; the
            // event is raised in either case.
            if (IsRunning && IsActivated)
            {
                if (Configuration.IsStopped)
                {
                    // The IsRunning checks avoid a redundant Stop or Start and a duplicate info
                    // event.
                    if (PackageLoadingActor.IsRunning)
                    {
                        PackageLoadingActor.Stop();
                        WriteInfoEvent("Stopping package loading on CRD host.");
                    }
                }
                else
                {
                    if (!PackageLoadingActor.IsRunning)
                    {
                        PackageLoadingActor.Start();
                        WriteInfoEvent("Resuming package loading on CRD host.");
                    }
                }
            }

            if (ConfigurationChanged != null)
            {
                ConfigurationChanged(this, EventArgs.Empty);    
            }
        }

        protected virtual void OnSystemSettingsChanged()
        {
            if (SystemSettingsChanged != null)
            {
                SystemSettingsChanged(this, EventArgs.Empty);
            }
        }

        protected override bool SupportsPeriodicalCallback
        {
            get { return true; }
        }

        protected override int CallbackTimeoutInMilliseconds
        {
            // 3600000 ms, so activation is rechecked once an hour.
            get { return 3600000; }
        }

        protected override void PeriodicalCallback()
        {
            // The task is not waited on, unlike the check in Started.
            CheckActivationStatus();
        }

        /// <summary>
        /// Actor wrapping task pool that handles external notifications
        /// </summary>
        public ExternalActor ExternalActor
        {
            get;
            private set;
        }

        /// <summary>
        /// Actor wrapping task pool that handles package processing
        /// </summary>
        public PackageLoadingActor PackageLoadingActor
        {
            get;
            private set;
        }

        public CrdIntegrityActor CrdIntegrityActor
        {
            get;
            private set;
        }

        public AlertsCentralActor AlertsCentralActor
        {
            get;
            private set;
        }

        public AlertsMailActor AlertsMailActor
        {
            get;
            private set;
        }

        /// <summary>
        /// Actor that processes actions involving alerts processing on central manager actor.
        /// </summary>
        public AlertsCrdActor AlertsCrdActor
        {
            get;
            private set;
        }

        /// <summary>
        /// Actor responsible for log handling without CRD
        /// </summary>
        public AlertsCentralFileSystemActor AlertsCentralFileSystemActor
        {
            get;
            private set;
        }

        /// <summary>
        /// Actor answering the reports screens' messages
        /// </summary>
        public ReportsActor ReportsActor
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets all actors managed by this module instance
        /// </summary>
        public override IEnumerable<Actor> Actors
        {
            get { return m_actors; }
        }
    }
}
