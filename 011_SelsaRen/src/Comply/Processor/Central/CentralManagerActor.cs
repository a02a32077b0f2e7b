/*
 * Runs the central processor: it builds the communication manager and ten worker actors, forwards
 * the shared Logging events to LogHelper, and tracks the product's license state. On start it
 * starts communication, then every actor, then loads the central instance's configuration from the
 * database. Fifteen seconds later it runs the first activation check, and the same check repeats
 * on each periodic callback. The check derives Full, Expired or Trial from the activation helper
 * and the database's auditing-instance count. Each change of state starts or stops the
 * package-loading actor and raises IsActivatedChanged, and the outcome is written back into the
 * central instance's stored configuration.
 */
using System;
using System.Collections.Generic;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Database;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Network;
using SelsaRen.Comply.Shared.Settings;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Activation.Types;

namespace SelsaRen.Comply.Processor.Central
{
    using SelsaRen.Activation;
    using SelsaRen.Activation.Helpers;
    using SelsaRen.Comply.Crd.Api.Queries;

    public class CentralManagerActor : ManagerActor
    {
        /// <summary>
        /// Fixed list behind Actors; Started and Stopping both walk it in the order given in the
        /// constructor, so the alert actors are handled first and the configuration actor last.
        /// </summary>
        private Actor[] m_actors;
        private string m_crdConnectionString;
        /// <summary>
        /// Starts as Full, so a first check that also yields Full changes nothing and raises no
        /// event.
        /// </summary>
        private LicenseState m_licenseState;
        private Configuration m_configuration;
        private SystemSettings m_systemSettings;

        public event EventHandler IsActivatedChanged;
        public event EventHandler ConfigurationChanged;
        public event EventHandler SystemSettingsChanged;

        public ActivationInfo ActivationInfo { get; internal set; }

        protected override bool SupportsPeriodicalCallback
        {
            get { return true; }
        }

        protected override int CallbackTimeoutInMilliseconds
        {
            // One hour (3,600,000 ms) between periodic callbacks, each of which reruns the
            // activation check.
            get { return 3600000; }
        }
        
        public CentralManagerActor(InstanceData data, int communicationPort)
            : base(data)
        {
            // Assigned to the field rather than the property, so OnActivationChanged does not run
            // before PackageLoadingActor exists.
            m_licenseState = LicenseState.Full;

            CommunicationManager = new ServerCommunicationManager(new CentralCommunicationId(data.Instance.Name.HostName, communicationPort));
            ExternalActor = new ExternalActor(this);
            ConfigurationActor = new ConfigurationActor(this);
            PackageLoadingActor = new PackageLoadingActor(this);
            CrdIntegrityActor = new CrdIntegrityActor(this);
            AlertsCentralActor = new AlertsCentralActor(this);
            AlertsMailActor = new AlertsMailActor(this);
            AlertsCrdActor = new AlertsCrdActor(this);
            AlertsCentralFileSystemActor = new AlertsCentralFileSystemActor(this);
            AlertsCentralStatusActor = new AlertsCentralStatusActor(this);
            ReportsActor = new ReportsActor(this);

            m_actors = new Actor[]
            {
                AlertsCrdActor,
                AlertsCentralFileSystemActor,
                AlertsCentralStatusActor,
                AlertsMailActor,
                AlertsCentralActor,
                PackageLoadingActor,
                CrdIntegrityActor,
                ReportsActor,
                ExternalActor,
                ConfigurationActor
            };

            // Each finished local package is handed to the package-loading actor using the event's
            // Value.
            LocalPackageFinished += (s, e) => PackageLoadingActor.ProcessPackage(e.Value);

            // Routes every level of the shared Logging events to LogHelper; fatal and error both
            // go to LogHelper.Error, and info goes to LogHelper.Log.
            Logging.DebugLogged += LoggingOnDebugLogged;
            Logging.ErrorLogged += LoggingOnErrorLogged;
            Logging.ExceptionLogged += LoggingOnExceptionLogged;
            Logging.FatalLogged += LoggingOnFatalLogged;
            Logging.TraceLogged += LoggingOnTraceLogged;
            Logging.InfoLogged += LoggingOnInfoLogged;
            Logging.WarningLogged += LoggingOnWarningLogged;

        }

        private void LoggingOnTraceLogged(string log, params object[] arguments)
        {
            LogHelper.Trace(log, arguments);
        }

        /// <summary>
        /// Fatal messages have no level of their own here and are written as errors.
        /// </summary>
        private void LoggingOnFatalLogged(string log, params object[] arguments)
        {
            LogHelper.Error(log, arguments);
        }

        private void LoggingOnExceptionLogged(System.Exception exception)
        {
            LogHelper.Log(exception);
        }

        private void LoggingOnErrorLogged(string log, params object[] arguments)
        {
            LogHelper.Error(log, arguments);
        }

        private void LoggingOnDebugLogged(string log, params object[] arguments)
        {
            LogHelper.Debug(log, arguments);
        }

        private void LoggingOnWarningLogged(string log, object[] arguments)
        {
            LogHelper.Warn(log, arguments);
        }
        private void LoggingOnInfoLogged(string log, object[] arguments)
        {
            LogHelper.Log(log, arguments);
        }

        
        public ServerCommunicationManager CommunicationManager { get; private set; }

        public bool IsActivated
        {
            // True only for Full; Trial and Expired both count as not activated, and this is the
            // value SaveActivationStatus stores.
            get { return LicenseState == LicenseState.Full; }
        }

        public LicenseState LicenseState
        {
            get { return m_licenseState; }
            set
            {
                // Only a real change triggers OnActivationChanged, so repeated checks with the
                // same outcome do not start or stop the package-loading actor again.
                if (m_licenseState != value)
                {
                    m_licenseState = value;
                    OnActivationChanged();
                }
            }
        }

        public string CrdConnectionString
        {
            get
            {
                // Built once from the instance name and cached; later calls reuse the same string.
                if (m_crdConnectionString == null)
                {
                    m_crdConnectionString = Data.Instance.Name.AsConnectionString();
                }
                return m_crdConnectionString;
            }
        }

        protected override void Started()
        {

            // Communication starts before the actors, and the configuration is loaded after all
            // actors are running, so ConfigurationChanged subscribers already exist.
            CommunicationManager.Start();

            Actors.Foreach(a => a.Start());

            UpdateConfiguration();

            base.Started();

            // Not awaited: Started returns at once, the first activation check follows after 15 s,
            // and later checks come from PeriodicalCallback.
            Task.Run(async () => 
            { 
                await Task.Delay(15000);
                await CheckActivationStatus();
            });
        }

        private void UpdateConfiguration()
        {
            try
            {
                var crdManager = new ComplyDbManager(CrdConnectionString);
                // Only the first instance flagged as central is used; with none, a warning is
                // logged and Configuration stays as it was.
                var currentInstance = crdManager.ComplyInstances.FirstOrDefault(i => i.IsCentralInstance);

                if (currentInstance == null)
                {
                    LogHelper.Warn("Could not find central instance in database!");
                    return;
                }

                var configuration = currentInstance.GetConfiguration();

                // Goes through the property setter so ConfigurationChanged fires when the value
                // differs.
                Configuration = configuration;
            }
            catch (Exception ex)
            {
                // Database failures are logged and swallowed, so start-up continues without a
                // configuration.
                LogHelper.Log("There was an error retrieving configuration for central instance from database.");
                LogHelper.Log(ex);
            }
        }

        protected override void Stopping()
        {
            // Shutdown runs the base first, then every actor, and stops the communication manager
            // last.
            base.Stopping();

            Actors.Foreach(a => a.Stop());

            CommunicationManager.Stop();

        }

        /// <summary>
        /// afterActivation only adds a success log line; the state logic is the same either way.
        /// </summary>
        public Task CheckActivationStatus(bool afterActivation = false)
        { 
            return Invoke(() =>
            {
                try
                {
                    ActivationInfo = ComplyActivationHelper.GetActivationInfo();
                    var isActivated = ComplyActivationHelper.IsActivated();
                    LogHelper.Debug("Checking License state in central manager actor - activation manager returned {0} for isActivated property", isActivated);
                    if (isActivated)
                    {
                        var manager = new ComplyDbManager(CrdConnectionString);
                        var auditingInstancesCount = manager.GetAuditingInstancesLicenseCount();
                        
                        // Example: if the helper allows 5 and the database reports 6 auditing
                        // instances, the state becomes Expired; 5 or fewer gives Full.
                        if (auditingInstancesCount > ComplyActivationHelper.MaximumComplyInstatncesAllowed())
                        {
                            LicenseState = LicenseState.Expired;
                        }
                        else
                        {
                            LicenseState = LicenseState.Full;
                        }
                    }

                    else
                    {
                        // Not being activated at all yields Trial, not Expired.
                        LicenseState = LicenseState.Trial;
                    }

                    LogHelper.Debug("License state is set to {0}",LicenseState);

                    if (afterActivation)
                    {
                        LogHelper.Log("Product has been activated successfully");
                    }

                    // Queued after LicenseState is set, so the stored IsActivated reflects the
                    // state just computed.
                    this.ForceInvoke(() => SaveActivationStatus());

                }
                catch (Exception e)
                {
                    // Exceptions are not rethrown; they are written as an error event including
                    // the exception text.
                    WriteErrorEvent(string.Format("Unable to save configuration during activation check {0}", e));
                }
            });
        }

        private Task SaveActivationStatus()
        {
            return Invoke(() => {
                var crdManager = new ComplyDbManager(CrdConnectionString);

                // First throws when no central instance exists, unlike UpdateConfiguration, which
                // logs and returns in that case.
                var centralInstance = crdManager.ComplyInstances.AppendFilter(p => p.IsCentralInstance == true)
                    .First();
                var configuration = centralInstance.GetConfiguration();

                // Only IsActivated is changed in the stored configuration; its other settings are
                // written back as read.
                configuration.IsActivated = IsActivated;

                centralInstance.SetConfiguration(configuration);

                crdManager.Save();
            });
        }


        public Configuration Configuration
        {
            get { return m_configuration; }

            set
            {
                if (m_configuration != value)
                {
                    m_configuration = value;

                    // The change notification is passed through Invoke rather than run inside the
                    // setter.
                    Invoke(OnConfigurationChanged);
                }
            }
        }

        public SystemSettings SystemSettings
        {
            get { return m_systemSettings; }

            set
            {
                if (m_systemSettings != value)
                {
                    m_systemSettings = value;
                    // Unlike Configuration, this raises its event directly, without Invoke.
                    OnSystemSettingsChanged();
                }
            }
        }

        private void OnActivationChanged()
        {
            // Package loading runs only under Full; Trial and Expired both stop it, although the
            // log text mentions only expiry.
            if (LicenseState == LicenseState.Full)
            {
                PackageLoadingActor.Start();
            }
            else
            {
                LogHelper.Warn("PackageLoadingActor is being stopped because activation expired");
                PackageLoadingActor.Stop();
            }

            if (IsActivatedChanged != null)
            {
                IsActivatedChanged(this, EventArgs.Empty);
            }
        }

        public virtual void OnConfigurationChanged()
        {
            WriteInfoEvent("Configuration update was received on central.", true);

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

        protected override void PeriodicalCallback()
        {
            // The returned task is not awaited; the callback only starts the check.
            CheckActivationStatus();
        }

        public ExternalActor ExternalActor { get; private set; }
        public ConfigurationActor ConfigurationActor { get; private set; }
        public PackageLoadingActor PackageLoadingActor { get; private set; }

        public CrdIntegrityActor CrdIntegrityActor { get; private set; }

        public AlertsCentralActor AlertsCentralActor { get; private set; }
        public AlertsMailActor AlertsMailActor { get; private set; }
        public AlertsCrdActor AlertsCrdActor { get; private set; }
        public AlertsCentralFileSystemActor AlertsCentralFileSystemActor { get; private set; }
        public AlertsCentralStatusActor AlertsCentralStatusActor { get; private set; }

        public ReportsActor ReportsActor { get; private set; }

        public override IEnumerable<SelsaRen.Comply.Processor.Core.Actor> Actors
        {
            get { return m_actors; }
        }

    }
}
