/*
 * Serves report requests on the central instance: custom report definitions, data sources, user
 * options, lookups, paged event previews and report exports. Most public handlers pass a private
 * worker method to the inherited Invoke and wrap it in a try/catch that logs the exception and
 * turns it into an error ReplyMessage. Most workers also catch their own exceptions, so the outer
 * handlers chiefly matter for GetPagedEvents, which has none. Database work goes through
 * SqlSettings, whose CRD connection string the constructor copies from the manager. Export state
 * lives in ExportingItems: StartExport adds and starts an item, and RemoveExportedReport aborts
 * and drops it.
 */
using SelsaRen.Audit.Reports.Shared;
using SelsaRen.Audit.Reports.Shared;
using SelsaRen.Common.Logging;
using SelsaRen.Audit.Shared.Helpers.LinkedServer;
using SelsaRen.Audit.Processor.Core;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Audit.Shared.Reports;
using SelsaRen.Audit.Shared.Types;
using SelsaRen.Audit.Shared.Types.Entities;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using SelsaRen.Audit.Crd.Api;
using SelsaRen.Audit.Crd.Api.ProxyView;
using SelsaRen.Audit.Shared.Ssc;

namespace SelsaRen.Audit.Processor.Central
{
	/// <summary>
	/// Worker actor owned by a CentralManagerActor; every handler reads that manager's
	/// CrdConnectionString or Data through ManagerActor.
	/// </summary>
	public class ReportsActor : WorkerActor<CentralManagerActor>
	{
		/// <summary>
		/// SqlSettings is configured before the dictionary is created, so later calls to
		/// SqlSettings.CreateDatabaseManager and the SqlSettings-based checks in the catch blocks
		/// target the manager's CRD database.
		/// </summary>
		public ReportsActor(CentralManagerActor managerActor) : base(managerActor)
		{
			InitReportConfig();
			ExportingItems = new ConcurrentDictionary<Guid, ExportingItem>();
		}

		/// <summary>
		/// Running exports keyed by ExportedReportId. StartExport assigns by key, so a second start
		/// with the same id replaces the stored item, and AbortExport is the only place entries are
		/// removed.
		/// </summary>
		public ConcurrentDictionary<Guid, ExportingItem> ExportingItems { get; set; }

		/// <summary>
		/// Copies the manager's CRD connection string into SqlSettings. Call it again if the
		/// manager's connection string changes, or later database managers keep using the old
		/// value.
		/// </summary>
		public void InitReportConfig()
		{
            SqlSettings.CrdConnectionString = ManagerActor.CrdConnectionString;
		}

		internal Task<ReplyMessage<CommReportCustomDefinitionDeleteMessage>> DeleteCustomDefinition(CommReportCustomDefinitionDeleteMessage message)
		{
			return Invoke(() =>
			{
				try
				{
					return DeleteCustomDefinitionData(message);
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
					return new ReplyMessage<CommReportCustomDefinitionDeleteMessage>($"Error deleting custom report definitions: {ex.Message}", ex.StackTrace);
				}
			});
		}

		internal Task<ReplyMessage<CommReportDataSourceDeleteMessage>> DeleteDataSource(CommReportDataSourceDeleteMessage message)
		{
			return Invoke(() =>
			{
				try
				{
					return DeleteDataSourceData(message);
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
					return new ReplyMessage<CommReportDataSourceDeleteMessage>($"Error deleting data source: {ex.Message}", ex.StackTrace);
				}
			});
		}

		internal Task<ReplyMessage<CommReportCustomDefinitionsListMessage>> GetCustomReportDefinitions(CommReportCustomDefinitionsListMessage message)
		{
			return Invoke(() =>
			{
				try
				{
					return GetCustomReportDefinitionsData(message);
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
					return new ReplyMessage<CommReportCustomDefinitionsListMessage>($"Error getting custom report definitions: {ex.Message}", ex.StackTrace);
				}
			});
		}

		/// <summary>
		/// Unlike the other handlers, this one does not log and builds the error reply straight
		/// from the exception. On success it writes LinkedServerExists onto the incoming message,
		/// keyed by the instance's AccessName, and echoes that message back.
		/// </summary>
		internal Task<ReplyMessage<CommGetLinkedServerStatus>> GetLinkedServerStatus(CommGetLinkedServerStatus message)
		{
			return Invoke(() =>
			{
				try
				{
					var linkedServerManager = new LinkedServerManagement(ManagerActor.CrdConnectionString);

					message.LinkedServerExists = linkedServerManager.LinkedServerExists(message.InstanceName.AccessName);


					return new ReplyMessage<CommGetLinkedServerStatus>(message);
				}
				catch (Exception ex)
				{
					return new ReplyMessage<CommGetLinkedServerStatus>(ex);
				}
			});
		}
        /// <summary>
        /// GetLookupsData catches its own errors, so this outer handler runs only for exceptions
        /// that escape it.
        /// </summary>
        internal Task<ReplyMessage<CommReportLookupsGetMessage>> GetLookups(CommReportLookupsGetMessage message)
		{
			return Invoke(() =>
			{
				try
				{
					return GetLookupsData(message);
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);

					// After a failure, checks whether the CRD database exists so the caller gets a
					// "database not present" message naming the server and database. Otherwise the
					// reply carries the exception text.
					var crdConnectionString = SqlSettings.CrdConnectionString;
					if (!SqlServerObjectHelper.DatabaseExists(crdConnectionString))
					{
						var instanceName = SqlServerObjectHelper.ExtractServerName(crdConnectionString);
						var databaseName = SqlServerObjectHelper.ExtractDatabaseName(crdConnectionString);

						return new ReplyMessage<CommReportLookupsGetMessage>($"Database {databaseName} is not present on server '{instanceName}'. Please check the server '{instanceName}' for more information.", ex.StackTrace);
					}

					return new ReplyMessage<CommReportLookupsGetMessage>($"Error loading lookups: {ex.Message}", ex.StackTrace);
				}
			});
		}

		/// <summary>
		/// GetPagedEvents has no handler of its own, so every failure while building the preview
		/// lands here. The fallback reply is generic and leaves out ex.Message.
		/// </summary>
		internal Task<ReplyMessage<CommReportEventsListMessage>> GetPagedEventData(CommReportEventsListMessage message)
		{
			return Invoke(() =>
			{
				try
				{
					return GetPagedEvents(message);
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
					var crdConnectionString = SqlSettings.CrdConnectionString;
					if (!SqlServerObjectHelper.DatabaseExists(crdConnectionString))
					{
						var instanceName = SqlServerObjectHelper.ExtractServerName(crdConnectionString);
						var databaseName = SqlServerObjectHelper.ExtractDatabaseName(crdConnectionString);

						return new ReplyMessage<CommReportEventsListMessage>($"Database {databaseName} is not present on server '{instanceName}'. Please check the server '{instanceName}' for more information.", ex.StackTrace);
					}

					return new ReplyMessage<CommReportEventsListMessage>("An error occurred while processing request on central instance", ex.StackTrace);
				}
			});
		}

		internal Task<ReplyMessage<CommReportUserOptionsGetMessage>> GetUserOptions(CommReportUserOptionsGetMessage message)
		{
			return Invoke(() =>
			{
				try
				{
					return GetUserOptionsData(message);
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
					return new ReplyMessage<CommReportUserOptionsGetMessage>($"Error getting user options: {ex.Message}", ex.StackTrace);
				}
			});
		}

	    /// <summary>
	    /// Runs synchronously without Invoke. An unknown id is not an error: AbortExport does
	    /// nothing and the request is echoed back as success.
	    /// </summary>
	    internal ReplyMessage<CommReportExportRemoveMessage> RemoveExportedReport(CommReportExportRemoveMessage message)
	    {
	        try
	        {
	            AbortExport(message.ExportedReportId);

	            return new ReplyMessage<CommReportExportRemoveMessage>(message);
	        }
	        catch (Exception ex)
	        {
	            Logger.Exception(ex);
	            return new ReplyMessage<CommReportExportRemoveMessage>("An error occured while processing request on central instance", ex.StackTrace);
	        }
	    }

		internal Task<ReplyMessage<CommReportCustomDefinitionSaveMessage>> SaveCustomDefinition(CommReportCustomDefinitionSaveMessage message)
		{
			return Invoke(() =>
			{
				try
				{
					return SaveCustomReportDefinitionsData(message);
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
					return new ReplyMessage<CommReportCustomDefinitionSaveMessage>($"Error saving custom report definition: {ex.Message}", ex.StackTrace);
				}
			});
		}

		internal Task<ReplyMessage<CommReportDataSourceSaveMessage>> SaveDataSource(CommReportDataSourceSaveMessage message)
		{
			return Invoke(() =>
			{
				try
				{					
					return SaveDataSourceData(message);
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
					return new ReplyMessage<CommReportDataSourceSaveMessage>($"Error saving data source: {ex.Message}", ex.StackTrace);
				}
			});
		}

		internal Task<ReplyMessage<CommReportUserOptionsSaveMessage>> SaveUserOptions(CommReportUserOptionsSaveMessage message)
		{
			return Invoke(() =>
			{
				try
				{	
					return SaveUserOptionsData(message);
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
					return new ReplyMessage<CommReportUserOptionsSaveMessage>($"Error saving user options: {ex.Message}", ex.StackTrace);

				}
			});
		}

	    /// <summary>
	    /// The item is stored before Start runs, so if Start throws, the entry stays in
	    /// ExportingItems until a later RemoveExportedReport aborts and removes it.
	    /// </summary>
	    internal ReplyMessage<CommReportExportStartMessage> StartExport(CommReportExportStartMessage message)
	    {
	        ExportingItems[message.StartExportReportRequest.ExportedReportId] = new ExportingItem(message,
	            ManagerActor.Data.Folder);
	        try
	        {
	            ExportingItems[message.StartExportReportRequest.ExportedReportId].Start();
	            // The reply is a new message carrying only IsCanceled and FileBytes, read from the
	            // request message after Start returns. Other request fields are not echoed back.
	            var response = new CommReportExportStartMessage();
	            response.IsCanceled = message.IsCanceled;
	            response.StartExportReportRequest = new StartExportReportRequest();
	            response.StartExportReportRequest.FileBytes = message.StartExportReportRequest.FileBytes;
	            return new ReplyMessage<CommReportExportStartMessage>(response);

	        }
	        catch (Exception ex)
	        {
	            // An ApplicationException wrapped as the inner exception is returned with its own
	            // message and stack trace. It is not logged and skips the database-existence
	            // check.
	            if (ex.InnerException != null && ex.InnerException is System.ApplicationException)
	                return new ReplyMessage<CommReportExportStartMessage>(ex.InnerException.Message,
	                    ex.InnerException.StackTrace);
	            Logger.Exception(ex);
	            var crdConnectionString = SqlSettings.CrdConnectionString;
	            if (!SqlServerObjectHelper.DatabaseExists(crdConnectionString))
	            {
	                var instanceName = SqlServerObjectHelper.ExtractServerName(crdConnectionString);
	                var databaseName = SqlServerObjectHelper.ExtractDatabaseName(crdConnectionString);

	                return new ReplyMessage<CommReportExportStartMessage>(
	                    $"Database {databaseName} is not present on server '{instanceName}'. Please check the server '{instanceName}' for more information.",
	                    ex.StackTrace);
	            }
	            return new ReplyMessage<CommReportExportStartMessage>("An error occurred while processing request on central instance", ex.StackTrace);
	        }
	    }

	    /// <summary>
	    /// Aborts the item before removing it, so a running export is told to stop even though the
	    /// dictionary no longer references it.
	    /// </summary>
	    private void AbortExport(Guid exportedReportId)
	    {
	        ExportingItem item = null;
	        if (ExportingItems.TryGetValue(exportedReportId, out item))
	        {
	            item.Abort();
	            ExportingItems.Remove(exportedReportId);
	        }
	    }

	    /// <summary>
	    /// Each call uses a fresh database manager, so the filter appended below applies only to
	    /// this lookup.
	    /// </summary>
	    private ReplyMessage<CommReportCustomDefinitionDeleteMessage> DeleteCustomDefinitionData(CommReportCustomDefinitionDeleteMessage message)
		{
			try
			{
				var dbManager = SqlSettings.CreateDatabaseManager();
				dbManager.ReportDefinitions.AppendFilter(p => p.Id, EntitySetFilterConstants.Equals, message.ReportDefinitionId);
				var customDefinition = dbManager.ReportDefinitions.FirstOrDefault();

				// A definition that does not exist is treated as already deleted, and the request
				// is still echoed back as success.
				if (customDefinition != null)
				{
					dbManager.ReportDefinitions.Remove(customDefinition);
					dbManager.Save();
				}
				return new ReplyMessage<CommReportCustomDefinitionDeleteMessage>(message);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				return new ReplyMessage<CommReportCustomDefinitionDeleteMessage>("An error occured while processing request on central instance", ex.StackTrace);
			}
		}

		private ReplyMessage<CommReportDataSourceDeleteMessage> DeleteDataSourceData(CommReportDataSourceDeleteMessage message)
		{
			try
			{
				Logger.Info("Deleting data source {0}", message.DataSourceId);
				var dbManager = SqlSettings.CreateDatabaseManager();
				dbManager.DataSources.AppendFilter(p => p.Id, EntitySetFilterConstants.Equals, message.DataSourceId);
				var dataSource = dbManager.DataSources.FirstOrDefault();
				// Proxy views are rebuilt only when a row was actually removed and saved; deleting
				// an unknown id changes nothing.
				if (dataSource != null)
				{

					dbManager.DataSources.Remove(dataSource);
					dbManager.Save();

					//recreate table valued functions so that deletes data source not showing any data
					ProxyViewGenerator.RecreateProxyViews(ManagerActor.CrdConnectionString, ManagerActor.Data.Instance.Name);

				}
				return new ReplyMessage<CommReportDataSourceDeleteMessage>(message);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				return new ReplyMessage<CommReportDataSourceDeleteMessage>("An error occured while processing request on central instance", ex.StackTrace);
			}
		}

		/// <summary>
		/// Returns only the definitions whose UserName equals the request's Username, sorted by
		/// DefinitionName and serialized to XML. No match gives the XML of an empty list.
		/// </summary>
		private ReplyMessage<CommReportCustomDefinitionsListMessage> GetCustomReportDefinitionsData(CommReportCustomDefinitionsListMessage message)
		{
			try
			{
				var dbManager = SqlSettings.CreateDatabaseManager();
				dbManager.ReportDefinitions.AppendFilter(er => er.UserName, EntitySetFilterConstants.Equals, message.Username);
				message.CustomReportDefinitionsXml = dbManager.ReportDefinitions.OrderBy(d => d.DefinitionName).ToList().ToXmlString();

				return new ReplyMessage<CommReportCustomDefinitionsListMessage>(message);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				return new ReplyMessage<CommReportCustomDefinitionsListMessage>("An error occurred while processing request on central instance", ex.StackTrace);
			}
		}

        /// <summary>
        /// Lookups come from the manager's CRD connection string instead of SqlSettings, though the
        /// constructor set both to the same value.
        /// </summary>
        private ReplyMessage<CommReportLookupsGetMessage> GetLookupsData(CommReportLookupsGetMessage message)
		{
			try
			{
				message.LookupsXml = LookupsData.GetLookupsData(ManagerActor.CrdConnectionString).ToXmlString();
				// Stamped with local server time, not UTC, when the lookups were read.
				message.LookupsLoadedOn = DateTime.Now;

				return new ReplyMessage<CommReportLookupsGetMessage>(message);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				return new ReplyMessage<CommReportLookupsGetMessage>("An error occurred while processing request on central instance", ex.StackTrace);

			}
		}

		/// <summary>
		/// Has no try/catch, so XML deserialization failures, a null PagedReportDataRequest and
		/// database errors all reach the catch in GetPagedEventData.
		/// </summary>
		private ReplyMessage<CommReportEventsListMessage> GetPagedEvents(CommReportEventsListMessage message)
		{
			// The preview runs under the requesting user's manager context from UserOptionsData.
			// Page size and page number come straight from the request.
			var reportGenerator = new ReportGeneratorPreview(message.PagedReportDataRequest.ReportDefinitionXml.FromXmlString<CustomReportDefinition>(),
				UserOptionsData.GetManagerContext(message.PagedReportDataRequest.Username), message.PagedReportDataRequest.RowsPerPage, message.PagedReportDataRequest.CurrentPage);

			message.Events = reportGenerator.Events;
			message.Changes = reportGenerator.BeforeAfterChanges;
			message.TotalCount = reportGenerator.TotalRows;
			// The page number is taken from the generator instead of echoing the requested page.
			message.ResultingPageNumber = reportGenerator.CurrentPage;

			return new ReplyMessage<CommReportEventsListMessage>(message);
		}


		private ReplyMessage<CommReportUserOptionsGetMessage> GetUserOptionsData(CommReportUserOptionsGetMessage message)
		{
			try
			{
				// Loads the stored options for this user name and returns them serialized as XML.
				var userOptionsData = UserOptionsData.Load(message.Username);
				message.UserOptionsXml = userOptionsData.ToXmlString();

				return new ReplyMessage<CommReportUserOptionsGetMessage>(message);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				return new ReplyMessage<CommReportUserOptionsGetMessage>("An error occurred while processing request on central instance", ex.StackTrace);
			}
		}

		/// <summary>
		/// Works as an upsert keyed by the Id inside the deserialized definition. With no matching
		/// row the whole deserialized entity is added.
		/// </summary>
		private ReplyMessage<CommReportCustomDefinitionSaveMessage> SaveCustomReportDefinitionsData(CommReportCustomDefinitionSaveMessage message)
		{
			try
			{
				var dbManager = SqlSettings.CreateDatabaseManager();
				var definition = message.CustomDefinitionXml.FromXmlString<ReportDefinitionEntity>();
				dbManager.ReportDefinitions.AppendFilter(p => p.Id, EntitySetFilterConstants.Equals, definition.Id);
				var customDefinition = dbManager.ReportDefinitions.FirstOrDefault();
				if (customDefinition == null)
					dbManager.ReportDefinitions.Add(definition);
				else
				{
					// For an existing row only the name and definition data are overwritten, so
					// its other columns, such as UserName, keep their stored values.
					customDefinition.DefinitionName = definition.DefinitionName;
					customDefinition.DefinitionData = definition.DefinitionData;
				}
				dbManager.Save();
				

				return new ReplyMessage<CommReportCustomDefinitionSaveMessage>(message);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				return new ReplyMessage<CommReportCustomDefinitionSaveMessage>("An error occured while processing request on central instance", ex.StackTrace);
			}
		}

		private ReplyMessage<CommReportDataSourceSaveMessage> SaveDataSourceData(CommReportDataSourceSaveMessage message)
		{
			try
			{
				Logger.Info("Updating data source {0}", message.DataSource.Name);

				//check is data source connection parameters is valid and stop if not
				var checkingConnectionTask = new SqlConnectionParameters(message.DataSource.ConnectionString).Check();
				if (!checkingConnectionTask.Result.Item1)
				{
					// A failed connection test is reported through TestStatus on an otherwise
					// successful reply, so callers must check TestStatus to see that nothing was
					// saved.
					message.TestStatus = checkingConnectionTask.Result.Item2;
					Logger.Warning("Error checking data source connection parameters: {0}", message.TestStatus);
					return new ReplyMessage<CommReportDataSourceSaveMessage>(message);
				}
				
				var dbManager = SqlSettings.CreateDatabaseManager();

				//search for datasource which has the same server name and database
				var csBuilder = new SqlConnectionParameters(message.DataSource.ConnectionString);
				// Rejects a second data source pointing at the same database. Example: stored
				// source A uses server SQL1 and database Audit. Saving source B with Audit is
				// refused when ServersAreTheSame matches the servers, and "AUDIT" or "audit" also
				// collide because the names are compared case-insensitively. Re-saving A itself
				// passes because its Id matches.
				foreach (var dataSourceEntity in dbManager.DataSources)
				{
					var dstempCsBuilder = new SqlConnectionParameters(dataSourceEntity.GetDataSourceData().ConnectionString);

					if (!Equals(dataSourceEntity.Id, message.DataSource.Id) &&
					    SqlServerName.ServersAreTheSame(dstempCsBuilder.Server, csBuilder.Server) &&
					    string.Compare(dstempCsBuilder.Database, csBuilder.Database, StringComparison.CurrentCultureIgnoreCase) == 0)
					{
						return new ReplyMessage<CommReportDataSourceSaveMessage>("Datasource already exists");
					}
				}

				// The Id filter is appended after the duplicate scan, so the loop above walks
				// every stored data source.
				dbManager.DataSources.AppendFilter(p => p.Id, EntitySetFilterConstants.Equals, message.DataSource.Id);
				var dataSource = dbManager.DataSources.FirstOrDefault();
				// A new data source runs the archive upgrade before its row is saved. An exception
				// from UpgradeArchive reaches the outer catch, and the row is not saved.
				if (dataSource == null)
				{
					dataSource = new DataSourceEntity {Id = message.DataSource.Id};
					Logger.Info("Creating new data source {0}", message.DataSource.Id);
					dbManager.DataSources.Add(dataSource);

					CrdInstaller.UpgradeArchive(message.DataSource);
				}
					
				dataSource.Name = message.DataSource.Name;
				dataSource.SetDataSourceData(message.DataSource);
				dbManager.Save();
				Logger.Info("Data source saved");

				// The data source is already saved at this point. If creating the linked server or
				// rebuilding the proxy views fails, the row stays stored but the caller receives
				// an error reply.
				try
				{
					LinkedServerManagement.CreateLinkedServerIfNeeded(message.DataSource, ManagerActor.CrdConnectionString, ManagerActor.Data.Instance.Name);
					ProxyViewGenerator.RecreateProxyViews(ManagerActor.CrdConnectionString, ManagerActor.Data.Instance.Name);
				}
				catch(Exception linkedServerEx)
				{
					Logger.Exception(linkedServerEx);

					return new ReplyMessage<CommReportDataSourceSaveMessage>("Error occurred while managing linked server and proxy views for. Data source will not be accessible.");
				}

				return new ReplyMessage<CommReportDataSourceSaveMessage>(message);

			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				return new ReplyMessage<CommReportDataSourceSaveMessage>("An error occured while processing request on central instance", ex.StackTrace);
			}
		}

		private ReplyMessage<CommReportUserOptionsSaveMessage> SaveUserOptionsData(CommReportUserOptionsSaveMessage message)
		{
			try
			{
				Logger.Info("Saving user options for {0}", message.Username);

				// The user name comes from the message, not from the XML, so the options are
				// stored under whichever user the request names.
				var userOptionsData = message.UserOptionsXml.FromXmlString<UserOptionsData>();
				userOptionsData.Save(message.Username);

				return new ReplyMessage<CommReportUserOptionsSaveMessage>(message);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				return new ReplyMessage<CommReportUserOptionsSaveMessage>("An error occured while processing request on central instance", ex.StackTrace);
			}
		}
	}
}
