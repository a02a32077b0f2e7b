using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using SelsaRen.Audit.BeforeAfter.AppLogic;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations;
using SelsaRen.Audit.BeforeAfter.AppLogic.LegacyConversion;
using SelsaRen.Audit.BeforeAfter.AppLogic.Validation;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.BeforeAfter;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Processor.Distributed.Misc;

namespace SelsaRen.Comply.Processor.Distributed
{
    public class BeforeAfterActor : WorkerActor<DistributedMangerActor>
    {
        private string m_BeforeAfterConnectionString;
        private string m_legacyDatabaseName = "AuditDB";
        private static Timer m_UploadCapturedLogsTimer;
        private static Timer m_ProcessLoggingErrorsTimer;
        private static Timer m_ValidationTimer;
        private CachedFilter m_cachedFilter;

        public enum BeforeAfterDatabaseStatus
        {
            NotReachable = 0,
            NotInstalled = 1,
            Installed = 2
        }

        public enum BeforeAfterActorState
        {
            Idle,
            NotAuditingSendingLeftoverData,
            AuditingAndSending
        }

        /// <summary>
        /// Constructor, assigns a reference to the main Manager
        /// </summary>
        /// <param name="manager">Typed manager reference used to manipulate the configuration of the agent</param>
        public BeforeAfterActor(DistributedMangerActor manager)
            : base(manager)
        {
            EngineValidationErrors = new List<ValidationError>();
        }

        public List<ValidationError> EngineValidationErrors { get; set; }

        public string ServerName { get; set; }

        /// <summary>
        /// Overridden Workeractor method that will be called when the main DistributedManager actor is up and running
        /// </summary>
        protected override void Started()
        {
            // Only the catalog is replaced. The server and credentials come from the auditing
            // connection string.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ManagerActor.AuditingConnectionString);
            builder.InitialCatalog = "SelsaRenAuditBeforeAfter";
            this.m_BeforeAfterConnectionString = builder.ConnectionString;

            // The wait comes before the first state check, which opens a connection to the capture
            // database.
            Thread.Sleep(2000);

            StartState(GetActorWantedState());

            // Removing the handler before adding it keeps it attached only once if Started runs
            // again.
            this.ManagerActor.ConfigurationChanged -= ManagerActor_ConfigurationChanged;
            this.ManagerActor.ConfigurationChanged += ManagerActor_ConfigurationChanged;

            base.Started();
        }

        private void StartState(BeforeAfterActorState actorWantedState)
        {
            switch (actorWantedState)
            {
                case BeforeAfterActorState.AuditingAndSending:
                    StartAuditing();
                    break;
                case BeforeAfterActorState.NotAuditingSendingLeftoverData:
                    StartSendingOnly();
                    break;
                case BeforeAfterActorState.Idle:
                    StartIdling();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("actorWantedState", actorWantedState, null);
            }
        }

        private void StartSendingOnly()
        {
            LogHelper.Log("Before after actor entering sending mode. Existing data from the temporary database will be sent to central until database is empty");
            State = BeforeAfterActorState.NotAuditingSendingLeftoverData;

            // Ignoring the possibility of not being present since the state is already computed
            GetBeforeAfterDbStatus();
            // The filter has to be built before the timers start, because uploads filter every
            // batch through it.
            PrepareFilter();
            // Applying the empty configuration takes the capture triggers off, so no new rows
            // arrive while the leftover rows are sent.
            RemoveBeforeAfterTriggers();
            StartProcessingTimers();
        }

        private void StartAuditing()
        {
            LogHelper.Log("Before after actor entering auditing mode. Data is collected and sent to central");
            State = BeforeAfterActorState.AuditingAndSending;

            // The database has to exist before the configuration is applied to it.
            CreateDatabaseIfNeeded();
            PrepareFilter();
            // The returned error text is not used here. Failures only appear in the log.
            ParseAndApplyConfig(ManagerActor.Configuration.BeforeAfterConfiguration);
            StartProcessingTimers();
        }

        private void StartIdling()
        {
            LogHelper.Log("Before after actor entering idle mode. Database can be deleted at this point");
            State = BeforeAfterActorState.Idle;
            StopProcessingTimers();
        }

        private BeforeAfterActorState GetActorWantedState()
        {
            // If there is no configuration or no configured database, the state depends on whether
            // the local capture database can still be opened.
            if (ManagerActor.Configuration == null ||
                ManagerActor.Configuration.BeforeAfterConfiguration == null ||
                !ManagerActor.Configuration.BeforeAfterConfiguration.BeforeAfterDatabases.Any())
            {
                // This server doesn't have any configured things

                // Try to connect to the database. 
                BeforeAfterDatabaseStatus status = GetBeforeAfterDbStatus();
                if (status == BeforeAfterDatabaseStatus.Installed)
                {
                    // Database is there, but no configured changes. 
                    return BeforeAfterActorState.NotAuditingSendingLeftoverData;
                }
                else
                {
                    // This covers both NotReachable and NotInstalled.
                    return BeforeAfterActorState.Idle;
                }
            }
            else
            {
                // This server has a config, regardless of the database, we should start auditing
                return BeforeAfterActorState.AuditingAndSending;
            }
        }

        /// <summary>
        /// Overridden Workeractor method that will be called when the main DistributedManager actor is stopped
        /// </summary>
        protected override void Stopped()
        {
            ManagerActor.ConfigurationChanged -= ManagerActor_ConfigurationChanged;
            base.Stopped();
        }

        /// <summary>
        /// Setting up the timers that are used by the class to do its job
        /// </summary>
        private void StartProcessingTimers()
        {
            // These are created fresh on every state start, and the previous ones are disposed
            // first. The fields are static, so they are shared by all instances of this class.
            if (m_UploadCapturedLogsTimer != null)
                m_UploadCapturedLogsTimer.Dispose();
            if (m_ProcessLoggingErrorsTimer != null)
                m_ProcessLoggingErrorsTimer.Dispose();
            if (m_ValidationTimer != null)
                m_ValidationTimer.Dispose();
            m_UploadCapturedLogsTimer = new Timer(UploadCapturedLogs, null, 5000, 5000);
            m_ProcessLoggingErrorsTimer = new Timer(ProcessErrors, null, 4000, 5000);
            m_ValidationTimer = new Timer(ValidateDBs, null, 4000, 60000);
        }
        
        /// <summary>
        /// Stopping the timers that are used by the class to do its job
        /// </summary>
        private void StopProcessingTimers()
        {
            if (m_UploadCapturedLogsTimer != null)
            {
                // Change(-1, -1) stops the timer without disposing it, so it can be started again
                // later.
                m_UploadCapturedLogsTimer.Change(-1, -1);
            }
            if (m_ProcessLoggingErrorsTimer != null)
            {
                m_ProcessLoggingErrorsTimer.Change(-1, -1);
            }
            if (m_ValidationTimer != null)
            {
                m_ValidationTimer.Change(-1, -1);
            }
        }
       
        /// <summary>
        /// This method is called on configuration change on the management console. Applies new configuration to the auditing databases. 
        /// </summary>
        /// <param name="sender">Ignored</param>
        /// <param name="e">Ignored</param>
        private void ManagerActor_ConfigurationChanged(object sender, EventArgs e)
        {
            // Every configuration change runs the full start sequence for the chosen state again.
            // That includes reapplying config and creating new timers.
            StartState(GetActorWantedState());
            LogHelper.Log("Configuration changed on distributed before-after actor");
        }

        public BeforeAfterDatabaseStatus GetBeforeAfterDbStatus()
        {
            using (SqlConnection conn = new SqlConnection(m_BeforeAfterConnectionString))
            {
                try
                {
                    // Open either succeeds or throws. A failure to connect or log in to the
                    // catalog is reported as NotReachable, not NotInstalled.
                    conn.Open();
                    if (conn.State == ConnectionState.Open)
                    {
                        // Installed and working
                        return BeforeAfterDatabaseStatus.Installed;
                    }
                    else
                    {
                        // Not installed
                        conn.Close();
                    }
                }
                catch
                {
                    // Can't connect
                    return BeforeAfterDatabaseStatus.NotReachable;
                }
                return BeforeAfterDatabaseStatus.NotInstalled;
            }
        }

        public BeforeAfterActorState State { get; set; }


        private List<BeforeAfterAuditEvent> FilterEvents(List<BeforeAfterAuditEvent> auditEvents)
        {

            // With no filter, every event passes.
            return auditEvents.Where(p => m_cachedFilter == null || m_cachedFilter.PassesFilter(p)).ToList();
        }

        private void PrepareFilter()
        {
            if (ManagerActor.Configuration != null && ManagerActor.Configuration.BeforeAfterConfiguration != null)
                m_cachedFilter = new CachedFilter(ManagerActor.Configuration.BeforeAfterConfiguration.FilterConditions, false);
            else
                m_cachedFilter = null;
        }

        private void CreateDatabaseIfNeeded()
        {
            OperationFacade.CheckAuditDBAndInstall(m_BeforeAfterConnectionString);
        }

        /// <summary>
        /// On timer function to validate that the local database has all of the functionality as it does in the configuration.
        /// </summary>
        /// <param name="state">Ignored</param>
        private void ValidateDBs(object state)
        {
            // Don't start this unless we are supposed to actually do something
            if (State != BeforeAfterActorState.AuditingAndSending)
                return;

            // Disable timer until execution is done
            m_ValidationTimer.Change(-1, -1);

            try
            {
                List<ValidationError> result = OperationFacade.ValidateDBConfigs(ManagerActor.AuditingConnectionString, ManagerActor.Data.FailedScriptsFolder);
                // The list is replaced, not appended to, so it always holds the result of the
                // latest run only.
                EngineValidationErrors = result;
                foreach (ValidationError error in result)
                {

                    LogHelper.Error(string.Format("DB Validation Error.\r\nDatabase: {0}\r\nDetails: {1}", error.DatabaseName, error.ErrorDescription));
                }

                LogHelper.Debug("Completed validating DB audit setups");
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, "Error validating before-after configuration");
                
            }
            finally
            {
                m_ValidationTimer.Change(60000, 60000);
            }
        }
        

        /// <summary>
        /// On timer function to upload the captured change logs to the central server.
        /// </summary>
        /// <param name="state">Ignored</param>
        private void UploadCapturedLogs(object state)
        {
            // Idle means there is nothing to send. In sending-only mode the upload still runs so
            // the temporary database can be emptied.
            if (State == BeforeAfterActorState.Idle)
            {
                return;
            }
            // Disable timer until execution is done
            m_UploadCapturedLogsTimer.Change(-1, -1);

            // This is synchronous in nature since it is called via a timer and there might be some (very rare) race conditions

            try
            {
                try
                {
                    bool checkMore = true;
                    // Infinite loop to handle retrieving more packages if we are lagging behind in handling logs on a one-edge database.
                    while (checkMore)
                    {
                        // Read as many packages as we can
                        List<LogRecord> logRecords = OperationFacade.ReadLogRecordBatch(ManagerActor.AuditingConnectionString);
                        // An empty batch ends the loop. A full batch loops at once instead of
                        // waiting for the next tick, so a backlog drains within one call.
                        checkMore = logRecords.Count > 0;

                        if (State == BeforeAfterActorState.NotAuditingSendingLeftoverData)
                        {
                            // Not auditing anymore, send remaining stuff
                            if (logRecords.Any() == false)
                            {
                                // We're done with this thing and should remove the database
                                this.StartIdling();
                                // Returning here still runs the outer finally, which calls
                                // Change(6000, 6000) on the upload timer again after StartIdling
                                // stopped it. The Idle check at the top of this method then makes
                                // each later tick a no-op.
                                return;
                            }

                        }

                        if (checkMore)
                        {
                            long lastLogRecord = 0;

                            // Translate logs to host-transmittable format
                            List<BeforeAfterAuditEvent> events = new List<BeforeAfterAuditEvent>();
                            BeforeAfterEventTranslator translator = new BeforeAfterEventTranslator();
                            foreach (LogRecord record in logRecords)
                            {
                                events.Add(translator.Translate(record, ManagerActor.Data.Instance.Name.AccessName));
                                if (record.LogRecordId > lastLogRecord)
                                    lastLogRecord = record.LogRecordId;
                            }

                            events = FilterEvents(events);

                            if (events.Count > 0)
                            {
                                List<BeforeAfterAuditEvent> localCopyToPassToAlertsManager;

                                // The clone is taken before encryption, so the alerts check gets
                                // readable values while the central server gets encrypted ones.
                                localCopyToPassToAlertsManager = events.Select(a => a.Clone()).ToList();

                                // Encrypt!
                                DecodeEncryptBeforeAfterValues(events);

                                // Send all of the logs to the central server
                                ReplyMessage<CommBeforeAfterPackageMessage> result =
                                    ManagerActor.CommunicationManager.SendMessage(new CommBeforeAfterPackageMessage(events.ToArray()), 30000);

                                LogHelper.Debug(MiscFormatting.FormatWith("Sent change package containing {0} events to server. Response: {1}", events.Count, 
                                    result.Success ? "Success" : "Failure"));

                                // Only free rows in DB if server Accepts
                                if (result.Success)
                                {
                                    // Only clean the records if we read some records
                                    OperationFacade.CleanLogRecordBatch(lastLogRecord, ManagerActor.AuditingConnectionString);
                                }
                                else
                                {
                                    LogHelper.Warn("Change set sent to server was rejected. Will retry at next audit upload interval");
                                    // Leaves the loop on the first rejection, so no later batch
                                    // can be sent and cleaned ahead of this one. The rows stay in
                                    // the log table and are read again on the next tick.
                                    break;
                                }

                                // Check, send logs
                                ManagerActor.AlertsDistributedActor.CheckDataAlerts(localCopyToPassToAlertsManager);
                            }
                            else
                            {
                                // Every event in this batch was filtered out. The batch is still
                                // cleaned up to its highest id so the same rows are not read again
                                // forever.
                                OperationFacade.CleanLogRecordBatch(lastLogRecord, this.ManagerActor.AuditingConnectionString);
                            }
                        }
                        
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Error("Error while processing errors from DB: {0}", ex.ToString());
                }
                
                LogHelper.Debug("Completed DB log upload processing");
            }
            finally
            {
                // Reactivate Timer
                m_UploadCapturedLogsTimer.Change(6000, 6000);
            }
        }

        /// <summary>
        /// Function to encrypt the before-after values before they are transferred
        /// </summary>
        /// <param name="auditEvents"></param>
        private void DecodeEncryptBeforeAfterValues(List<BeforeAfterAuditEvent> auditEvents)
        {
            foreach (BeforeAfterAuditEvent auditEvent in auditEvents)
            {
                foreach (BeforeAfterRow row in auditEvent.Rows)
                {
                    foreach (BeforeAfterValue value in row.Values)
                    {
                        value.BeforeValue = BeforeAfterChangeEntity.EncryptValue(value.BeforeValue);
                        value.Value = BeforeAfterChangeEntity.EncryptValue(value.Value);
                    }
                }
            }
        }

         /// <summary>
        /// A function to remove the before-after configuration.
        /// </summary>
        public void RemoveBeforeAfterTriggers()
        {
            // Parse the current configuration, stash away validation errors and send operations to the database
            ParseAndApplyConfig(BeforeAfterConfiguration.GetEmpty());
        }

        /// <summary>
        /// Translating the configuration received from the management console and requesting application of it.
        /// </summary>
        private string ParseAndApplyConfig(BeforeAfterConfiguration beforeAfterConfiguration)
        {
            LogHelper.Debug("Starting to apply the received config to the audit and target databases");
            string error = null;

            ApexConfigTranslator translator = new ApexConfigTranslator(beforeAfterConfiguration);
            List<SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB.AuditConfig> translatedConfig = translator.TranslateConfig();
            // Conversion errors are only logged. The translated part of the configuration is still
            // applied.
            if (translator.ConversionErrors.Count > 0)
            {
                error = "Messages.ConfigConversionErrors";
                foreach (string trasnlationError in translator.ConversionErrors)
                {

                    LogHelper.Warn(trasnlationError);
                }
            }


            try
            {
                // Installation errors are logged one by one, and one error string is returned for
                // all of them.
                List<InstallationError> appliedWithErrors = OperationFacade.ApplyDownloadedConfig(translatedConfig,
                    ManagerActor.AuditingConnectionString, ManagerActor.Data.FailedScriptsFolder);
                foreach (InstallationError installError in appliedWithErrors)
                {
                    LogHelper.Error(installError.ErrorDescription);
                }
                if (appliedWithErrors.Count > 0)
                {
                    error = string.Format("Messages.GeneralErrorDuringConfig", "Messages.SeeLogsForDetails");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("Messages.GeneralErrorDuringConfig", ex.ToString());
                error = string.Format("Messages.GeneralErrorDuringConfig", ex.Message);
            }
            LogHelper.Debug("Application of received config is completed");

            return error;
        }

        /// <summary>
        /// On timer function to read the audit Error table and log its entries.
        /// </summary>
        /// <param name="state">Ignored</param>
        private void ProcessErrors(object state)
        {
            if (State == BeforeAfterActorState.Idle)
            {
                return;
            }
            // Disable timer until execution is done
            m_ProcessLoggingErrorsTimer.Change(-1, -1);

            // This is synchronous in nature since it is called via a timer and there might be some (very rare) race conditions

            try
            {
                bool checkMore = true;
                while (checkMore)
                {
                    // Read as many packages as we can
                    List<ErrorLog> errorLogs = OperationFacade.ReadErrorRecordBatch(ManagerActor.AuditingConnectionString);
                    checkMore = errorLogs.Count > 0;


                    // If the batch is empty, this stays 0 and the clean call gets 0 as its bound.
                    int lastErrorRecord = 0;

                    // Log errors
                    foreach (ErrorLog error in errorLogs)
                    {
                        // Log as off-band
                        LogHelper.Error(string.Format("{0}\r\n{1}", error.ErrorAction, error.ErrorDetails));

                        if (error.ErrorRecordId > lastErrorRecord)
                            lastErrorRecord = error.ErrorRecordId;

                    }
                    // Records are cleaned up to the highest id only after each one has been
                    // written to the log. An exception thrown earlier leaves the batch in place so
                    // it is read again.
                    OperationFacade.CleanErrorRecordBatch(lastErrorRecord, this.ManagerActor.AuditingConnectionString);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error while processing errors from DB: {0}", ex.ToString());
            }
            // Reactivate Timer
            LogHelper.Debug("Completed DB Error processing");
            m_ProcessLoggingErrorsTimer.Change(60000, 60000);
        }

        public bool AreThereLegacyDatabases()
        {
            List<string> databases = SqlServerObjectHelper.GetDatabasesListFromServer(ManagerActor.AuditingConnectionString);
            bool result = databases.Any(p => OperationFacade.LegacyAuditInstalled(ManagerActor.AuditingConnectionString, p));
            return result;
        }

        public void UpgradeDatabases()
        { 
            // The legacy rows are kept after upload. Only the old triggers and structures are
            // removed at the end.
            bool deleteDataOnUpload = false;
            bool deleteLegacyTriggers = true;
            List<string> databases = SqlServerObjectHelper.GetDatabasesListFromServer(ManagerActor.AuditingConnectionString);
            foreach (string dbName in databases)
            { 
                if (OperationFacade.LegacyAuditInstalled(ManagerActor.AuditingConnectionString, dbName))
                {
                    BeforeAfterUpgradeStatus status = this.UpgradeDatabase(ManagerActor.Data.Instance.Name.AccessName, dbName, deleteDataOnUpload, deleteLegacyTriggers);
                    if (!status.OldTriggerDbUpgradedOk)
                        throw new Exception(MiscFormatting.FormatAuto("Failed to upgrade. {0}", status.Errors));
                }
            }
        }

        public BeforeAfterUpgradeStatus UpgradeDatabase(string serverName, string dbName, bool deleteDataOnUpload, bool deleteLegacyTriggers)
        {
            BeforeAfterUpgradeStatus result = new BeforeAfterUpgradeStatus();
            // A database without the legacy audit counts as already upgraded, so it is safe to
            // call this for every database.
            if (!OperationFacade.LegacyAuditInstalled(ManagerActor.AuditingConnectionString, dbName))
            {
                result.OldTriggerDbUpgradedOk = true;
                return result;
            }

            try
            {
                // Upload data to main SelsaRen Audit DB in the other system
                long? transactionMarker = null;
                // The marker moves forward each pass and is passed to the next read. Legacy rows
                // are therefore paged by transaction id even when deleteDataOnUpload is false and
                // nothing is removed.
                while (true)
                {
                    // Queries logs from the legacy database.
                    List<LegacyChangeTransaction> transactions = OperationFacade.ReadLegacyChangeBatch(transactionMarker, ManagerActor.AuditingConnectionString, dbName);
                    if (transactions.Count == 0)
                    {
                        // Empty batch, so it's done
                        break;
                    }

                    // Translate log records
                    LegacyBeforeAfterEventTranslator translator = new LegacyBeforeAfterEventTranslator();
                    List<BeforeAfterAuditEvent> events = new List<BeforeAfterAuditEvent>();
                    long lastTransactionId = 0;
                    foreach (LegacyChangeTransaction transaction in transactions)
                    {
                        events.Add(translator.Translate(transaction, serverName));
                        if (transaction.AuditTransactionID > lastTransactionId)
                            lastTransactionId = transaction.AuditTransactionID;
                    }
                    // This is the highest AuditTransactionID in the batch. For example, a batch
                    // with ids 3, 9 and 5 makes the next read start after 9.
                    transactionMarker = lastTransactionId;

                    // Send all of the logs to the central server
                    ReplyMessage<CommBeforeAfterPackageMessage> response = ManagerActor.CommunicationManager.SendMessage(new CommBeforeAfterPackageMessage(events.ToArray()), 30000);
                    LogHelper.Debug(MiscFormatting.FormatWith("Sent change package containing {0} events to server. Response: {1}", events.Count,
                                response.Success ? "Success" : "Failure"));

                    if (response.Success)
                    {
                        if (deleteDataOnUpload)
                        {
                            OperationFacade.CleanLegacyTransactionBatch(lastTransactionId, ManagerActor.AuditingConnectionString, dbName);
                        }
                    }
                    else
                    {
                        // A rejection throws, so RemoveLegacyAuditArchitecture is not reached. The
                        // legacy triggers stay in place until every batch has been accepted.
                        throw new ApplicationException("Messages.LegacyUploadRejected");
                    }
                }

                // Final stage of legacy conversion, remove old architecture entirely
                if (deleteLegacyTriggers)
                {
                    OperationFacade.RemoveLegacyAuditArchitecture(ManagerActor.AuditingConnectionString, dbName);
                }

                // Everything fine
                result.OldTriggerDbUpgradedOk = true;
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error while upgrading legacy change tracking", ex.ToString());
                result.Errors = ex.Message;
                result.OldTriggerDbUpgradedOk = false;
            }

            return result;
        }

        /// <summary>
        /// Only the dates, presence and name are copied. dataPresent and itemCount are read but not
        /// put in the result.
        /// </summary>
        private BeforeAfterState QueryCurrentBeforeAfterState(string dbName)
        {
            bool legacyDbPresent, dataPresent;
            DateTimeOffset firstDate, lastDate;
            Int32? itemCount;

            OperationFacade.LegacyAuditStatus(ManagerActor.AuditingConnectionString, dbName, out legacyDbPresent, out dataPresent,
                out firstDate, out lastDate, out itemCount);

            return new BeforeAfterState()
            {
               Info = dbName,
               OldTriggerDbFirstDate = firstDate,
               OldTriggerDbLastDate = lastDate,
               OldTriggerDbInstalled = legacyDbPresent,
            };
        }

        /// <summary>
        /// This builds a fixed configuration for one database with five tables. Each table has four
        /// columns that audit delete, insert and update.
        /// </summary>
        private BeforeAfterConfiguration GetTestConfig()
        {
            return new BeforeAfterConfiguration
            {
                BeforeAfterDatabases = new[] { new BeforeAfterDatabase { Name = "TestDB", Tables = new[] { "TestTabCoveringIndex", "TestTabCoveringIndexAndKey", "TestTabHeap", "TestTabUniqueIndex", "TestTabPrimaryKey"  }.Select(t => GetTestBeforeAfterTableDefinition(t)).ToArray() } }
            };
        }

        private BeforeAfterTable GetTestBeforeAfterTableDefinition(string tableName)
        {
            return new BeforeAfterTable()
            {
                Name = tableName,
                Schema = "dbo",
                ColumnDefinitions = GetTestBeforeAfterColumnDefinitions()
            };
        }

        private BeforeAfterColumnDefinition[] GetTestBeforeAfterColumnDefinitions()
        {
            return new[] {
                GetTestBeforeAfterColumnDefinition("StringColumn1"),
                GetTestBeforeAfterColumnDefinition("StringColumn2"),
                GetTestBeforeAfterColumnDefinition("IntColumn"),
                GetTestBeforeAfterColumnDefinition("FloatColumn")
            };
        }

        private BeforeAfterColumnDefinition GetTestBeforeAfterColumnDefinition(string columnName)
        {
            return new BeforeAfterColumnDefinition()
            {
                Column = columnName,
                Operations = new[] { OperationType.Delete, OperationType.Insert, OperationType.Update } // No select testing
            };
        }

    }
}
