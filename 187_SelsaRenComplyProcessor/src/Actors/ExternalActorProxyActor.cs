/*
 * Answers external communication requests for this processor. Messages raised by the parent's
 * OnMessageReceived event are routed by runtime type to one of the overloaded Process methods, and
 * the returned ReplyMessage is stored in the event args. Package-available and file-piece requests
 * are queued to this actor's own thread at highest priority, while other requests are handled on
 * the caller's thread. Handlers read and rewrite instance configurations held encrypted in the CRD
 * database through ComplyDbManager, forward requests to remote instances through Parent.Central
 * with 30-second timeouts, or pass work to other actors in messages whose continuations set the
 * reply's state. On a central instance, a one-shot timer is re-armed after each activation check,
 * so stored configurations keep following the parent's activation flag.
 */
namespace SelsaRen.Comply.Processor.Actors
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.Linq;
    using SelsaRen.Activation;
    using SelsaRen.Comply.Crd.Api;
    using SelsaRen.Comply.Crd.Api.FluentApi;
    using SelsaRen.Comply.Processor.Helpers;
    using SelsaRen.Comply.Processor.Messages;
    using SelsaRen.Comply.Processor.Packages;
    using SelsaRen.Comply.Shared;
    using SelsaRen.Comply.Shared.Alerts;
    using SelsaRen.Comply.Shared.Communication;
    using SelsaRen.Comply.Shared.Event;
    using SelsaRen.Comply.Shared.Helpers;
    using SelsaRen.Comply.Shared.Messages;
    using SelsaRen.Comply.Shared.Types;
    using SelsaRen.Comply.Shared.Types.Entities;
    using SelsaRen.Shared.Engine;
    using SelsaRen.Comply.Shared.Packages;
    using SelsaRen.Common.Logging;

    /// <summary>
    /// External actor proxy actor 
    /// </summary>
    /// It will forward external messages to internal processing threads
    internal class ExternalActorProxyActor : SqlServerConnectingActor,
        IVisitor<ExternalMessageProcessMessage>,
        IVisitor<CheckActivationStatusMessage>
    {
        /// <summary>
        /// Two hours in milliseconds: 2 * 60 * 60 * 1000 = 7,200,000. It is the due time given when
        /// the activation timer is re-armed after each activation check.
        /// </summary>
        private const int CHECK_ACTIVATION_TIMER_FREQUENCY = 2 * 60 * 60 * 1000;
        private int m_packageCounter = 0;
        private Stream m_currentFileStream = null;
        private List<string> m_PackageFiles = new List<string>();

        /// <summary>
        /// Created only on a central instance when the actor starts, and null otherwise or after
        /// stop. Its period is zero, so it fires once for each Change call, and
        /// Visit(CheckActivationStatusMessage) checks it for null before re-arming it.
        /// </summary>
        private System.Threading.Timer m_checkActivationTimer;

        /// <summary>
        /// Creates actor 
        /// </summary>
        /// <param name="processor">Parent</param>
        /// <param name="config">Configuration</param>
        internal ExternalActorProxyActor(ComplyProcessor processor, Configuration config)
            : base(processor, ActorType.ExternalActorProxyActor, ActorCategory.System, config)
        {
            // advise for external process calls
            Parent.OnMessageReceived += this.CommManager_MessageReceived;
        }

        // done with actor initialization

        /// <summary>
        /// Gets server 
        /// </summary>
        private ServerCommunicationManager Server
        {
            // Returns the same communication manager that other handlers reach directly through
            // Parent.Central. The remove and add handlers use it to reach instance managers.
            get
            {
                return this.Parent.Central;
            }
        }

        /// <summary>
        /// Gets an indication of the CRD connection 
        /// </summary>
        protected override string ConfiguredConnectionString
        {
            // The base class gets its connection string from the trace auditing setting in the
            // current configuration, so this actor follows that setting whenever the configuration
            // changes.
            get { return CurrentConfiguration.TraceAuditingConnectionString; }
        }

        /// <summary>
        /// Gets the indication of default database 
        /// </summary>
        protected override string DefaultDatabaseName
        {
            // Gives tempdb to the base class as the default database name.
            get { return "tempdb"; }
        }

        /// <summary>
        /// Creates db manager 
        /// </summary>
        /// <returns>Comply manager</returns>
        private ComplyDbManager CreateDbManager(ManagerContext managerContext = null)
        {
            // Every call builds a new manager over CrdConnectionString. Handlers create one per
            // request, so entity changes are written only by that same manager's Save call.
            return new ComplyDbManager(this.CrdConnectionString, false, managerContext);
        }

        // done with database context

        /// <summary>
        /// Processes check if can send package message 
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommCanSendPackageMessagecs> Process(CommCanSendPackageMessagecs visited)
        {
            // The reply holds only the parent's current disk-filling flag. Nothing in the incoming
            // message is read.
            return new ReplyMessage<CommCanSendPackageMessagecs>(new CommCanSendPackageMessagecs
                                                                                { CanSend = this.Parent.IsDiskFillingEnabled });
        }

        /// <summary>
        /// Processes message saying that package is available
        /// </summary>
        /// <param name="visited">Visited messages</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommPackageAvailableMessage> Process(CommPackageAvailableMessage visited)
        {
            // save the package avaliable data
            // the asumption is that the file doesn't exist in the directory already
            // so it should never happen

            string newFile = Path.Combine(this.CurrentConfiguration.ReceivedPackagesPath, Path.GetFileName(visited.PackageFileName));

            // If a file with the received name already exists in the packages folder, a new name
            // is chosen so the existing file is not overwritten.
            if (File.Exists(newFile))
            {
                // should never happen, but be safe
                string directory = Path.GetDirectoryName(newFile);
                string extension = Path.GetExtension(newFile);

                // The new name uses a fresh GUID as the base and keeps the colliding file's
                // directory and extension.
                newFile = Path.Combine(directory, string.Format("{0}.{1}", Guid.NewGuid(), extension));
            }

            // The package bytes are written before the loading actor is notified. This way the
            // file is already on disk when the fire-and-forget CollectPackagesForLoadingMessage
            // asks the loading actor to collect packages.
            File.WriteAllBytes(newFile, visited.PackageData);

            // next: load the package
            this.SendMessage(new CollectPackagesForLoadingMessage(
                                 source: ActorType.ExternalActorProxyActor, 
                                 destination: ActorType.PackageLoadingActor, 
                                 timeout: -1,
                                 waitForReply: false,
                                 continuation: null));

            // reply
            return new ReplyMessage<CommPackageAvailableMessage>();
        }

        // done with packages

        /// <summary>
        /// Processes request for configuration 
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommRequestConfigurationMessage> Process(CommRequestConfigurationMessage visited)
        {
            // GetConfigrationMessage blocks until every auditing instance has answered or its
            // request has timed out, so this reply can take up to about one request timeout.
            CommRequestConfigurationMessage requestConfiguration = this.GetConfigrationMessage();

            return new ReplyMessage<CommRequestConfigurationMessage>(requestConfiguration);
        }

        // done with configuration

        /// <summary>
        /// Processes list of instance managers message 
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommGetListOfInstanceManagers> Process(CommGetListOfInstanceManagers visited)
        {
            // main database instance
            ComplyDbManager manager = this.CreateDbManager(null);

            // go thru all registered instance managers and get they server names
            List<string> servers = new List<string>();

            // Goes over every registered instance row, not just auditing instances.
            foreach (var instance in manager.ComplyInstances)
            {
                // ExtractServerName is applied first, so several instances whose names reduce to
                // the same server contribute only one entry.
                string newName = instance.ServerName.ExtractServerName();

                // Duplicates are checked without regard to case, so "SRV1" and "srv1" produce a
                // single entry.
                if (!servers.Contains(newName, StringComparer.InvariantCultureIgnoreCase))
                {
                    servers.Add(newName);
                }
            }

            // if central instance
            if (this.Parent.IsCentralInstance)
            {
                // add list of connected servers
                servers = servers.Union(Parent.Central.GetConnectedServers(), StringComparer.InvariantCultureIgnoreCase).ToList();
            }

            // On a central instance the list also includes the servers connected through
            // Parent.Central. Union again removes duplicates without regard to case, so a server
            // that is both registered and connected appears once.
            return new ReplyMessage<CommGetListOfInstanceManagers>(new CommGetListOfInstanceManagers
            {
                Servers = servers
            });
        }

        // instance registration

        /// <summary>
        /// Processes ask for sql server instance messages 
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommRequestSqlServerInstaces> Process(CommRequestSqlServerInstaces visited)
        {
            // just forward to server
            return this.Parent.Central.SendMessage(
                                  visited,
                                  new InstanceManagerCommunicationId(visited.ServerName),
                                  30000);
        }

        // done with instance listing


        /// <summary>
        /// Processes alert activity removal request
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommRemoveAlertActivity> Process(CommRemoveAlertActivity visited)
        {
            //main database instance
            try
            {
                // Deletes every row in AlertReports. The message carries no filter, so all alert
                // activity for all instances is removed.
                SqlHelper.ExecuteQuery(this.CrdConnectionString,
                                                          "DELETE FROM [SelsaRen].[AlertReports]", SqlHelper.COMMAND_TIMEOUT);
            }
            catch (Exception ex)
            {
                // Database errors do not propagate. They come back to the caller as a failure
                // reply.
                return ReplyMessage<CommRemoveAlertActivity>.Failure(ex);
            }

            // On success the incoming message is echoed back as the reply payload.
            return new ReplyMessage<CommRemoveAlertActivity>(visited);
        }

        /// <summary>
        /// Processes alert activity request
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommRequestAlerts> Process(CommRequestAlerts visited)
        {
            // get the alerts from CRD
            List<AlertReportEntity> alertReportEntities = SqlHelper.GetData(this.CrdConnectionString,
                                                                            @"SELECT  
					   [Id]
					  ,[AlertName]
					  ,[Severity]
					  ,[TriggeredOn]
					  ,[ComplyInstanceName]
					  ,[Summary]
					  ,[UserTitle]	  
					  ,[UserSummary]
					  ,[AlertId]
					  ,[EventId]					  
				FROM 
					SelsaRen.AlertReports",
                                                          s => new AlertReportEntity
                                                                   {
                                                                       Id = s.GetGuid(0),
                                                                       AlertName = s.GetString(1),
                                                                       Severity = s.GetInt32(2),
                                                                       TriggeredOn = s.GetDateTimeOffset(3),
                                                                       ComplyInstanceName = s.GetString(4),
                                                                       Summary = s.GetString(5),
                                                                       UserTitle = s.GetString(6),
                                                                       UserSummary = s.GetString(7),
                                                                       AlertId = s.GetGuid(8),
                                                                       EventId = s.GetGuid(9)
                                                                   }).ToList();

            // Columns are read by position, so the order of the SELECT list must match the index
            // used for each field in the mapping lambda. For example, moving Severity in the query
            // would break GetInt32(2).
            visited.Alerts = alertReportEntities.ToList();


            // The alerts travel back on the same message object that was received.
            return new ReplyMessage<CommRequestAlerts>(visited);
        }

        // done with alerts

        /// <summary>
        /// Processes message that starts or stops comply instance. 
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommStartStopComply> Process(CommStartStopComply visited)
        {
            // main database instance
            ComplyDbManager manager = this.CreateDbManager(null);

            // Finds the non-central instance whose ServerName equals the message's full instance
            // name, ignoring case.
            ComplyInstanceEntity instance = manager
                .ComplyInstances
                .FirstOrDefault(s => s.ServerName.Equals(visited.CurrentComplyInstance.Name.FullName, StringComparison.InvariantCultureIgnoreCase) && s.IsCentralInstance == false);

            // The stored configuration is decrypted and only IsStopped is changed. It is then
            // rebuilt and encrypted again, so every other setting is kept as it was.
            var builder = new ConfigurationBuilder(Configuration.CryptoDeserializeConfiguration(instance.Data));

            builder.IsStopped = visited.Stop;

            Configuration c = builder.BuildConfiguration();
            instance.Data = Configuration.CryptoSerializeConfiguration(c);

            // The new state is saved to the CRD before the push to the instance. A push that keeps
            // failing is retried, while the database already holds the intended state.
            manager.Save();

            // send to the local comply instance
            this.SendConfigurationToRemoteServer(new ConfigurationInfo(visited.CurrentComplyInstance, c, ""));

            // The reply is sent without waiting for the push to succeed, because
            // SendConfigurationToRemoteServer retries on its own.
            return new ReplyMessage<CommStartStopComply>();
        }

        /// <summary>
        /// Processes message requesting the comply instance to start archiving.
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommStartArchiving> Process(CommStartArchiving visited)
        {
            // The reply is created up front, and the continuation below sets its FinishState.
            var reply = new ReplyMessage<CommStartArchiving>(new CommStartArchiving());

            int batchSize = 100000;

            // Logged before the start message is queued, so the log shows the request even if
            // archiving never finishes.
            LogHelper.Log("Starting Archiving");
            // start archiving, and when done  call delete archived data on central database
            StartStopArchivingMessage message = new StartStopArchivingMessage(start: true, timeout: -1, waitForReply: true,
                                                                              continuation: x =>
                                                                                  {
                                                                                      // The CRD is archived only after the archiving actor
                                                                                      // reports a normal finish. After that, a stop
                                                                                      // message without waiting tells instances to remove
                                                                                      // the data that was archived.
                                                                                      if (x.FinishState == ProcessingFinishState.Normal)
                                                                                      {
                                                                                          // need to clear cache lookups for crd to enable archiving clears of xml languages
                                                                                          if (Lookups.Instance != null)
                                                                                          {
                                                                                              Lookups.Instance.Clear();
                                                                                          }
                                                                                          // try archive
                                                                                          CrdArchive.ArchiveDatabase(CrdConnectionString, false);

                                                                                          // go thru all instances and remove archived data for all of them
                                                                                          SendMessage(new StartStopArchivingMessage(start: false, timeout: -1, waitForReply: false, continuation: null));

                                                                                          // FinishState is set to Normal only after
                                                                                          // CrdArchive.ArchiveDatabase returns. An exception
                                                                                          // from it leaves this line unreached.
                                                                                          reply.FinishState = ProcessingFinishState.Normal;
                                                                                          LogHelper.Log("Archiving finished successfully");
                                                                                      }
                                                                                      else
                                                                                      {
                                                                                          // A non-normal result from the archiving actor is
                                                                                          // copied into the reply, and no archive or cleanup
                                                                                          // is attempted.
                                                                                          reply.FinishState = x.FinishState;
                                                                                          LogHelper.Log("Failed to archive database - ", reply.FinishState);
                                                                                      }
                                                                                  });

            // Sent at highest priority so archiving starts before other queued work for the
            // receiving actor.
            this.SendMessage(message, MessagePriority.Highest);

            // This is the same object the continuation updates, so its FinishState shows the
            // archiving outcome once the continuation has run.
            return reply;
        }

        // done with start/stop and archiving

        /// <summary>
        /// Processes remove comply message
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommComplyRemoveMessage> Process(CommComplyRemoveMessage visited)
        {
            // The instance to remove comes from the message.
            InstanceId instance = visited.ComplyInstance;
            // A null instance throws here. ProcessInternal catches the exception and returns it as
            // a failure reply.
            if (instance == null)
            {
                throw new ArgumentException("Comply instance wasn't specified (null).");
            }

            // main database instance
            ComplyDbManager manager = this.CreateDbManager(null);

            // The CRD entry is removed first, so the steps below run even though the instance no
            // longer exists in the database.
            manager.RemoveInstance(instance);

            // The instance is also dropped as a client of the central communication manager.
            Parent.Central.RemoveClient(instance.AsAuditingClientId());

            // Queues an activation check at highest priority so the remaining stored
            // configurations are brought in line with the activation flag.
            this.SendMessage(new CheckActivationStatusMessage(), MessagePriority.Highest);

            // Asks the instance's manager to remove it, waiting up to 30 seconds.
            ReplyMessage<CommComplyRemoveMessage> response = this.Server.SendMessage(visited, visited.ComplyInstance.AsInstanceManagerClientId(), 30000);

            // A failed remote removal is returned as it came back, but the CRD entry and client
            // registration have already been removed.
            if (!response.Success)
                return response;

            var replyData = response.Message;

            // If the remote side reports no SystemConfig entry for the instance, this is only
            // logged as a warning and the removal still counts as done.
            if (!replyData.IsInstanceFoundInSystemConfig)
                LogHelper.Warn("{0} for instance {1} is not found, deleting entry from CRD.", "SystemConfig", instance);
            
            // An empty successful reply means the removal went through.
            return new ReplyMessage<CommComplyRemoveMessage>();
        }

        /// <summary>
        /// Processes list of  instance messages
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommRequestListOfLiveInstances> Process(CommRequestListOfLiveInstances visited)
        {
            // main database instance
            ComplyDbManager manager = this.CreateDbManager(null);

            // Keeps only auditing instances whose extracted server name equals the requester's
            // ServerName, ignoring case, and turns each into an InstanceId.
            IEnumerable<InstanceId> ids = manager.GetAuditingInstances()
                .Where(i => i.ServerName.ExtractServerName().Equals(visited.Id.ServerName, StringComparison.InvariantCultureIgnoreCase))
                .Select(i => i.AsInstanceId());

            // The lazy query is turned into a list here, so the database is read before the reply
            // leaves.
            visited.Instances = ids.ToList();

            return new ReplyMessage<CommRequestListOfLiveInstances>(visited);
        }

        // done with build in instances

        /// <summary>
        /// Processes message that says configuration was changed on comply instances 
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommConfigurationChangedMessage> Process(CommConfigurationChangedMessage visited)
        {
            // main database instance
            ComplyDbManager manager = this.CreateDbManager(null);

            // Collects the rebuilt configurations. They are pushed to instances only after the CRD
            // save succeeds.
            var newConfig = new List<ConfigurationInfo>();
            // Starts as null. In C#, concatenating null with a string gives the string, so the
            // first append needs no special case.
            string configDifference = null;
            bool differenceFound = false;

            // update system settings
            this.SendMessage(new ChangeSystemSettingsMessage(visited.SystemSettings));

            // Each entry describes one instance's submitted configuration.
            foreach (ConfigurationInfo configInfo in visited.ConfigInfo)
            {
                // An entry that carries an error is skipped entirely: the CRD is not updated, no
                // difference is recorded, and nothing is pushed for that instance.
                if (!string.IsNullOrEmpty(configInfo.Error))
                {
                    // one of servers in error, no update for one of these servers effective
                    LogHelper.Error("Error updating configuration for {0}: {1}", configInfo.SessionInfo.Name, configInfo.Error);
                    continue;
                }

                // The stored instance is matched to the submitted one through the InstanceId
                // equality operator.
                ComplyInstanceEntity thisComplyInstance = manager.ComplyInstances.FirstOrDefault(s =>
                                                s.AsInstanceId() ==
                                                configInfo.SessionInfo);

                // The current configuration comes from the encrypted CRD data, and the new one
                // comes from the message. Both are rebuilt before the difference is computed.
                var currentConfigBuilder = new ConfigurationBuilder(Configuration.CryptoDeserializeConfiguration(thisComplyInstance.Data));
                var newConfigBuilder = new ConfigurationBuilder(configInfo.Config);

                // configDifference collects the text of every instance, and differenceFound is set
                // when any instance differs. The audit event after Save therefore reflects every
                // instance processed.
                string instanceDifference = Configuration.GenerateDifference(thisComplyInstance.ServerName, currentConfigBuilder.BuildConfiguration(), newConfigBuilder.BuildConfiguration());
                if (!string.IsNullOrWhiteSpace(instanceDifference))
                {
                    configDifference += instanceDifference + Environment.NewLine;
                    differenceFound = true;
                }

                // Only these three server-level settings are taken from the submitted
                // configuration. Every other stored setting is kept.
                currentConfigBuilder.ServerAuditedCategories = newConfigBuilder.ServerAuditedCategories;
                currentConfigBuilder.ExcludeSystemObjects = newConfigBuilder.ExcludeSystemObjects;
                currentConfigBuilder.AuditAllNewDatabasesDetected = newConfigBuilder.AuditAllNewDatabasesDetected;

                // Database settings are merged by key instead of replaced. For example, stored {A,
                // B} merged with submitted {B', C} gives {A, B', C}, so databases missing from the
                // submission are kept.
                foreach (var database in newConfigBuilder.DatabasesConfiguration)
                {
                    currentConfigBuilder.DatabasesConfiguration[database.Key] = database.Value;
                }

                // Alert definitions come from the shared system settings, not the instance's
                // configuration. Only alerts that list this instance are kept, and each one gets a
                // Servers set holding just this instance.
                currentConfigBuilder.AlertingConfiguration.Alerts = visited.SystemSettings.AlertingConfiguration.Alerts
                    .Where(p => p.Servers.Any(s => s == configInfo.SessionInfo))
                    .Foreach(p =>
                                 {
                                     p.Servers = new HashSet<InstanceId>()
                                                     {
                                                         configInfo.SessionInfo
                                                     };
                                 })
                    .ToList();

                // The merged configuration is encrypted back into the entity. It is also queued
                // for pushing, with an empty error.
                Configuration newConfiguration = currentConfigBuilder.BuildConfiguration();
                thisComplyInstance.Data = Configuration.CryptoSerializeConfiguration(newConfiguration);

                newConfig.Add(new ConfigurationInfo(configInfo.SessionInfo, newConfiguration, ""));

                // The first system settings row is used. If none exists, a default row is created
                // and added to the manager.
                SystemSettingsEntity systemSettingEntity = manager
                                    .SystemSettings
                                    .FirstOrDefault();

                if (systemSettingEntity == null)
                {
                    systemSettingEntity = SystemSettingsEntity.CreateDefaultRecord();
                    manager.SystemSettings.Add(systemSettingEntity);
                }

                // The same system settings are packed on every pass. If the list is empty or every
                // entry had an error, this never runs and the CRD row is not updated, although
                // ChangeSystemSettingsMessage was still sent.
                systemSettingEntity.PackSystemSettings(visited.SystemSettings);
            }

            // Failures while saving, writing the audit event or queuing pushes all produce the
            // failure event and a failure reply below.
            try
            {
                // send configuration to central server
                LogHelper.Log("Saving updated configuration to CRD.");

                // One Save writes all instance and system settings changes made in the loop.
                manager.Save();

                if (differenceFound)
                {
                    // The success audit event is written only when at least one instance actually
                    // changed, and its text lists every difference collected.
                    this.WriteEvent(AuditEventFactory.Create(AuditEventType.ConfigurationUpdatedByUserSuccess, textData: "Configuration successfully updated by user"
                            + Environment.NewLine
                            + "Changes:"
                            + Environment.NewLine + configDifference
                            ));
                }
                else
                {
                    // With no differences, the save still happens but only a log line is written.
                    LogHelper.Log("No differences were found.");
                }

                // send to local instances that they should update configuration
                foreach (var info in newConfig)
                {
                    // Copied into a local so each queued work item captures its own configuration.
                    ConfigurationInfo info1 = info;
                    // Each push runs on the thread pool, so slow or offline instances do not delay
                    // this reply.
                    System.Threading.ThreadPool.QueueUserWorkItem(
                        x =>
                            {
                                this.SendConfigurationToRemoteServer(info1);
                            });
                }

                // done with reply
                return new ReplyMessage<CommConfigurationChangedMessage>();
            }
            catch (Exception exception)
            {
                // The failure audit event includes the full exception text.
                this.WriteEvent(AuditEventType.ConfigurationUpdatedByUserFailure,
                    textData: string.Format("Configuration update fail :{0}", exception));

                // The exception is also returned to the caller as a failure reply.
                return ReplyMessage<CommConfigurationChangedMessage>.Failure(exception);
            }
        }

        /// <summary>
        /// Sends configuration to instance
        /// </summary>
        /// <param name="info">Argument</param>
        private void SendConfigurationToRemoteServer(ConfigurationInfo info)
        {
            // Pushes the configuration to the auditing instance named in the session, waiting up
            // to 30 seconds.
            var configRequest = this.Parent.Central.SendMessage(new CommInstanceConfigurationPush(info),
                                                                new AuditingCommunicationId(info.SessionInfo.Name),
                                                                30000);

            // The call stops here once a push succeeds.
            if (configRequest.Success)
                return;

            // try again after some time
            System.Threading.Thread.Sleep(2000);

            // After a failure the thread waits 2 seconds and then queues a fresh attempt. Retries
            // go on until a push succeeds, so each cycle takes up to about 32 seconds.
            System.Threading.ThreadPool.QueueUserWorkItem(x => SendConfigurationToRemoteServer(info));
        }

        //done with configuration update messages

        /// <summary>
        /// Processes add comply message
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommComplyAddMessage> Process(CommComplyAddMessage visited)
        {
            //main database instance
            ComplyDbManager manager = this.CreateDbManager(null);

            // Counts the auditing instances currently registered in the CRD.
            int noInstances = manager.GetAuditingInstances().Count();
            // Compares the count with the licence limit. For example, with a limit of 5 and 5
            // instances, the sixth add is refused.
            if (noInstances >= ComplyActivationHelper.MaximumComplyInstatncesAllowed())
            {
                // A refused add returns the instance with the second constructor argument set to
                // true. A successful add sets it to false.
                return new ReplyMessage<CommComplyAddMessage>(new CommComplyAddMessage(visited.Instance, true));
            }

            // try to send message
            ReplyMessage<CommComplyAddMessage> response = this.Server.SendMessage(visited, visited.Instance.Instance.AsInstanceManagerClientId(), 30000);

            // If the instance manager rejects the add or cannot be reached, its error and stack
            // trace are returned, and no CRD entry is created.
            if (!response.Success)
                return ReplyMessage<CommComplyAddMessage>.Failure(response.Error, response.StackTrace);

            // The CRD record is created only after the remote manager has accepted the new
            // instance.
            CrdInstaller.CreateAuditingInstance(this.CrdConnectionString, visited.Instance);

            // Reply for a successful add.
            return new ReplyMessage<CommComplyAddMessage>(new CommComplyAddMessage(visited.Instance, false));
        }

        /// <summary>
        /// Processes configuration request 
        /// </summary>
        /// <param name="message">Current message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommInstanceConfigurationRequest> Process(CommInstanceConfigurationRequest message)
        {
            // Any exception during lookup or decryption becomes a failure reply naming the
            // instance. This includes the case where no stored instance matches.
            try
            {
                ComplyDbManager manager = this.CreateDbManager(null);

                // The stored instance is matched through InstanceId equality with the requester's
                // session.
                ComplyInstanceEntity thisComplyInstance = manager.ComplyInstances.FirstOrDefault(s =>
                                                                                                  s.AsInstanceId() ==
                                                                                                  message.ConfigInfo.
                                                                                                      SessionInfo);

                // The stored configuration is decrypted and returned unchanged, with an empty
                // error.
                var configTosend = Configuration.CryptoDeserializeConfiguration(thisComplyInstance.Data);

                return
                    new ReplyMessage<CommInstanceConfigurationRequest>(new CommInstanceConfigurationRequest(
                                                                    new ConfigurationInfo(message.ConfigInfo.SessionInfo,
                                                                                          configTosend, "")));
            }
            catch (Exception ex)
            {
                return
                    ReplyMessage<CommInstanceConfigurationRequest>.Failure("Failed reading configuration from database for instance '{0}'; Details {1}"
                        .FormatWith
                        (message.ConfigInfo.SessionInfo, ex));
            }
        }

        // done with inserting and removing from db

        /// <summary>
        /// Processes check for activation message
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommCheckActivation> Process(CommCheckActivation visited)
        {
            // With PerfomActivation set, the supplied data is used to activate. Otherwise the
            // current activation state is only read.
            if (visited.PerfomActivation)
            {
                // The activation result is returned as it is.
                ActivationInfo info = ComplyActivationHelper.ActivateComply(visited.ActivationData);

                // also update all configurations to set isActivated 
                SendMessage(new CheckActivationStatusMessage(), MessagePriority.Normal);

                // The reply is built from the activation result. The status check queued above
                // runs later on this actor.
                return new ReplyMessage<CommCheckActivation>(new CommCheckActivation(info));
            }

            // Without PerfomActivation, the reply holds the current activation info and nothing
            // changes.
            return new ReplyMessage<CommCheckActivation>(new CommCheckActivation(ComplyActivationHelper.GetActivationInfo()));
        }

        // done with activation

        /// <summary>
        /// Processes request to start integrity check 
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommStartIntegrityCheckMessage> Process(CommStartIntegrityCheckMessage visited)
        {
            // The reply is created first. The continuation copies the finish state, any error and
            // the object total that the integrity actor set on the original message.
            var reply = new ReplyMessage<CommStartIntegrityCheckMessage>(new CommStartIntegrityCheckMessage());
            var message = new StartStopDataIntegrityMessage(start: true, waitForReply: true, continuation: x =>
                {
                    reply.FinishState = x.FinishState;
                    reply.SetError(x.Exception);

                    // The total is read from the message that was originally sent, because the
                    // integrity actor writes it back there.
                    reply.Message.TotalObjectsToInspect = (x.OriginalMessage as StartStopDataIntegrityMessage).TotalObjectsToInspect;
                });

            // Sent at the default priority.
            this.SendMessage(message);

            return reply;
        }

        /// <summary>
        /// Processes request to stop integrity check.
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommStopIntegrityCheckMessage> Process(CommStopIntegrityCheckMessage visited)
        {
            // Stopping the check reports only the finish state and any error, and carries no
            // counts.
            var reply = new ReplyMessage<CommStopIntegrityCheckMessage>(new CommStopIntegrityCheckMessage());

            var message = new StartStopDataIntegrityMessage(start: false, waitForReply: true,
                                                            continuation: x =>
                                                                {
                                                                    reply.FinishState = x.FinishState;
                                                                    reply.SetError(x.Exception);
                                                                });

            // Sent at the default priority.
            this.SendMessage(message);

            return reply;
        }

        /// <summary>
        /// Processes request to give info about integrity check 
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommIntegrityProgressMessage> Process(CommIntegrityProgressMessage visited)
        {
            // The progress reply is filled by the continuation from the counters the integrity
            // actor wrote to the original message.
            var reply = new ReplyMessage<CommIntegrityProgressMessage>(new CommIntegrityProgressMessage());

            var message = new ProcessDataIntegrityDataMessage(
                                                            waitForReply: true, 
                                                            continuation: x =>
                                                                          {
                                                                              reply.FinishState = x.FinishState;
                                                                              reply.SetError(x.Exception);

                                                                              // The original message carries the processed count,
                                                                              // the tampered entities and the finished flag.
                                                                              var dataMessage = x.OriginalMessage as ProcessDataIntegrityDataMessage;

                                                                              reply.Message.ProcessedObjects = dataMessage.ProcessedObjects;
                                                                              reply.Message.TamperedEntities = dataMessage.TamparedEntites;
                                                                              reply.Message.Finished = dataMessage.Finished;
                                                                              
                                                                          });

            this.SendMessage(message);

            return reply;

        }

        // integrity check

        /// <summary>
        /// Processes update application messages
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommUpdateApplication> Process(CommUpdateApplication visited)
        {
            // Logged so update requests can be traced.
            LogHelper.Log("Update application request was received from client.");

            // The reply carries the application files as a zipped payload built by ZipHelper.
            return new ReplyMessage<CommUpdateApplication>(new CommUpdateApplication()
                                                               {
                                                                   ApplicationFiles = ZipHelper.GetApplicationFilesZipped()
                                                               });
        }

        /// <summary>
        /// Returns configuration request
        /// </summary>
        /// <returns>Configuration request message</returns>
        public CommRequestConfigurationMessage GetConfigrationMessage()
        {
            // main database instance
            ComplyDbManager manager = this.CreateDbManager(null);

            // go thru instances in main db and collect configuration from all of them
            IEnumerable<ComplyInstanceEntity> instances = manager.GetAuditingInstances();

            // A concurrent bag is used because every task adds its result from its own thread.
            ConcurrentBag<ConfigurationInfo> configCollected = new ConcurrentBag<ConfigurationInfo>();
            var taskList = new List<System.Threading.Tasks.Task>();

            // One request task is started for each auditing instance, so instances are asked in
            // parallel.
            foreach (var instance in instances)
            {
                // The session is copied per iteration before the task lambda captures it.
                InstanceId session = instance.AsInstanceId();
                var task = System.Threading.Tasks.Task.Factory.StartNew(
                                                () =>
                                                {
                                                    // Each instance is asked for its configuration by
                                                    // name, with a 30-second timeout.
                                                    var response =
                                                         this.Parent.Central.SendMessage(new CommRequestSingleConfiguration(),
                                                             session.Name, 30000);

                                                    // Every instance ends up in the result, either with
                                                    // its configuration or with an entry holding a null
                                                    // configuration and the error text.
                                                    if (response.Success)
                                                    {
                                                        configCollected.Add(response.Message.ConfigInfo);
                                                    }
                                                    else
                                                    {
                                                        configCollected.Add(new ConfigurationInfo(session, null, response.Error));
                                                    }
                                                });
                // Tasks are collected so the wait below covers all of them.
                taskList.Add(task);
            }

            // Blocks until every request has finished, so the total wait is set by the slowest
            // instance and not by their sum.
            System.Threading.Tasks.Task.WaitAll(taskList.ToArray());

            // PenetratedMaximumNumOfLicences needs strictly more instances than allowed. With a
            // limit of 5, six instances set it and five do not.
            return new CommRequestConfigurationMessage(configCollected)
            {
                IsActivated = this.Parent.IsActivated,
                PenetratedMaximumNumOfLicences = instances.Count() > ComplyActivationHelper.MaximumComplyInstatncesAllowed(),
                MaximumNumberOfLicences = ComplyActivationHelper.MaximumComplyInstatncesAllowed(),
                SystemSettings = manager.SystemSettings.FirstOrDefault().UnpackSystemSettings(),
                NumberOfEvents = manager.Events.GetDataIntegrityCount()
            };
        }

        /// <summary>
        /// handle the echo message -- just return it back
        /// hint: check with comm parts that round trip works ok
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommEchoMessage> Process(CommEchoMessage visited)
        {
            // Logs the time the echo was received.
            LogHelper.Log("Echo message recieved at ", DateTime.Now);
            // A fixed text is returned so the caller can confirm the round trip through the
            // communication layer.
            return new ReplyMessage<CommEchoMessage>(
                new CommEchoMessage("Test reply!"));
        }

        /// <summary>
        /// Sends triggered alerts to central server 
        /// </summary>
        /// <param name="message">Current message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommAlertsSendTriggeredToCentral> Process(CommAlertsSendTriggeredToCentral message)
        {
            // The triggered alerts arrive as a serialized string. They are deserialized into
            // AlertReport objects and passed to internal processing.
            this.SendMessage(new IncomingAlertReportsMessage(AlertingWrapperForWCF.DeserializeFromString<List<AlertReport>>(message.SerializedTriggeredAlerts)));

            // Acknowledged right away. Processing of the alerts happens later.
            return new ReplyMessage<CommAlertsSendTriggeredToCentral>(new CommAlertsSendTriggeredToCentral());
        }

        /// <summary>
        /// Processes instance status 
        /// </summary>
        /// <param name="message">Current message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommInstanceStatus> Process(CommInstanceStatus message)
        {
            // Only a central instance relays instance status.
            if (this.InstanceData.Instance.IsCentral)
            {
                // The status is forwarded only when a GUI manager is connected. Otherwise it is
                // just acknowledged.
                CommunicationId gui = Parent.Central.GetGuiManager();
                // With no GUI manager connected, nothing is forwarded.
                if (gui != null)
                {
                    Parent.Central.SendMessage(
                        new CommInstanceStatus
                            {
                                InstanceId = message.InstanceId,
                                IsRunning = message.IsRunning
                            }, gui, 30000);
                }
            }
            // An empty status reply acknowledges the message.
            return new ReplyMessage<CommInstanceStatus>(new CommInstanceStatus());
        }

        /// <summary>
        /// Processes log initiate collecting messages
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommLogsInitiateCollecting> Process(CommLogsInitiateCollecting visited)
        {
            // Only a central instance starts log collection. On other instances the request is
            // just acknowledged.
            if (this.InstanceData.Instance.IsCentral)
            {
                // The list of auditing instance IDs decides whose logs are expected.
                var activeInstanceIds = this.CreateDbManager(null).GetAuditingInstances()
                    .Select(ins => ins.AsInstanceId()).ToList();

                // The internal collector receives the expected instance list before any instance
                // is asked to send logs.
                this.SendMessage(new LogsInitiateCollectingMessage(activeInstanceIds));
                foreach (var instanceId in activeInstanceIds)
                {
                    // Instances are asked one after another, each with a 30-second timeout, so
                    // many offline instances slow this reply.
                    Parent.Central.SendMessage(
                                            new CommLogsCollectFromAuditing(), instanceId.Name, 
                                            30000);
                }
                    
            }
            // Acknowledges the request.
            return new ReplyMessage<CommLogsInitiateCollecting>(new CommLogsInitiateCollecting());
        }

        /// <summary>
        /// Processes log collect from auditing messages
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommLogsCollectFromAuditing> Process(CommLogsCollectFromAuditing visited)
        {
            // On an auditing instance, an internal message is queued to send its logs to the
            // central instance.
            this.SendMessage(new SendLogsToCentralMessage());
            // Acknowledges the request.
            return new ReplyMessage<CommLogsCollectFromAuditing>(new CommLogsCollectFromAuditing());
        }

        /// <summary>
        /// Processes log auditing reponse messages
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommLogsAuditingResponse> Process(CommLogsAuditingResponse visited)
        {

            // Logged as a warning each time such a response arrives here.
            Logger.Warning("Received CommLogsAuditingResponse message on external actor.");
            // The zipped logs and the sender's ID are passed on internally.
            this.SendMessage(new LogsArrivedMessage(visited.InstanceId, visited.ZippedLogs));
            // Acknowledges the response.
            return new ReplyMessage<CommLogsAuditingResponse>(new CommLogsAuditingResponse());
        }

        /// <summary>
        /// Processes update configuration messages
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommUpdateConfigurationMessage> Process(CommUpdateConfigurationMessage visited)
        {
            // The new configuration is broadcast to the dispatcher at highest priority, addressed
            // to the manager actor.
            Parent.Dispatcher.BroadcastMessage(
                new UpdateConfigurationMessage(ActorType.ExternalActorProxyActor, ActorType.ManagerActor,
                                               visited.Configuration), MessagePriority.Highest);

            // Answered without waiting for the broadcast to be handled.
            return new ReplyMessage<CommUpdateConfigurationMessage>();
        }

        /// <summary>
        /// Processes comply id messages
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommComplyIdMessage> Process(CommComplyIdMessage visited)
        {
            // Fills in this instance's full name and whether it is central, then echoes the
            // message back.
            visited.Session = new InstanceId(this.Parent.FullInstanceName, Parent.IsCentralInstance);
            return new ReplyMessage<CommComplyIdMessage>(visited);
        }

        /// <summary>
        /// Processes request version messages
        /// </summary>
        /// <param name="visited">Visited message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommRequestVersion> Process(CommRequestVersion visited)
        {
            // Reports the running processor's version.
            return new ReplyMessage<CommRequestVersion>(new CommRequestVersion(ComplyVersion.CurrentVersion));
        }

        /// <summary>
        /// Called from the parent's message event, on whatever thread raises it.
        /// </summary>
        private void CommManager_MessageReceived(object sender, SendMessageEventArgs e)
        {
            // Package and file-piece messages go through this actor's queue so they run on the
            // actor thread. The response is filled there, and the continuation does nothing.
            if (e.Message is CommPackageAvailableMessage || e.Message is CommFilePieceRequestMessage)
            {
                this.SendMessage(new ExternalMessageProcessMessage(e, waitForReply: true,
                                                                   continuation: x =>
                                                                   {
                                                                   }), MessagePriority.Highest);
            }
            else
            {
                // All other messages are answered right away on the event's thread.
                this.ProcessInternal(e);
            }
        }

        /// <summary>
        /// Processes the message
        /// </summary>
        /// <param name="e">External message</param>
        private void ProcessInternal(SendMessageEventArgs e)
        {
            try
            {
                // The dynamic cast makes the Process overload be chosen at runtime from the
                // message's actual type. A type with no matching overload throws a binder
                // exception, which the catch below handles.
                e.ResponseMessage = this.Process((dynamic)e.Message);
            }
            catch (Exception ex)
            {
                // Any error is recorded as an error event with the exception text.
                this.WriteErrorEvent("Error processing specific message {0}".FormatWith(ex));
                // The caller still gets a response, a generic failure reply carrying the
                // exception.
                e.ResponseMessage = ReplyMessage<CommMessageBase>.Failure("Message process error", ex);
            }
        }

        /// <summary>
        /// Processes external data
        /// </summary>
        /// <param name="visited">Visited data</param>
        public void Visit(ExternalMessageProcessMessage visited)
        {
            // Checks that queued package and file-piece messages are being handled on this actor's
            // own thread.
            this.VerifyIsActorThread();
            // Uses the same dispatch and error handling as messages handled directly.
            this.ProcessInternal(visited.Data);
        }

        /// <summary>
        /// Processes start of an actor message 
        /// </summary>
        /// <param name="message">Received message</param>
        protected override void StartActorMessageReceived(StartActorMessage message)
        {
            // The activation timer exists only on a central instance.
            if (Parent.IsCentralInstance)
            {
                // A due time of 0 makes the first check run right away. A period of 0 means it
                // fires once, and later runs are scheduled by the Change call after each check.
                m_checkActivationTimer = new System.Threading.Timer(this.CheckActivationTimerHandler, null, 0, 0);
            }
            
        }

        protected override void StopActorMessageReceived(StopActorMessage message)
        {
            // The timer is joined and disposed when the actor stops.
            Actor.JoinDisposeTimer(m_checkActivationTimer);
            // Setting it to null tells the activation check not to re-arm a disposed timer.
            m_checkActivationTimer = null;
        }

        /// <summary>
        /// Processes the message that configuration should be updated
        /// </summary>
        /// <param name="message">Message</param>
        protected override void UpdateConfigurationMessageReceived(UpdateConfigurationMessage message)
        {
            try
            {
                // Saves the new configuration for this processor's own instance.
                Configuration.SaveConfiguration(Parent.ComplyInstanceData.Instance, message.NewConfiguration);
            }
            catch (Exception ex)
            {
                WriteErrorEvent("Failed to save configuration", ex);

                // If saving fails, the configuration is deleted. A second error event is written
                // only if the delete also fails.
                if (!Configuration.DeleteConfiguration(Parent.ComplyInstanceData.Instance))
                {
                    WriteErrorEvent("Failed to delete configuration file");
                }
            }
        }

        /// <summary>
        /// Processes configuration push message 
        /// </summary>
        /// <param name="message">Current message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommInstanceConfigurationPush> Process(CommInstanceConfigurationPush message)
        {
            // some contracts for settling this up.
            CodeContract.ArgumentNotNull(message.ConfigInfo, "message.ConfigInfo");
            // Both the configuration info and the configuration inside it must be present before
            // the broadcast.
            CodeContract.ArgumentNotNull(message.ConfigInfo.Config, "message.ConfigInfo.Config");

            // configuration send to this instance.  If instance is main instance actor will send it also to other
            // comply instances.

            Parent.Dispatcher.BroadcastMessage(new UpdateConfigurationMessage(ActorType.ManagerActor, ActorType.ManagerActor,
                                                            message.ConfigInfo.Config));
            // Returns an empty reply once the broadcast is sent.
            return new ReplyMessage<CommInstanceConfigurationPush>();
        }

        /// <summary>
        /// Processes single configuration request 
        /// </summary>
        /// <param name="message">Current message</param>
        /// <returns>Reply message</returns>
        public ReplyMessage<CommRequestSingleConfiguration> Process(CommRequestSingleConfiguration message)
        {
            ConfigurationBuilder databaseConfigBuilder;
            // A connection is opened only to read the live database configuration and merge it
            // with the current configuration.
            using (SqlConnection connection = this.OpenConnection())
            {
                databaseConfigBuilder = connection.RetrevieDatabaseCurrentConfiguartionAndMerge(this.CurrentConfiguration);
                // ClearAllPools empties every SqlClient pool in the process, not just the pool for
                // this connection.
                SqlConnection.ClearAllPools();
            }

            // The merged builder is turned into the configuration that is reported.
            Configuration databaseConfig = new Configuration(databaseConfigBuilder);

            ConfigurationInfo configurationInfo = new ConfigurationInfo(Parent.ComplyInstanceData.Instance, databaseConfig, "");
            // With disk filling disabled, the configuration is still sent, but an error text is
            // attached to it.
            if (!Parent.IsDiskFillingEnabled)
            {
                configurationInfo.Error = Resources.DISTRIBUTED_INSTANCE_DISK_FILLING_DISABLED;
            }
            // The reply carries this instance's identity, its merged configuration and any error.
            var reply = new CommRequestSingleConfiguration(configurationInfo);

            return new ReplyMessage<CommRequestSingleConfiguration>(reply);
        }

        /// <summary>
        /// Checks activation status 
        /// </summary>
        /// <param name="visited">Visited message</param>
        public void Visit(CheckActivationStatusMessage visited)
        {
            try
            {
                //main database instance
                ComplyDbManager manager = this.CreateDbManager(null);
                // Tracks whether any stored configuration changed, so the CRD is saved only when
                // needed.
                bool modified = false;
                // The parent's flag is read once, so every instance is compared with the same
                // value.
                bool isActivated = Parent.IsActivated;

                // go over all configurations (should be only for instance and maybe central
                foreach (
                    ComplyInstanceEntity instance in manager.ComplyInstances)
                    {
                        // Each stored instance's encrypted configuration is checked in turn.
                        ComplyInstanceEntity config =
                            instance;

                        Configuration newConfiguration = null;
                        if (config != null)
                        {
                            newConfiguration = Configuration.CryptoDeserializeConfiguration(config.Data);
                            // A configuration that cannot be decrypted is logged and skipped, and
                            // the other instances are still processed.
                            if (newConfiguration == null)
                            {
                                LogHelper.Error("Can't update configuration - error deserializing configuration.");
                            }
                            else if (newConfiguration.IsActivated != isActivated)
                            {
                                // Only IsActivated is changed. The configuration is then rebuilt
                                // and encrypted again into the entity.
                                var builder = new ConfigurationBuilder(newConfiguration);
                                builder.IsActivated = isActivated;
                                Configuration newC = builder.BuildConfiguration();
                                config.Data = Configuration.CryptoSerializeConfiguration(newC);
                                modified = true;

                            }
                        }

                    }
                // The save happens only when at least one configuration differed.
                if (modified)
                {
                    manager.Save();
                }
            }
            catch (Exception ex)
            {
                // Errors are written as an error event, and the finally block still re-arms the
                // timer.
                WriteErrorEvent(string.Format("Unable to save configuration during activation check {0}", ex));
            }
            finally
            {
                if (this.m_checkActivationTimer != null)
                {
                    // Re-arms the one-shot timer for two hours after every check, whether it
                    // succeeded or failed. A check queued from elsewhere also pushes the next
                    // timed check back to two hours.
                    this.m_checkActivationTimer.Change(CHECK_ACTIVATION_TIMER_FREQUENCY, 0);
                }
            }
        }

        /// <summary>
        /// Checks activation timer handler
        /// </summary>
        /// <param name="state">Timer Handler</param>
        private void CheckActivationTimerHandler(object state)
        {
            // Runs on a timer thread. It only queues the check, so the database work happens on
            // the actor's own thread.
            this.SendMessage(new CheckActivationStatusMessage(), MessagePriority.Normal);
        }
    }
}
