/*
 * Reads, changes and distributes the audit configuration of each registered instance, along with
 * the global system settings, the instance list, start/stop state and instance add/remove. Each
 * public method wraps its work in Invoke on the worker base and opens its own ComplyDbManager on
 * the manager's CRD connection string. Writes follow one order: load the matching instance
 * entities, change their configuration, save once, then push each instance's configuration to its
 * remote side. The central instance is the exception: its configuration is assigned straight to
 * ManagerActor.Configuration instead of being sent. Audit events go through
 * ManagerActor.WriteEvent, and send failures are collected and reported together in one exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Settings;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.Crd.Api.FluentApi;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.ClusterInfo;
using SelsaRen.Comply.Reports.Shared;

namespace SelsaRen.Comply.Processor.Central
{
    /// <summary>
    /// Runs configuration work for the central manager actor it is built with. Each public method
    /// returns the task from Invoke, so callers await the result instead of touching the database
    /// on their own thread.
    /// </summary>
    public class ConfigurationActor : WorkerActor<CentralManagerActor>
    {
        public ConfigurationActor(CentralManagerActor centralManagerActor):base(centralManagerActor)
        { }
         
        public Task<CommRequestConfigurationMessage> GetConfigurations()
        {
            return Invoke(() =>
            {
                // Every call builds a new database manager, so no entity state is shared between
                // calls.
                var db = new ComplyDbManager(ManagerActor.CrdConnectionString);
                var complyInstances = db.ComplyInstances.ToList();
                var complyInstancesInfo = complyInstances
                        .Select(p => new ConfigurationInfo(p.AsInstanceId(), p.GetConfiguration(), "")).ToList();

                // The license flag compares one fewer than the row count with the allowed maximum.
                // With 7 rows and a maximum of 5, 6 > 5 gives true; with 6 rows, 5 > 5 gives
                // false.
                return new CommRequestConfigurationMessage(complyInstancesInfo)
                {
                    IsActivated = ManagerActor.IsActivated,
                    PenetratedMaximumNumOfLicences = complyInstances.Count() - 1 > ComplyActivationHelper.MaximumComplyInstatncesAllowed(),
                    MaximumNumberOfLicences = ComplyActivationHelper.MaximumComplyInstatncesAllowed(),
                    SystemSettings = db.SystemSettings.FirstOrDefault().UnpackSystemSettings()
                };
            }, false);
        }

        public Task<CommInstanceConfigurationRequest> GetInstanceConfiguration(ConfigurationInfo configInfo)
        {
            return Invoke(() =>
            {
                try
                {
                    var db = new ComplyDbManager(ManagerActor.CrdConnectionString);
                    // Finds the first entity whose id equals the requested session id.
                    var complyInstance = db.ComplyInstances.FirstOrDefault(s => s.AsInstanceId() == configInfo.SessionInfo);
                    var conf = complyInstance.GetConfiguration();
                    return new CommInstanceConfigurationRequest(new ConfigurationInfo(configInfo.SessionInfo, conf, ""));
                }
                catch (Exception exc)
                {
                    // Any failure while looking up or reading the configuration is rethrown with
                    // the instance id and the full inner exception text.
                    throw new Exception($"Failed reading configuration from database for instance '{configInfo.SessionInfo}'; Details {exc}");
                }
            }, false);
        }
 
        public Task UpdateConfiguration(InstanceId instanceId, Configuration configuration, string username)
        {
            return Invoke(() =>
            {
                try
                {
                    var db = new ComplyDbManager(ManagerActor.CrdConnectionString);
                    // A plain instance id selects its own row. A cluster id selects every
                    // non-central cluster member whose cluster name matches under the current
                    // culture, ignoring case.
                    var complyInstances = !instanceId.Name.IsCluster ?
                        db.ComplyInstances.Where(s => s.AsInstanceId() == instanceId) :
                        db.ComplyInstances.Where(s => !s.IsCentralInstance && s.IsCluster && 
                                                      s.ClusterName.Equals(instanceId.Name.ClusterName, StringComparison.CurrentCultureIgnoreCase));

                    // When nothing matches, the miss is logged and audited and the method returns
                    // normally, so callers see no error.
                    if (complyInstances.Count() == 0)
                    {
                        LogHelper.Log("Could not find the instance {0} in database.", instanceId.ToString());
                        ManagerActor.WriteEvent(AuditEventType.ComplyConfigurationUpdateFailed,
                            $"Configuration update failed: Could not find the instance {instanceId} in database.");
                        return;
                    }

                    // All matched entities get the same configuration object, and a single Save
                    // then stores them together.
                    foreach (var comply in complyInstances)
                    {
                        comply.SetConfiguration(configuration);
                    }

                    LogHelper.Log("Updating configuration for {0}.", instanceId.ToString());
                    db.Save();
                    // The success event is written once the database save is done, before any push
                    // to the remote servers.
                    ManagerActor.WriteEvent(AuditEventType.ComplyConfigurationUpdated,
                            $"Configuration successfully updated by user {username}");

                    var failedInstances = new List<string>();
                    // Each member gets the shared configuration under its own id. The server name
                    // of every push that fails is collected.
                    foreach (var complyInstance in complyInstances)
                    {
                        var id = complyInstance.AsInstanceId();
                        if (!SendConfigurationToRemoteServer(
                            new ConfigurationInfo(id, configuration, "")))
                        { 
                            failedInstances.Add(complyInstance.ServerName);
                        }
                    }

                    if (failedInstances.Count > 0)
                    {
                        // This exception is caught by the handler below. A failed push therefore
                        // also writes an update-failed event, and callers get a wrapped exception
                        // even though the database already holds the new configuration.
                        throw new Exception(string.Format("Couldn't send configuration to remote server(s): {0}{1}" +
                            "Configuration will be updated after connection to remote server(s) is established.",
                            string.Join(Environment.NewLine, failedInstances), Environment.NewLine));
                    }
                }
                catch (Exception exc)
                {
                    ManagerActor.WriteEvent(AuditEventType.ComplyConfigurationUpdateFailed,
                        $"Configuration update failed:{exc}");
                    throw new Exception($"Configuration update failed:{exc}");
                }
            }, false);
        }

        public Task UpdateAuditingConfiguration(InstanceId instanceId, UiData data, string username)
        {
            return Invoke(() =>
            {
                // The root id updates the global filter for all non-central instances. Any other
                // id updates the filters of that instance, or of its whole cluster.
                if (instanceId is RootInstanceId)
                    SaveRootFilter(data.RootAuditingConfiguration);
                else
                    SaveSimpleFilter(instanceId, data);

                // The audit text is built from the same data that was saved.
                ManagerActor.WriteEvent(AuditEventType.ComplyConfigurationUpdated, GetAuditingConfigurationDescription(instanceId, data, username));
            }, false);
        }

        public Task UpdateBeforeAfterConfiguration(InstanceId instanceId, BeforeAfterConfiguration configuration)
        {
            return Invoke(() =>
            {
                try
                {
                    var dbManager = new ComplyDbManager(ManagerActor.CrdConnectionString);
                    // GetInstances throws when nothing matches, and the handler below catches that
                    // as a general failure.
                    var complyInstances = GetInstances(instanceId, dbManager);

                    SaveConfigurationsToDb(dbManager, complyInstances, configuration);
                    // The database is saved before the push, so a failed push leaves the stored
                    // configuration in place for a later send.
                    SendCofigurationsToAuditingInstances(complyInstances);

                    ManagerActor.WriteEvent(AuditEventType.ComplyBeforeAfterConfigurationUpdated, "Updating before-after configuration");
                }
                catch (ConfigurationSendException)
                {
                    // A send failure is passed on as is, without a failure audit event, because
                    // its message already names the servers that could not be reached.
                    throw;
                }
                catch (Exception exc)
                {
                    // All other failures are audited and rethrown wrapped with the full inner
                    // exception text.
                    ManagerActor.WriteEvent(AuditEventType.ComplyConfigurationUpdateFailed,
                     $"Before-After configuration update failed:{exc}");
                    throw new Exception($"Before-after configuration update failed:{exc}");
                }
            }, false);
        }

        public Task StartInstance(InstanceId instanceId)
        {
            return Invoke(() =>
            {
                // The flag is stop, so false means start.
                StartStopInternal(instanceId, false);
            }, false);
        }

        public Task StopInstance(InstanceId instanceId)
        {
            return Invoke(() =>
            {
                StartStopInternal(instanceId, true);
            }, false);
        }

        public Task<CommInstanceAddMessage> AddInstance(CommInstanceAddMessage message)
        {
            return Invoke(() =>
            {
                //get number  of remote and auditing comply servers
                var db = new ComplyDbManager(ManagerActor.CrdConnectionString);

                // Counts the auditing instances charged to the license for this instance's target
                // and compares the count with the allowed maximum.
                var auditingInstances = db.GetAuditingInstancesLicenseCount(message.Instance.Instance);
                
                // At or above the limit nothing is sent or created, and the reply is built with
                // true.
                if (auditingInstances >= ComplyActivationHelper.MaximumComplyInstatncesAllowed())
                    return new CommInstanceAddMessage(message.Instance, true);

                // Asks the target machine's instance manager to set up the instance. A failed
                // reply aborts the method before anything is written to the database.
                var revMessage = ManagerActor.CommunicationManager
                    .SendMessage(message, message.Instance.Instance.AsInstanceManagerClientId());

                if (!revMessage.Success)
                    throw new Exception(revMessage.Error + Environment.NewLine + revMessage.StackTrace);

                SystemSettings systemSettings;
                // Falls back to default system settings when no settings row exists yet.
                var systemSettingsEntity = db.SystemSettings.FirstOrDefault();
                if (systemSettingsEntity != null)
                {
                    systemSettings = Serialization.FromXmlString<SystemSettings>(
                        systemSettingsEntity.Data);
                }
                else
                {
                    systemSettings = new SystemSettings();
                }

                // The new instance starts with the global advanced filter as its root filter and
                // is set to use that global filter.
                var config = new Configuration(message.Instance.Instance);
                config.Data.RootAuditingConfiguration = systemSettings.AdvancedFilterConfiguration;
                config.Data.CurrentAuditType = AuditType.Use;

                // The instance record is created only after the remote side has accepted the add.
                CrdInstaller.CreateAuditingInstance(ManagerActor.CrdConnectionString, message.Instance, config);

                // A successful add is answered with the flag false.
                return new CommInstanceAddMessage(message.Instance, false);
            }, false);
        }

        public Task RemoveInstance(InstanceId instance)
        {
            // This check runs before Invoke, so a null id throws straight to the caller instead of
            // through the returned task.
            if (instance == null)
                throw new ArgumentException("Audit instance wasn't specified (null).");
            return Invoke(() =>
            {
                var db = new ComplyDbManager(ManagerActor.CrdConnectionString);
                List<InstanceId> instances = new List<InstanceId> ();
                if (instance.Name.IsCluster)
                {
                    // For a cluster, every non-central member with a matching name, ignoring case
                    // under the invariant culture, is removed.
                    instances = db.ComplyInstances.Where(s => !s.IsCentralInstance && s.IsCluster && 
                                s.ClusterName.Equals(instance.Name.ClusterName, StringComparison.InvariantCultureIgnoreCase))
                        .Select(s => s.AsInstanceId()).ToList();
                }
                else
                {
                    // A plain id is removed as given, without first checking that it exists in the
                    // database.
                    instances.Add(instance);
                }

                foreach (var item in instances)
                {
                    // Database rows are removed first. The remote cleanup below only runs once
                    // this loop has finished.
                    db.RemoveInstance(item);
                }

                //removing of the instances from  the remote machine
                Task.Run(() => RemoveInstances(instances));
                // Remote removal is started on the thread pool and is not awaited, so the
                // activation check runs at once and remote failures reach only the log.
                ManagerActor.CheckActivationStatus(false);
            }, false);
        }

        //removes all intraces and all instance data from remote machine
        private void RemoveInstances(List<InstanceId> instances)
        {
            //trying to remove trigers from production env.         
            foreach (var item in instances)
            {
                // Each instance first gets a prepare-for-uninstall message on its auditing
                // channel, and then a remove message on its instance-manager channel.
                var sendMessage = ManagerActor.CommunicationManager
                    .SendMessage(new CommPrepareForUninstall(), item.AsAuditingClientId());

                // A failed send is only logged, and the loop goes on to the remove message and the
                // next instance.
                if (!sendMessage.Success)
                {
                    LogHelper.Error($"Before-after triggers on instance {item} have not been removed successfuly. {sendMessage.FailureReason}");
                }

                var replyMessage = ManagerActor.CommunicationManager
                    .SendMessage(new CommInstanceRemoveMessage(item), item.AsInstanceManagerClientId());

                if (!replyMessage.Success)
                {
                    LogHelper.Error($"Instance {item} was not removed from remote server. {replyMessage.FailureReason}");
                }

                // The missing-config warning is checked only when a reply message came back.
                if (replyMessage.Message != null && !replyMessage.Message.IsInstanceFoundInSystemConfig)
                {
                    LogHelper.Warn($"SystemConfig for instance {item} is not found while trying to remove it from remote machine");
                }
            }
        }

        public Task UpdateSystemSettings(SystemSettings systemSettings)
        {
            return Invoke(() =>
            {
                var db = new ComplyDbManager(ManagerActor.CrdConnectionString);
                // System settings are held in a single row. If none exists yet, one is created
                // with a new id, otherwise the existing row's XML is overwritten.
                var systemSettingsEntity = db.SystemSettings.FirstOrDefault();
                if (systemSettingsEntity == null)
                {
                    systemSettingsEntity = new SystemSettingsEntity();
                    systemSettingsEntity.Id = Guid.NewGuid();
                    systemSettingsEntity.Data = Serialization.ToXmlString(systemSettings);
                    db.SystemSettings.Add(systemSettingsEntity);
                }
                else
                {
                    systemSettingsEntity.Data = Serialization.ToXmlString(systemSettings);
                }
                db.Save();
                // The in-memory copy on the manager is replaced only after the save succeeds.
                ManagerActor.SystemSettings = systemSettings;
            }, false);
        }

        private void StartStopInternal(InstanceId instanceId, bool stop)
        {
            // The log line names STOP or START from the flag.
            LogHelper.Log("Sending {0} signal to instance {1}",stop? "STOP" : "START", instanceId.Name.AccessName);

            if (instanceId.IsCentral)
            {
                // The central configuration is cloned, changed and assigned back as a new object,
                // not changed in place, and nothing is written to the database.
                var localComply = ManagerActor.Configuration.Clone();
                localComply.IsStopped = stop;
                ManagerActor.Configuration = localComply;
                return;
            }

            var db = new ComplyDbManager(ManagerActor.CrdConnectionString);
            List<ComplyInstanceEntity> complyInstances = null ;
            // By this point the central case has returned, so IsCentral is false and the filter
            // picks non-central rows whose cluster name matches under the invariant culture,
            // ignoring case.
            if (instanceId.Name.IsCluster)
                complyInstances = db.ComplyInstances
                    .Where(s => s.IsCentralInstance == instanceId.IsCentral 
                                && instanceId.Name.ClusterName.Equals(s.ClusterName, StringComparison.InvariantCultureIgnoreCase)).ToList();
            else
                complyInstances = db.ComplyInstances
                    .Where(s => s.AsInstanceId() == instanceId).ToList();

            // An unknown id throws here, before any configuration is changed.
            if(complyInstances.Count == 0)
            {
                throw new Exception(string.Format("Instance \"{0}\" not found",instanceId.Name));
            }

            foreach (var inst in complyInstances)
            {
                // Only IsStopped is changed. All other settings of each entity are read back and
                // kept as they were.
                var conf = inst.GetConfiguration();
                conf.IsStopped = stop;
                inst.SetConfiguration(conf);
            }
            
            db.Save();

            // Send results are ignored here, so unreachable members still count as updated. Each
            // push carries the member's own id.
            foreach (var complyInstance in complyInstances)
            {
                SendConfigurationToRemoteServer(
                    new ConfigurationInfo(complyInstance.AsInstanceId(), complyInstance.GetConfiguration(), ""));
            }
        }

        #region private functions

        private string GetAuditingConfigurationDescription(InstanceId instanceId, UiData data, string username)
        {
            // Example: user "u" setting instance "Srv1" to Advanced gives the header: User "u"
            // updated auditing filter for "Srv1" (advanced), then a line break and the filter
            // rendered as SQL.
            string message = string.Format("User \"{0}\" updated ", username);

            if (instanceId is RootInstanceId)
            {
                message += "global auditing filter:" + Environment.NewLine;
                // The global description is the header followed by the root filter conditions
                // rendered as SQL.
                message += ConditionToSql.ToSql(data.RootAuditingConfiguration.FilterConditions);
            }
            else
            {
                message += string.Format(@"auditing filter for ""{0}"" ({1}):{2}",
                    instanceId.Name.AccessName,
                    ((AuditType)data.CurrentAuditType).ToString().AddSpaceBetweenWords().ToLower(),
                    Environment.NewLine);

                // Use adds a fixed sentence, while Advanced and Simple add their own filter as
                // SQL. Any other audit type adds nothing after the header.
                switch ((AuditType)data.CurrentAuditType)
                {
                    case AuditType.Use:
                        message += @"Using global auditing filter";
                        break;
                    case AuditType.Advanced:
                        message += ConditionToSql.ToSql(data.AdvancedAuditingConfiguration.FilterConditions); ;
                        break;
                    case AuditType.Simple:
                        message += ConditionToSql.ToSql(data.SimpleAuditingConfiguration.FilterConditions);
                        break;
                }
            }

            return message;
        }

        private void SaveRootFilter(AuditingConfiguration config)
        {
            var dbManager = new ComplyDbManager(ManagerActor.CrdConnectionString);
            // Selects every non-central instance, so the central configuration is never given the
            // global root filter here.
            var complyInstances = dbManager.ComplyInstances.Where(s => !s.IsCentralInstance);
            var systemSettingsEntity = dbManager.SystemSettings.FirstOrDefault();
            SystemSettings systemSettings;
            if (systemSettingsEntity != null)
            {
                systemSettings = Serialization.FromXmlString<SystemSettings>(
                    systemSettingsEntity.Data);
            }
            else
            {
                systemSettings = new SystemSettings();
            }
            systemSettings.AdvancedFilterConfiguration = config;
            // The task returned here is not awaited, so this method goes on without waiting for
            // the settings save to finish.
            UpdateSystemSettings(systemSettings);

            // If there are no non-central instances, nothing is saved or sent and no error is
            // raised.
            SaveConfigurationsToDb(dbManager, complyInstances, config);
            SendCofigurationsToAuditingInstances(complyInstances);
        }

        private void SaveSimpleFilter(InstanceId instanceId, UiData data)
        {
            var dbManager = new ComplyDbManager(ManagerActor.CrdConnectionString);
            // Unlike the root path, this throws when no instance matches.
            var complyInstances = GetInstances(instanceId, dbManager);

            // The whole UiData replaces each matched instance's Data section.
            SaveConfigurationsToDb(dbManager, complyInstances, data);
            SendCofigurationsToAuditingInstances(complyInstances);
        }

        private void SendCofigurationsToAuditingInstances(IEnumerable<ComplyInstanceEntity> complyInstances)
        {
            var failedToSaveOnInstance=new List<string>();
            object sync=new object();
            // The instances are copied into a list before the parallel pushes, so each push runs
            // on an already loaded entity.
            System.Threading.Tasks.Parallel.ForEach(complyInstances.ToList(),
                instance =>
                {
                    var id = instance.AsInstanceId();
                    if (!SendConfigurationToRemoteServer(
                        new ConfigurationInfo(id, instance.GetConfiguration(), ""))) 
                    {
                        // Pushes run at the same time, so adding to the shared list is guarded by
                        // the lock.
                        lock(sync)
                            failedToSaveOnInstance.Add(instance.ServerName);
                    }
                });

            if (failedToSaveOnInstance.Count > 0)
            {
                // Server names are joined one per line, and the text then says the update will
                // follow once the connection is back.
                throw new ConfigurationSendException(string.Format("Couldn't send configuration to remote server(s): {0}{1}" +
                    "Configuration will be updated after connection to remote server(s) is established.",
                    string.Join(Environment.NewLine, failedToSaveOnInstance), Environment.NewLine));
            }
        }

        private bool SendConfigurationToRemoteServer(ConfigurationInfo info)
        {
            // The central instance takes the configuration directly and always counts as
            // delivered.
            if (info.SessionInfo.IsCentral)
            {
                ManagerActor.Configuration = info.Config;
                return true;
            }

            // Other instances get a push on the auditing channel for their name, and the
            // response's Success flag is the result.
            var response =
                ManagerActor.CommunicationManager.SendMessage(new CommInstanceConfigurationPush(info),
                    new AuditingCommunicationId(info.SessionInfo.Name));

            return response.Success;
        }

        private List<ComplyInstanceEntity> GetInstances(InstanceId instanceId, ComplyDbManager dbManager)
        {
            List<ComplyInstanceEntity> complyInstances;
            if (instanceId.Name.IsCluster)
            {
                // The cluster branch keeps only non-central cluster members, matching names under
                // the current culture and ignoring case, and then loads them into a list.
                complyInstances = dbManager.ComplyInstances.Where(s => !s.IsCentralInstance && s.IsCluster 
                                                                    && s.ClusterName.Equals(instanceId.Name.ClusterName, StringComparison.CurrentCultureIgnoreCase)).ToList();
            }
            else
            {
                complyInstances = dbManager.ComplyInstances.Where(s => s.AsInstanceId() == instanceId).ToList();
            }

            // An empty match always throws, so callers receive at least one entity.
            if (complyInstances.Count() == 0)
            {
                throw new Exception($"Could not find the instance {instanceId} in database.");
            }
            return complyInstances;
        }

        /// <summary>
        /// Each SaveConfigurationsToDb overload changes every given entity in memory and then calls
        /// Save once. This one replaces the whole Data section.
        /// </summary>
        private void SaveConfigurationsToDb(ComplyDbManager dbManager, IEnumerable<ComplyInstanceEntity> complyInstances, UiData data)
        {
            foreach (var complyInstance in complyInstances)
            {
                var conf = complyInstance.GetConfiguration();
                conf.Data = data;
                complyInstance.SetConfiguration(conf);
            }
           
            dbManager.Save();
        }

        private void SaveConfigurationsToDb(ComplyDbManager dbManager, IEnumerable<ComplyInstanceEntity> complyInstances, BeforeAfterConfiguration configuration)
        {
            foreach (var complyInstance in complyInstances)
            {
                var conf = complyInstance.GetConfiguration();
                // Only the before-after section is replaced, and the rest of the stored
                // configuration is kept.
                conf.BeforeAfterConfiguration = configuration;
                complyInstance.SetConfiguration(conf);
            }
        
            dbManager.Save();
        }

        private void SaveConfigurationsToDb(ComplyDbManager dbManager, IEnumerable<ComplyInstanceEntity> complyInstances, AuditingConfiguration config)
        {
            foreach (var complyInstance in complyInstances)
            {
                var conf = complyInstance.GetConfiguration();
                // Only the root filter inside Data is replaced, so each instance keeps its own
                // simple and advanced filters and its audit type.
                conf.Data.RootAuditingConfiguration = config;
                complyInstance.SetConfiguration(conf);
            }               
                   
            dbManager.Save();
        }
        #endregion
    }
}
