/*
 * Stores per-instance auditing configuration in the database reached through
 * ManagerActor.CrdConnectionString and delivers it to auditing instances. The actor adds, lists,
 * reads, removes, starts and stops instances, and updates filters, before-after settings, full
 * configurations and system settings. Most update paths follow the same order: resolve a single
 * instance or every member of a cluster, rewrite each entity's configuration, save once, then push
 * the saved configuration to each instance. The central instance never gets a message; its
 * configuration is assigned directly to ManagerActor.Configuration. Each public method opens its
 * own DatabaseManager, so no database context is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelsaRen.Audit.Crd.Api;
using SelsaRen.Audit.Processor.Core;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Communication;
using SelsaRen.Audit.Shared.Event;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Audit.Shared.Settings;
using SelsaRen.Audit.Shared.Ssc;
using SelsaRen.Audit.Shared.Types;
using SelsaRen.Audit.Shared.Types.Entities;
using SelsaRen.Ssc.Communication;
using SelsaRen.Ssc.Installer;
using SelsaRen.Audit.Reports.Shared;
using SelsaRen.Audit.Shared.Alerts;

namespace SelsaRen.Audit.Processor.Central
{
    /// <summary>
    /// Worker bound to a CentralManagerActor, whose connection string, communication manager,
    /// configuration and event writer are used throughout.
    /// </summary>
    public class ConfigurationActor : WorkerActor<CentralManagerActor>
    {
        public ConfigurationActor(CentralManagerActor centralManagerActor) : base(centralManagerActor)
        {
        }

        public CommInstanceAddMessage AddInstance(CommInstanceAddMessage message)
        {
            var manager = new DatabaseManager(ManagerActor.CrdConnectionString, true, null);

            // An instance that already exists is answered with a reply carrying false and nothing
            // is created.
            if (manager.AuditingInstancesExists(message.Instance.Instance))
            {
                return new CommInstanceAddMessage(message.Instance, false);
            }
            else if (manager.GetAuditingInstancesLicenseCount(message.Instance.Instance) >= ComplyActivationHelper.MaximumComplyInstatncesAllowed(true) && ComplyActivationHelper.IsActivated())
            {
                return new CommInstanceAddMessage(message.Instance, true);
            }
            
            var systemSettingsList = manager.SystemSettings.FirstOrDefault();
            SystemSettings systemSettings = systemSettingsList != null ? Serialization.FromXmlString<SystemSettings>(systemSettingsList.Data) : new SystemSettings();

            // A new instance starts with the placeholder audit type. Its real audit type and
            // filter come later through UpdateAuditingConfiguration.
            var config = new Configuration(message.Instance.Instance)
            {
                CurrentAuditType = Shared.AuditType.StandardPlaceHolder
            };

            CrdInstaller.CreateAuditingInstance(ManagerActor.CrdConnectionString, message.Instance, config);
            
            return new CommInstanceAddMessage(message.Instance, false);
        }

        public CommRequestConfigurationMessage GetConfigurations()
        {
            var manager = new DatabaseManager(ManagerActor.CrdConnectionString, true, null);

            var complyInstanceEntities = manager.ComplyInstances.ToList();
            // Each stored instance becomes one ConfigurationInfo, built from its id and its
            // deserialized configuration. The list is materialised once so the count below does
            // not query the database again.
            CommRequestConfigurationMessage result = new CommRequestConfigurationMessage(complyInstanceEntities.Select(p => new ConfigurationInfo(p.AsInstanceId(), p.GetConfiguration())).ToList()) { IsActivated = ManagerActor.IsActivated };

            var maximumComplyInstatncesAllowed = ComplyActivationHelper.MaximumComplyInstatncesAllowed(false);
            result.MaximumNumberOfLicences = maximumComplyInstatncesAllowed;
            // One is subtracted from the instance count before comparing. For example, with a
            // maximum of 5, six entities give 5 > 5, which is false, and seven give 6 > 5, which
            // is true.
            result.PenetratedMaximumNumOfLicences = (complyInstanceEntities.Count() - 1) > maximumComplyInstatncesAllowed;
            result.SystemSettings = manager.SystemSettings.FirstOrDefault().UnpackSystemSettings();

            return result;
        }

        public CommInstanceConfigurationRequest GetInstanceConfiguration(ConfigurationInfo configInfo)
        {
            try
            {
                var manager = new DatabaseManager(ManagerActor.CrdConnectionString, true, null);

                // Matches on the converted InstanceId. Any failure in lookup or deserialization is
                // caught below and rethrown with the instance id and the original exception text.
                var instance = manager.ComplyInstances.FirstOrDefault(s => s.AsInstanceId() == configInfo.SessionInfo);
                Configuration config = instance.GetConfiguration();

                return new CommInstanceConfigurationRequest(new ConfigurationInfo(configInfo.SessionInfo, config));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Failed reading configuration from database for instance '{0}'; Details {1}", configInfo.SessionInfo, ex));
            }
        }

        public void RemoveInstance(InstanceId instance)
        {
            // A null argument is rejected before any database or remote work begins.
            if (instance == null)
            {
                throw new ArgumentException("Audit instance wasn't specified (null).");
            }

            var manager = new DatabaseManager(ManagerActor.CrdConnectionString, true, null);
            List<InstanceId> instances = new List<InstanceId>();

            // A cluster name expands to every stored instance in that cluster, matched
            // case-insensitively, and the central flag is not filtered out. A non-cluster id is
            // removed on its own.
            if (instance.Name.IsCluster)
            {
                instances = manager.ComplyInstances.Where(s => s.IsCluster && s.ClusterName.Equals(instance.Name.ClusterName, StringComparison.InvariantCultureIgnoreCase)).Select(s => s.AsInstanceId()).ToList();
            }
            else
            {
                instances.Add(instance);
            }
            
            // Each instance goes through three stages, each with its own try block. A failure in
            // one stage is logged and the next stage still runs, and the loop then moves on to the
            // next instance.
            foreach (var item in instances)
            {
                var scomClient = new SscController(item.Name.HostName);
                var sscSessionId = AuditingInstanceInstaller.GetSscInstanceId(item.Name.FullName);

                var stopSscMonitoring = false;

                try
                {
                    // Monitoring is stopped first. The flag records success, and the final stage
                    // depends on it.
                    scomClient.StopMonitoringService(sscSessionId);
                    stopSscMonitoring = true;
                }
                catch (RetryCountExceededException)
                {
                    Common.Logging.Logger.Warning(string.Format("Cannot connect to SSC Host on {0}", item.Name.HostName));
                }
                catch (Exception e)
                {
                    Common.Logging.Logger.Exception(e);
                }
                
                try
                {
                    // The database row is removed before the uninstall request is sent. A failed
                    // or timed-out request is therefore only logged, and the instance stays
                    // removed.
                    manager.RemoveInstance(item);

                    ReplyMessage<CommPrepareForUninstall> response = null;

                    response = this.ManagerActor.CommunicationManager.SendMessage<CommPrepareForUninstall>(new CommPrepareForUninstall(),
                    item.AsAuditingClientId(),
                    30000
                    );

                    if (!response.Success)
                    {
                        Common.Logging.Logger.Error("Before-after triggers on instance {0} have not been removed successfuly. {1}", item, response.FailureReason);
                    }
                }
                catch (Exception ex)
                {
                    Common.Logging.Logger.Exception(ex);
                }

                try
                {
                    // The service configuration is removed only when stopping monitoring succeeded
                    // earlier, so an unreachable host is not contacted a second time.
                    if (stopSscMonitoring)
                    {
                        scomClient.StopServiceAndRemoveServiceConfiguration(sscSessionId);
                    }
                }
                catch (Exception e)
                {
                    Common.Logging.Logger.Exception(e);
                }
            }

            // Runs once after all instances are processed, so activation status reflects the
            // reduced instance count.
            ManagerActor.CheckActivationStatus();
        }

        /// <summary>
        /// Runs StartStopInternal through the base Invoke and returns its Task. StopInstance
        /// differs only in passing true.
        /// </summary>
        public Task StartInstance(InstanceId instanceId)
        {
            return Invoke(() =>
            {
                StartStopInternal(instanceId, false);
            }
            , false);
        }

        public Task StopInstance(InstanceId instanceId)
        {
            return Invoke(() =>
            {
                StartStopInternal(instanceId, true);
            }
            , false);
        }

        /// <summary>
        /// If saving or delivery throws, for example because the instance is not found or a
        /// ConfigurationSendException occurs, no success event is written.
        /// </summary>
        public void UpdateAuditingConfiguration(InstanceId instanceId, AuditType auditType, AuditingConfiguration auditingConfiguration, string username)
        {
            // Save database config
            SaveFilterToDatabase(instanceId, auditType, auditingConfiguration);

            // Write event
            ManagerActor.WriteEvent(AuditEventType.ConfigurationUpdateSucceeded, GetAuditingConfigurationDescription(instanceId, auditType, auditingConfiguration, username));
        }

        public void UpdateBeforeAfterConfiguration(InstanceId instanceId, BeforeAfterConfiguration configuration)
        {
            try
            {
                // Save database configuration
                var manager = new DatabaseManager(ManagerActor.CrdConnectionString, true, null);
                // Throws when no matching instance exists. That exception lands in the general
                // handler below.
                var complyInstances = GetInstances(instanceId, manager);
                SaveConfigurationsToDb(manager, complyInstances, configuration);

                // Send configuration to auditing instance
                SendCofigurationsToAuditingInstances(complyInstances);
                ManagerActor.WriteEvent(AuditEventType.BBDatabaseUpdateSucceeded, "Updating before-after configuration");
            }
            catch (ConfigurationSendException)
            {
                // A delivery failure is rethrown unchanged, without a failure event, because the
                // database save has already succeeded by then. Callers can tell it apart from a
                // save failure by its type.
                throw;
            }
            catch (Exception ex)
            {
                // The full exception text goes into both the failure event and the new exception,
                // so the caller's message includes the original stack.
                string errorMessage = string.Format("Before-After configuration update failed: {0}", ex);
                ManagerActor.WriteEvent(AuditEventType.ConfigurationUpdateFailed, errorMessage);
                throw new Exception(errorMessage);
            }
        }

        public void UpdateConfiguration(InstanceId instanceId, Configuration configuration, string username)
        {
            try
            {
                var manager = new DatabaseManager(ManagerActor.CrdConnectionString, true, null);
                // For a cluster, every non-central member with a matching name is selected. The
                // query is not materialised, so it is evaluated again by the count and by each
                // loop below.
                var complyInstances = instanceId.Name.IsCluster ? manager.ComplyInstances.Where(s => !s.IsCentralInstance && s.IsCluster && s.ClusterName.Equals(instanceId.Name.ClusterName, StringComparison.CurrentCultureIgnoreCase)) : manager.ComplyInstances.Where(s => s.AsInstanceId() == instanceId);

                // A missing instance is reported through a log line and a failure event, and the
                // method returns without throwing.
                if (complyInstances.Count() == 0)
                {
                    Common.Logging.Logger.Info("Could not find the instance {0} in database.", instanceId);
                    ManagerActor.WriteEvent(AuditEventType.ConfigurationUpdateFailed, string.Format("Configuration update failed: Could not find the instance {0} in database.", instanceId));
                    return;
                }

                foreach (var complyInstanceEntity in complyInstances)
                {
                    // Replaces the whole configuration on every matched entity. This differs from
                    // the SaveConfigurationsToDb overloads, which change only selected fields.
                    complyInstanceEntity.SetConfiguration(configuration);
                }

                Common.Logging.Logger.Info("Updating configuration for {0}", instanceId);

                manager.Save();
                ManagerActor.WriteEvent(AuditEventType.ConfigurationUpdateSucceeded, string.Format("Configuration successfully updated by user {0}", username));

                List<string> failedToSend = new List<string>();

                foreach (ComplyInstanceEntity item in complyInstances)
                {
                    InstanceId instance = item.AsInstanceId();
                     
                    // Sends run one at a time here, unlike SendCofigurationsToAuditingInstances.
                    // Unreachable servers are collected by ServerName.
                    bool configSentSuccefully = SendConfigurationToRemoteServer(new ConfigurationInfo(instance, configuration));

                    if (!configSentSuccefully)
                    {
                        failedToSend.Add(item.ServerName);
                    }
                }

                if (failedToSend.Count > 0)
                {
                    // This exception is caught by the handler below. A delivery failure therefore
                    // also records a ConfigurationUpdateFailed event after the success event
                    // above, even though the save completed.
                    throw new Exception(string.Format("Couldn't send configuration to remote server(s): {0}{1}Configuration will be updated after connection to remote server(s) is established.", string.Join(Environment.NewLine, failedToSend), Environment.NewLine));
                }
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Configuration update failed: {0}", ex);
                ManagerActor.WriteEvent(AuditEventType.ConfigurationUpdateFailed, errorMessage);
                throw new Exception(errorMessage);
            }
        }

        public void UpdateSystemSettings(SystemSettings systemSettings)
        {
            var manager = new DatabaseManager(ManagerActor.CrdConnectionString, true, null);
            // System settings are kept in a single row. A row is inserted on first use and
            // overwritten afterwards.
            var systemSettingsList = manager.SystemSettings.FirstOrDefault();

            if (systemSettingsList == null)
            {
                systemSettingsList = new SystemSettingsEntity();
                systemSettingsList.Id = Guid.NewGuid();
                systemSettingsList.Data = Serialization.ToXmlString(systemSettings);
                manager.SystemSettings.Add(systemSettingsList);
            }
            else
            {
                systemSettingsList.Data = Serialization.ToXmlString(systemSettings);
            }

            manager.Save();
            // The in-memory copy is updated only after Save returns, so a failed save leaves the
            // cached settings unchanged.
            ManagerActor.SystemSettings = systemSettings;
        }

        string GetAuditingConfigurationDescription(InstanceId instanceId, AuditType auditType, AuditingConfiguration auditingConfiguration, string username)
        {
            // Builds the event text: the quoted user, the instance access name, the audit type in
            // spaced lower case, a newline, then the filter conditions rendered as SQL.
            var description = string.Format("User \"{0}\" updated ", username) +
                string.Format("auditing filter for \"{0}\" ({1}):{2}", instanceId.Name.AccessName, auditType.ToString().AddSpaceBetweenWords().ToLower(), Environment.NewLine);
            description += auditingConfiguration.FilterConditions.ToSql();

            return description;
        }
        /// <summary>
        /// Resolves the target entities. A cluster id gives all non-central members whose cluster
        /// name matches under current-culture case-insensitive comparison, and any other id gives
        /// the exact match. An empty result throws, so callers never get an empty list.
        /// </summary>
        List<ComplyInstanceEntity> GetInstances(InstanceId instanceId, DatabaseManager dbManager)
        {
            List<ComplyInstanceEntity> complyInstances;
            if (instanceId.Name.IsCluster)
            {
                complyInstances =
                    dbManager.ComplyInstances.Where(
                        s =>
                            !s.IsCentralInstance && s.IsCluster &&
                            s.ClusterName.Equals(instanceId.Name.ClusterName,
                                StringComparison.CurrentCultureIgnoreCase)).ToList();
            }
            else
            {
                complyInstances = dbManager.ComplyInstances.Where(s => s.AsInstanceId() == instanceId).ToList();
            }
            if (complyInstances.Count() == 0)
            {
                throw new Exception($"Could not find the instance {instanceId} in database.");
            }
            return complyInstances;
        }

        /// <summary>
        /// Read-modify-write on each entity: the audit type and filter change, and the rest of the
        /// stored configuration is kept. One Save covers all entities.
        /// </summary>
        void SaveConfigurationsToDb(DatabaseManager dbManager, IEnumerable<ComplyInstanceEntity> complyInstances, AuditType auditType, AuditingConfiguration auditingConfiguration)
        {
            foreach (ComplyInstanceEntity complyInstanceEntity in complyInstances)
            {
                Configuration config = complyInstanceEntity.GetConfiguration();
                config.CurrentAuditType = auditType;
                config.AuditingConfiguration = auditingConfiguration;
                complyInstanceEntity.SetConfiguration(config);
            }

            dbManager.Save();
        }

        /// <summary>
        /// Same pattern as the overload above, but only the before-after section is replaced.
        /// </summary>
        void SaveConfigurationsToDb(DatabaseManager dbManager, IEnumerable<ComplyInstanceEntity> complyInstances, BeforeAfterConfiguration configuration)
        {
            foreach (ComplyInstanceEntity complyInstanceEntity in complyInstances)
            {
                Configuration config = complyInstanceEntity.GetConfiguration();
                
                config.BeforeAfterConfiguration = configuration;
                complyInstanceEntity.SetConfiguration(config);
            }

            dbManager.Save();
        }

        void SaveFilterToDatabase(InstanceId instanceId, AuditType auditType, AuditingConfiguration auditingConfiguration)
        {
            var dbManager = new DatabaseManager(ManagerActor.CrdConnectionString, true, null);
            // Save then send. If the save throws, nothing is pushed to the instances.
            var complyInstances = GetInstances(instanceId, dbManager);

            SaveConfigurationsToDb(dbManager, complyInstances, auditType, auditingConfiguration);

            // Send configuration to auditing instance
            SendCofigurationsToAuditingInstances(complyInstances);
        }

        /// <summary>
        /// Pushes each entity's stored configuration in parallel and waits for all of them. Any
        /// failure ends in one ConfigurationSendException that lists the failed server names, one
        /// per line.
        /// </summary>
        void SendCofigurationsToAuditingInstances(IEnumerable<ComplyInstanceEntity> complyInstances)
        {
            var errors = new List<string>();

            var locker = new object();

            // The entities are materialised before the parallel loop. Because List is not
            // thread-safe, appends to errors go through the lock.
            Parallel.ForEach(complyInstances.ToList(), (complyInstance) =>
            {
                var instance = complyInstance.AsInstanceId();
                var config = complyInstance.GetConfiguration();
                
                if (!SendConfigurationToRemoteServer(new ConfigurationInfo(instance, config)))
                {
                    lock (locker)
                    {
                        errors.Add(complyInstance.ServerName);
                    }
                }
            });

            if (errors.Count > 0)
            {
                throw new ConfigurationSendException(string.Format("Couldn't send configuration to remote server(s): {0}{1}Configuration will be updated after connection to remote server(s) is established.", string.Join(Environment.NewLine, errors), Environment.NewLine));
            }
        }

        bool SendConfigurationToRemoteServer(ConfigurationInfo info)
        {
            // The central instance takes the configuration in process and counts as delivered
            // without any message.
            if (info.SessionInfo.IsCentral)
            {
                ManagerActor.Configuration = info.Config;
                return true;
            }

            // Other instances get a push message addressed by instance name with a 30000 timeout
            // value. The reply's Success flag is the result.
            var response = ManagerActor.CommunicationManager.SendMessage<CommInstanceConfigurationPush>(new CommInstanceConfigurationPush(info),
                   new AuditingCommunicationId(info.SessionInfo.Name),
                   30000
                );

            return response.Success;
        }

        private void StartStopInternal(InstanceId instanceId, bool stop)
        {
            Common.Logging.Logger.Info("Sending {0} signal to instance {1}", stop ? "STOP" : "START", instanceId.Name.AccessName);
            // Central instances are handled in memory only. The configuration is cloned, flagged,
            // and assigned as a new object, so the shared object is never changed in place, and
            // the database is not touched.
            if (instanceId.IsCentral)
            {
                var localConfig = ManagerActor.Configuration.Clone();
                localConfig.IsStopped = stop;
                ManagerActor.Configuration = localConfig;                
                return;
            }
            

            var manager = new DatabaseManager(ManagerActor.CrdConnectionString, true, null);
            List<ComplyInstanceEntity> instances = null;
            if (instanceId.Name.IsCluster)
            {
                // The central case has already returned, so comparing with instanceId.IsCentral
                // keeps only non-central members of the named cluster.
                instances = manager.ComplyInstances.Where(s => s.IsCentralInstance == instanceId.IsCentral && (instanceId.Name.ClusterName.Equals(s.ClusterName, StringComparison.InvariantCultureIgnoreCase))).ToList();
            }
            else
            {
                instances = manager.ComplyInstances.Where(s => s.AsInstanceId() == instanceId).ToList();
            }

            // An unknown instance or an empty cluster throws before anything is saved.
            if (instances.Count == 0)
            {
                throw new Exception($"Instance \"{instanceId.Name}\" not found");
            }

            foreach (var item in instances)
            {
                var cfg = item.GetConfiguration();

                cfg.IsStopped = stop;

                item.SetConfiguration(cfg);
            }            

            // The stopped flag is saved for every matched entity before any instance is told.
            // Pushes then go out one at a time.
            manager.Save();

            foreach (var item in instances) 
            {
                SendConfigurationToRemoteServer(new ConfigurationInfo(item.AsInstanceId(), item.GetConfiguration()));
            }            
        }

    }

    /// <summary>
    /// Thrown by SendCofigurationsToAuditingInstances when at least one instance could not be
    /// reached after its configuration was already saved.
    /// </summary>
    public class ConfigurationSendException : Exception
    {
        public ConfigurationSendException(string message)
            : base(message)
        { }
    }
}
