using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Audit.BeforeAfter.AppLogic;
using System.Threading;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations;
using SelsaRen.Audit.BeforeAfter.AppLogic.Validation;
using SelsaRen.Audit.Processor.Core;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.Shared.Event;
using SelsaRen.Audit.Shared.Event.Mappings;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Audit.Shared.Packages;
using SelsaRen.Audit.Shared.Types.Entities;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.Processor.Distributed
{
	/// <summary>
	/// Before-after actor.
	/// </summary>
	public class BeforeAfterActor : WorkerActor<DistributedMangerActor>
	{
		private CachedFilter m_cachedFilter;

		private string m_BeforeAfterConnectionString = null;

		private readonly object m_lock = new object();
		private bool m_beforeAfterDatabaseInstalled = false;

		private bool m_errorIdling;
		private Timer m_ProcessLoggingErrorsTimer;
		private Timer m_UploadCapturedLogsTimer;

		/// <summary>
		/// Used to avoid extra uploads if there were no logged records since the last call.
		/// Will be set to false again upon configuration change
		/// </summary>
		private bool m_uploadIdling;

		private Timer m_ValidationTimer;

		public BeforeAfterActor(DistributedMangerActor manager) : base(manager)
		{
			var builder = new System.Data.SqlClient.SqlConnectionStringBuilder(this.ManagerActor.AuditingConnectionString);
			// The before-after database always uses this fixed catalog name on the same server and
			// credentials as the auditing connection.
			builder.InitialCatalog = "SelsaRenAuditBeforeAfter";
			this.m_BeforeAfterConnectionString = builder.ConnectionString;
			this.EngineValidationErrors = new List<ValidationError>();
			// Subscribed in the constructor, not in Started, so configuration changes are handled
			// even before the timers start; the handler is removed only in Stopped.
			this.ManagerActor.ConfigurationChanged += this.ManagerActor_ConfigurationChanged;
		}

		public List<ValidationError> EngineValidationErrors
		{
			get;
			set;
		}

		/// <summary>
		/// Best guess as to whether BA filters have been applied
		/// </summary>
		public bool IsBAConfigured
		{
			get;
			private set;
		}

		/// <summary>
		/// Remove all the BA dbs for this sql instance's databases
		/// </summary>
		public void RemoveBeforeAfterTriggers()
		{
			// Applying an empty configuration removes every before-after trigger, and it goes
			// through the same path as a normal configuration apply.
			this.ParseAndApplyConfig(BeforeAfterConfiguration.GetEmpty());
		}

		protected override void Started()
		{
			// Sleep for a few moments (abort if needed) for the main configuration to get updated
			System.Threading.Thread.Sleep(2000);
			// Timers start only after the delay, so the first upload tick runs about 7 s after
			// start.
			this.StartProcessingTimers();

			base.Started();
		}

		protected override void Stopped()
		{
			this.StopProcessingTimers();
			this.ManagerActor.ConfigurationChanged -= this.ManagerActor_ConfigurationChanged;

			base.Stopped();
		}

		/// <summary>
		/// Encrypt the before and after values
		/// </summary>
		private void DecodeEncryptBeforeAfterValues(List<BeforeAfterAuditEvent> auditEvents)
		{
			foreach (var beforeAfterEvent in auditEvents)
			{
				foreach (var row in beforeAfterEvent.Rows)
				{
					foreach (var value in row.Values)
					{
						value.BeforeValue = BeforeAfterChangeEntity.EncryptValue(value.BeforeValue);
						value.Value = BeforeAfterChangeEntity.EncryptValue(value.Value);
					}
				}
			}
		}

		/// <summary>
		/// Filter event according to spec
		/// </summary>
		private List<BeforeAfterAuditEvent> FilterEvents(List<BeforeAfterAuditEvent> auditEvents)
		{
			if (this.m_cachedFilter == null)
			{
				return auditEvents;
			}
			// Events are dropped here before upload, and their log records are still cleaned
			// afterwards, so filtered events are lost for good.
			return auditEvents.Where(p => this.m_cachedFilter.PassesFilter(p)).ToList();
		}

		private bool IsAuditingAnyDatabases()
		{
			if (this.ManagerActor.Configuration == null || this.ManagerActor.Configuration.BeforeAfterConfiguration == null)
			{
				return false;
			}

			return this.ManagerActor.Configuration.BeforeAfterConfiguration.BeforeAfterDatabases.Length != 0;
		}

		private void ManagerActor_ConfigurationChanged(object sender, EventArgs e)
		{
			System.Threading.Tasks.Task.Run(() =>
			{
				// We can spin a few times, just need to have one update configuration call per db at a time
				lock (this.m_lock)
				{
					try
					{
						this.UpdateConfiguration();
					}
					catch (Exception ex)
					{
						Logger.Exception(ex);
					}
				}
			});
		}

		private string ParseAndApplyConfig(BeforeAfterConfiguration beforeAfterConfiguration)
		{
			string errorMsg = null;

			var translator = new ApexConfigTranslator(beforeAfterConfiguration);
			var engineConfig = translator.TranslateConfig();
			if (translator.ConversionErrors.Count > 0)
			{
				// The message is a resource key, not user text, and it may be overwritten below by
				// an apply error.
				errorMsg = "Messages.ConfigConversionErrors";
				foreach (string ce in translator.ConversionErrors)
				{
					Logger.Warning(ce);
				}
			}

			try
			{
				var errs = OperationFacade.ApplyDownloadedConfig(engineConfig, this.ManagerActor.AuditingConnectionString, this.ManagerActor.Data.FailedScriptsFolder);
				foreach (var err in errs)
				{
					Logger.Error(err.ErrorDescription);
				}
				if (errs.Count > 0)
				{
					// The format string has no placeholder, so the argument is ignored and the key
					// is returned as is.
					errorMsg = string.Format("Messages.GeneralErrorDuringConfig", "Messages.SeeLogsForDetails");
				}
			}
			catch (Exception e)
			{
				Logger.Exception(e);
				errorMsg = string.Format("Messages.GeneralErrorDuringConfig", e.Message);
			}

			return errorMsg;
		}

		private void PrepareFilter()
		{
			if (this.ManagerActor.Configuration != null && this.ManagerActor.Configuration.BeforeAfterConfiguration != null && this.ManagerActor.Configuration.BeforeAfterConfiguration.IsFilterApplied)
			{
				this.m_cachedFilter = new CachedFilter(this.ManagerActor.Configuration.BeforeAfterConfiguration.FilterConditions, false);
			}
			else
			{
				this.m_cachedFilter = null;
			}
		}

		/// <summary>
		/// Read logging errors records out of all the __BeforeAfterLogDatabase__ databases on timer.
		/// </summary>
		/// <param name="state">unused</param>
		private void ProcessErrors(object state)
		{
			// Only one thread at a time
			if (!this.m_beforeAfterDatabaseInstalled || this.m_errorIdling)
			{
				return;
			}
			this.m_ProcessLoggingErrorsTimer.Change(Timeout.Infinite, Timeout.Infinite);
			try
			{
				var hasMore = true;
				while (hasMore)
				{
					var errorBatch = OperationFacade.ReadErrorRecordBatch(this.ManagerActor.AuditingConnectionString);
					hasMore = (errorBatch.Count > 0);
					if (!hasMore && !this.IsAuditingAnyDatabases())
					{
						// Error polling stops only when no databases are audited; it resumes when
						// UpdateConfiguration clears the flag.
						this.m_errorIdling = true;
					}
					long lastSeenErrorRecordId = 0;
					foreach (var err in errorBatch)
					{
						Logger.Error(string.Format("{0}\r\n{1}", err.ErrorAction, err.ErrorDetails));
						if (err.ErrorRecordId > lastSeenErrorRecordId)
						{
							lastSeenErrorRecordId = err.ErrorRecordId;
						}
					}
					// Records are cleaned up to the highest id seen, even after an empty batch, in
					// which case the id is 0. The id is cast to int, so ids above int.MaxValue
					// would be cut short.
					OperationFacade.CleanErrorRecordBatch((int)lastSeenErrorRecordId, this.ManagerActor.AuditingConnectionString);
				}
			}
			catch (Exception e)
			{
				// Rechecks connectivity so that missing-database failures stay quiet, and polling
				// stops until the database can be connected to again.
				this.UpdateBeforeAfterDatabaseState();
				// be quieter about errors if the database wasn't installed in the first place
				if (this.m_beforeAfterDatabaseInstalled)
				{
					Logger.Error("Error while processing errors from DB: {0}", e.ToString());
				}
			}
			finally
			{
				// After the first run, error polling drops from the initial 5 s period to 60 s.
				this.m_ProcessLoggingErrorsTimer.Change(60000, 60000);
			}
		}

		private void StartProcessingTimers()
		{
			// Read audit entries out of db timer
			this.m_UploadCapturedLogsTimer = new Timer(this.UploadCapturedLogs, null, 5000, 5000);
			// Read error entries out of db timer
			this.m_ProcessLoggingErrorsTimer = new Timer(this.ProcessErrors, null, 4000, 5000);
			// Validate DBs occasionally
			this.m_ValidationTimer = new Timer(this.ValidateDBs, null, 4000, 60000);

		}

		private void StopProcessingTimers()
		{
			if (this.m_UploadCapturedLogsTimer != null)
			{
				// The timers are paused, not disposed, so a callback that is already running can
				// still restart its timer in its finally block.
				this.m_UploadCapturedLogsTimer.Change(Timeout.Infinite, Timeout.Infinite);
			}
			if (this.m_ProcessLoggingErrorsTimer != null)
			{
				this.m_ProcessLoggingErrorsTimer.Change(Timeout.Infinite, Timeout.Infinite);
			}
			if (this.m_ValidationTimer != null)
			{
				this.m_ValidationTimer.Change(Timeout.Infinite, Timeout.Infinite);
			}
		}

		/// <summary>
		/// Checks whether the before-after database can be connected to.
		/// </summary>
		private void UpdateBeforeAfterDatabaseState()
		{
			this.m_beforeAfterDatabaseInstalled = (SqlHelper.Connectable(this.m_BeforeAfterConnectionString));
		}

		private void UpdateConfiguration()
		{
			BeforeAfterConfiguration beforeAfterConfiguration;
			if (this.ManagerActor.Configuration == null || this.ManagerActor.Configuration.BeforeAfterConfiguration == null)
			{
				beforeAfterConfiguration = BeforeAfterConfiguration.GetEmpty();
			}
			else
			{
				beforeAfterConfiguration = this.ManagerActor.Configuration.BeforeAfterConfiguration;
			}
			// Current connectivity decides whether an already installed database must still be
			// reconciled, for example emptied, when nothing is audited any more.
			this.UpdateBeforeAfterDatabaseState();
			this.IsBAConfigured = this.IsAuditingAnyDatabases();

			// We need to install if something is being audited in this instance or if the DB already exists
			if (!this.IsBAConfigured && !this.m_beforeAfterDatabaseInstalled)
			{
				// No need for __BeforeAfter to be installed in these two cases - not configured and not installed
				return;
			}

			// Create DB if not there. If there, do nothing.
			BeforeAfterInstaller.CreateOrUpgradeDatabase(this.m_BeforeAfterConnectionString);
			// The install version is checked after create or upgrade; if it is stale, the triggers
			// are removed first so the apply below rebuilds them.
			bool needScriptUpgrade = OperationFacade.ClrAssemblyUpgradeNeeded(this.m_BeforeAfterConnectionString);
			if (needScriptUpgrade)
			{
				Logger.Info(string.Format("Upgrading CLR assemblies to {0}", Constants.VersionString));
				this.RemoveBeforeAfterTriggers();
			}

			// cache the filter
			this.PrepareFilter();

			// Failures are logged inside; the returned message is not used here.
			var errMsg = this.ParseAndApplyConfig(beforeAfterConfiguration);

			this.UpdateBeforeAfterDatabaseState();
			// Clearing both idle flags restarts polling that had stopped itself when nothing was
			// being audited.
			this.m_uploadIdling = false;
			this.m_errorIdling = false;
			// Set to true even when the apply failed, which is why IsBAConfigured is only a best
			// guess.
			this.IsBAConfigured = true;
		}

		/// <summary>
		/// Read audit entries out of all the __BeforeAfterLogDatabase__ databases on timer.
		/// </summary>
		/// <param name="state">unused</param>
		private void UploadCapturedLogs(object state)
		{
			// Only one thread at a time
			if (!this.m_beforeAfterDatabaseInstalled || this.m_uploadIdling)
			{
				return;
			}
			this.m_UploadCapturedLogsTimer.Change(Timeout.Infinite, Timeout.Infinite);
			try
			{
				var hasMore = true;
				while (hasMore)
				{
					var logRecordBatch = OperationFacade.ReadLogRecordBatch(this.ManagerActor.AuditingConnectionString);
					hasMore = (logRecordBatch.Count > 0);

					if (!hasMore)
					{
						//Do not disable upload yet if auditing is configured, needed for sql server restarts
						if (this.IsAuditingAnyDatabases())
						{
							break;
						}
						// The upload goes idle only when nothing is audited; while auditing, an
						// empty batch just ends this tick so that records arriving later, for
						// example after a SQL Server restart, are still picked up.
						this.m_uploadIdling = true;
						break;
					}

					// Log record IDs are really diff log IDs
					long lastSeenLogRecordId = 0;
					var beforeAfterAuditEvents = new List<BeforeAfterAuditEvent>();
					BeforeAfterEventTranslator translator = new BeforeAfterEventTranslator();
					foreach (var lr in logRecordBatch)
					{
						beforeAfterAuditEvents.Add(translator.Translate(lr, this.ManagerActor.Data.Instance.Name.AccessName));
						if (lr.LogRecordId > lastSeenLogRecordId)
						{
							lastSeenLogRecordId = lr.LogRecordId;
						}
					}

					// See if there are any filters set
					beforeAfterAuditEvents = this.FilterEvents(beforeAfterAuditEvents);

					if (beforeAfterAuditEvents.Count > 0)
					{
						//Clone is needed for alerts, after send error change will be undetectable to beforeAfterMessages
						List<BeforeAfterAuditEvent> cloneEvents = beforeAfterAuditEvents.Select(a => (BeforeAfterAuditEvent)a.Clone()).ToList();

						// Handle the before and after values encryption
						this.DecodeEncryptBeforeAfterValues(beforeAfterAuditEvents);

						var commSendStatus = this.ManagerActor.CommunicationManager.SendMessage(
							new CommBeforeAfterPackageMessage(beforeAfterAuditEvents.ToArray()), 30000);
						if (commSendStatus.Success)
						{
							// Records are removed only after the server accepts them, which gives
							// at-least-once delivery; a crash between the send and this cleanup
							// resends the batch.
							OperationFacade.CleanLogRecordBatch(lastSeenLogRecordId, this.ManagerActor.AuditingConnectionString);
						}
						else
						{
							// Let's not hammer the remote with failing connections a thousand times a second if it's
							// down - but it's useful to know that logging failures are happening, so log the failure
							// once eachtime upload is attempted
							Logger.Warning("Change set sent to server was rejected. Will retry at next audit upload interval");
							// Leaves the batch in place so the next tick retries the same records;
							// alerts for it are not raised yet.
							break;
						}
						this.ManagerActor.AlertsDistributedActor.CheckDataAlerts(cloneEvents, true);
					}
					else
					{
						// no events to send upstream. That's ok, clean up db logs and keep going.
						OperationFacade.CleanLogRecordBatch(lastSeenLogRecordId, this.ManagerActor.AuditingConnectionString);
					}
				}
			}
			catch (Exception e)
			{
				this.UpdateBeforeAfterDatabaseState();
				// be quieter about errors if the database wasn't installed in the first place
				if (this.m_beforeAfterDatabaseInstalled)
				{
					Logger.Error("Error while processing errors from DB: {0}", e.ToString());
				}
			}
			finally
			{
				// After the first run, the upload period changes from 5 s to 6 s.
				this.m_UploadCapturedLogsTimer.Change(6000, 6000);
			}
		}

		private void ValidateDBs(object state)
		{
			// Only one thread at a time
			if (!this.m_beforeAfterDatabaseInstalled || !this.IsAuditingAnyDatabases())
			{
				// Validation is skipped when nothing is audited, and the last error list,
				// including an empty one, stays as it was.
				return;
			}
			this.m_ValidationTimer.Change(Timeout.Infinite, Timeout.Infinite);
			try
			{
				var errors = OperationFacade.ValidateDBConfigs(this.ManagerActor.AuditingConnectionString, this.ManagerActor.Data.FailedScriptsFolder);
				this.EngineValidationErrors = errors;
				foreach (var err in errors)
				{
					Logger.Error(string.Format("DB Validation Error.\r\nDatabase: {0}\r\nDetails: {1}", err.DatabaseName, err.ErrorDescription));
				}
			}
			catch (Exception e)
			{
				this.UpdateBeforeAfterDatabaseState();
				if (this.m_beforeAfterDatabaseInstalled)
				{
					Logger.Exception(e);
				}
			}
			finally
			{
				this.m_ValidationTimer.Change(60000, 60000);
			}
		}
	}
}
