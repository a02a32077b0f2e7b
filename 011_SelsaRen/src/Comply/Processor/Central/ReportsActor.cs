/*
 * Serves the central instance's reporting requests: report exports, paged event data, per-user
 * options, data sources, custom report definitions, lookups and linked-server status. Most
 * handlers pass a private worker to Invoke(..., false) and turn any exception into an error
 * ReplyMessage. Each worker also catches, logs and replies on its own. The constructor must run
 * InitReportConfig before anything else, because the reporting code and every db manager read the
 * static SqlSettings.CrdConnectionString that it sets. Running exports are held in ExportingItems
 * under their exported report id: StartExport adds them and AbortExport removes them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using SelsaRen.Comply.Crd.Api.ProxyView;
using SelsaRen.Comply.Reports;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Common.Enums;
using SelsaRen.Comply.Reports.Custom;
using SelsaRen.Comply.Reports.Exporting;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers.LinkedServer;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Reports;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.WebForms.Reports.Options;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Crd.Api.FluentApi;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor.Central
{
    /// <summary>
    /// Worker actor owned by a CentralManagerActor. ManagerActor supplies the connection string,
    /// the data folder given to exports and the instance name used for linked servers and proxy
    /// views.
    /// </summary>
    public class ReportsActor : WorkerActor<CentralManagerActor>
    {

        public ExportModel Model { get; set; }
        /// <summary>
        /// Exports being tracked, keyed by the request's ExportedReportId. A second StartExport
        /// with the same id overwrites the stored entry without calling Abort on the earlier item.
        /// </summary>
        public ConcurrentDictionary<Guid, ExportingItem> ExportingItems { get; set; }

        public DateTime LookupsLoadedOn { get; private set; }

        /// <summary>
        /// InitReportConfig runs before the dictionary is created, so the static reporting settings
        /// are in place as soon as the actor exists.
        /// </summary>
        public ReportsActor(CentralManagerActor managerActor) : base(managerActor)
        {
            InitReportConfig();
            this.ExportingItems = new ConcurrentDictionary<Guid, ExportingItem>();
        }

        /// <summary>
        /// Copies the manager's connection string into the static SqlSettings and initializes the
        /// reporting library with that string and a page size of 100. Because SqlSettings is
        /// static, a later call replaces the connection string for every user of it in the process.
        /// </summary>
        public void InitReportConfig()
        {
            SqlSettings.CrdConnectionString = ManagerActor.CrdConnectionString;

            var reportingCommonConfig = new ReportingConfiguration
            {
                ConnectionString = SqlSettings.CrdConnectionString,
                PageSize = 100
            };
            Initializer.Initialize(reportingCommonConfig);
        }

        #region Messages handling

        /// <summary>
        /// Starts an export on the calling thread, not through Invoke. On success the reply carries
        /// only the request's IsCanceled flag. On failure the reply text depends on the exception:
        /// an inner ApplicationException is passed through as is, a missing database gets a named
        /// message, and anything else gets a generic one.
        /// </summary>
        internal ReplyMessage<CommReportExportStartMessage> StartExport(CommReportExportStartMessage message)
        {
            // The item is stored before Start runs, so it stays in ExportingItems even if Start
            // throws, and AbortExport can still find it.
            this.ExportingItems[message.StartExportReportRequest.ExportedReportId] = new ExportingItem(message, ManagerActor.Data.Folder);

            try
            {
                this.ExportingItems[message.StartExportReportRequest.ExportedReportId].Start();
                return new ReplyMessage<CommReportExportStartMessage>(new CommReportExportStartMessage
                {
                    IsCanceled = message.IsCanceled, 
                });
            }
            catch (Exception exc)
            {
                // An ApplicationException wrapped as the inner exception is returned as the
                // reply's message and stack trace without being logged.
                if (exc.InnerException != null && exc.InnerException is ApplicationException)
                {
                    return new ReplyMessage<CommReportExportStartMessage>(exc.InnerException.Message, exc.InnerException.StackTrace);
                }

                LogHelper.Log(exc);

                string connectionString = SelsaRen.Comply.Reports.SqlSettings.CrdConnectionString;
                // Only after logging does this check whether the database named in the connection
                // string exists on its server, so that a missing database gets a specific message
                // instead of the generic one.
                if (!SqlServerObjectHelper.DatabaseExists(connectionString, null, StringComparison.CurrentCultureIgnoreCase))
                {
                    var serverName = SqlServerObjectHelper.ExtractServerName(connectionString);
                    var databaseName = SqlServerObjectHelper.ExtractDatabaseName(connectionString);

                    // Both the text and the server hint use placeholder {1}, so the server name
                    // appears twice. For example, database "X" on server "S" yields: Database X is
                    // not present on server 'S'. Please check the server 'S' for more information.
                    return new ReplyMessage<CommReportExportStartMessage>(string.Format("Database {0} is not present on server '{1}'. Please check the server '{1}' for more information.", databaseName, serverName), exc.StackTrace);
                }

                return new ReplyMessage<CommReportExportStartMessage>("An error occured while processing request on central instance", exc.StackTrace);
            }
        }

        /// <summary>
        /// Runs on the calling thread. An unknown id is not an error: AbortExport does nothing and
        /// the original message is echoed back as success.
        /// </summary>
        internal ReplyMessage<CommReportExportRemoveMessage> RemoveExportedReport(CommReportExportRemoveMessage message)
        {
            try
            {
                AbortExport(message.ExportedReportId, message.Username);
                return new ReplyMessage<CommReportExportRemoveMessage>(message);
            }
            catch (Exception exc)
            {
                LogHelper.Log(exc);

                return new ReplyMessage<CommReportExportRemoveMessage>("An error occured while processing request on central instance", exc.StackTrace);
            }
        }

        /// <summary>
        /// Looks up the export by id, aborts it and then stops tracking it. Abort runs before
        /// removal, so if Abort throws, the entry stays in the dictionary and the caller gets an
        /// error reply.
        /// </summary>
        private void AbortExport(Guid exportedReportId, string username)
        {
            ExportingItem currentItem = null;

            if (this.ExportingItems.TryGetValue(exportedReportId, out currentItem))
            {
                currentItem.Abort();
                Helper.Remove(this.ExportingItems, exportedReportId);
            }
        }

        /// <summary>
        /// Wraps GetPagedEvents in Invoke. On any exception it logs and then replies in the same
        /// way StartExport does, with a specific message when the database is missing and a generic
        /// one otherwise.
        /// </summary>
        internal Task<ReplyMessage<CommReportEventsListMessage>> GetPagedEventData(CommReportEventsListMessage message)
        {
            return Invoke(() =>
                {
                    try
                    {
                        return GetPagedEvents(message);
                    }
                    catch (Exception exc)
                    {
                        LogHelper.Log(exc, "Error getting report data");

                        var connectionString = SqlSettings.CrdConnectionString;
                        if (!SqlServerObjectHelper.DatabaseExists(connectionString, null, StringComparison.CurrentCultureIgnoreCase))
                        {
                            var serverName = SqlServerObjectHelper.ExtractServerName(connectionString);
                            var databaseName = SqlServerObjectHelper.ExtractDatabaseName(connectionString);

                            return new ReplyMessage<CommReportEventsListMessage>($"Database {databaseName} is not present on server '{serverName}'. Please check the server '{serverName}' for more information.", exc.StackTrace);
                        }

                        return new ReplyMessage<CommReportEventsListMessage>("An error occured while processing request on central instance", exc.StackTrace);
                    }
                }, false);
        }

        /// <summary>
        /// Builds either a custom or a common report from the request's definition XML, depending
        /// on IsCustom. It applies the requested page, loads events and then before/after changes,
        /// and writes them into the incoming message. If the page is empty,
        /// ProtectAgainstEmptyPages reloads the last page. The same message object is mutated and
        /// returned inside the reply.
        /// </summary>
        private ReplyMessage<CommReportEventsListMessage> GetPagedEvents(CommReportEventsListMessage message)
        {
            if (message.PagedReportDataRequest.IsCustom)
            {
                // Custom requests deserialize to CustomReportDefinition. Common requests below use
                // CommonDefinition, so the XML must match the IsCustom flag or deserialization
                // fails.
                var definition = Serialization.FromXmlString<CustomReportDefinition>(message.PagedReportDataRequest.ReportDefinitionXml);

                // The report runs with the manager context of the requesting user. The custom
                // report is given a new Pager here, whereas the common report's Pager is used as
                // the model provides it.
                var customReport = new CustomReport(
                    SqlSettings.CrdConnectionString,
                    definition, 
                    false, 
                    UserOptionsData.GetManagerContext(message.PagedReportDataRequest.Username)) { Pager = new Pager() };

                // Page size and page number must be set before Load so that Load fetches only that
                // page's rows.
                customReport.Pager.RowsPerPage = message.PagedReportDataRequest.RowsPerPage;
                customReport.Pager.CurrentPage = message.PagedReportDataRequest.CurrentPage;

                // Events are loaded before the before/after changes, and both views are read only
                // after both loads.
                customReport.Load();
                customReport.LoadBeforeAfterChanges();

                //Filling result
                message.Events = customReport.Manager.EventsView.ToList();
                message.Changes = customReport.Manager.BeforeAfterChangesView.ToList();
                // TotalCount is the full row count across all pages, not the number of rows on
                // this page.
                message.TotalCount = customReport.GetTotalRows();
                message.ResultingPageNumber = customReport.Pager.CurrentPage;

                // Only the custom report is passed. A null common report sends
                // ProtectAgainstEmptyPages down its custom branch.
                ProtectAgainstEmptyPages(message, null, customReport);
            }
            else
            {
                var definition = Serialization.FromXmlString<CommonDefinition>(message.PagedReportDataRequest.ReportDefinitionXml);

                //hack to separate two datagroups
                definition.VisibleOperations = definition.VisibleOperations;
                definition.SelectedOperations = definition.SelectedOperations;

                // The first Operation parameter, if the definition has one, gets the definition's
                // selected operations. A definition with no Operation parameter skips this step.
                var param = definition.Parameters.FirstOrDefault(p => p.ParameterType == ParameterType.Operation);

                if (param != null)
                {
                    param.SelectedOperations = definition.SelectedOperations;
                }

                var commonReport = new CommonReportModel(
                    SqlSettings.CrdConnectionString,
                    definition, 
                    false,
                    UserOptionsData.GetManagerContext(message.PagedReportDataRequest.Username));

                // As in the custom branch, the pager is set before Load so that only the requested
                // page is fetched.
                commonReport.Pager.RowsPerPage = message.PagedReportDataRequest.RowsPerPage;
                commonReport.Pager.CurrentPage = message.PagedReportDataRequest.CurrentPage;

                commonReport.Load();
                commonReport.LoadBeforeAfterChanges();

                //Filling result
                message.Events = commonReport.Manager.EventsView.ToList();
                message.Changes = commonReport.Manager.BeforeAfterChangesView.ToList();
                message.TotalCount = commonReport.GetTotalRows();
                message.ResultingPageNumber = commonReport.Pager.CurrentPage;

                // Only the common report is passed, so ProtectAgainstEmptyPages takes its common
                // branch.
                ProtectAgainstEmptyPages(message, commonReport, null);
            }

            return new ReplyMessage<CommReportEventsListMessage>(message);
        }

        /// <summary>
        /// If report page has 0 items - load last page with data instead
        /// </summary>
        /// <param name="message"></param>
        /// <param name="commonReport"></param>
        /// <param name="customReport"></param>
        private void ProtectAgainstEmptyPages(CommReportEventsListMessage message, CommonReportModel commonReport, CustomReport customReport)
        {
            // Acts only when the requested page came back empty, for example when the page number
            // is past the end after rows were removed. Exactly one of the two reports is expected
            // to be non-null, and a null commonReport sends control to the custom branch.
            if (message.Events.Count == 0)
            {
                if (commonReport != null)
                {
                    // The pager's TotalRows must be set before GoToLastPage so that it can work
                    // out which page is last. For example, 250 rows at 100 per page lead to the
                    // page holding rows 201 to 250.
                    var rows = commonReport.GetTotalRows();
                    commonReport.Pager.TotalRows = rows;

                    // After moving to the last page, both the events and the changes are reloaded
                    // so that the message reflects the new page. If there are zero rows in total,
                    // the reload can still return no events.
                    commonReport.Pager.GoToLastPage();
                    commonReport.Load();
                    commonReport.LoadBeforeAfterChanges();

                    //Filling result
                    message.Events = commonReport.Manager.EventsView.ToList();
                    message.Changes = commonReport.Manager.BeforeAfterChangesView.ToList();
                    // ResultingPageNumber tells the caller which page was actually returned, since
                    // it may differ from the page requested.
                    message.TotalCount = rows;
                    message.ResultingPageNumber = commonReport.Pager.CurrentPage;
                }
                else
                {
                    // The row count is read once for TotalCount and once more for the pager, so
                    // both calls hit the report separately.
                    var rows = customReport.GetTotalRows();

                    customReport.Pager.TotalRows = customReport.GetTotalRows();
                    // Works the same way as the common branch: TotalRows is set, the pager moves
                    // to the last page and the report is reloaded.
                    customReport.Pager.GoToLastPage();

                    customReport.Load();
                    customReport.LoadBeforeAfterChanges();

                    //Filling result
                    message.Events = customReport.Manager.EventsView.ToList();
                    message.Changes = customReport.Manager.BeforeAfterChangesView.ToList();
                    message.TotalCount = rows;
                    message.ResultingPageNumber = customReport.Pager.CurrentPage;
                }
            }
        }

        /// <summary>
        /// Wraps GetUserOptionsData in Invoke and turns any exception that escapes it into an error
        /// reply built from the exception's message.
        /// </summary>
        internal Task<ReplyMessage<CommReportUserOptionsGetMessage>> GetUserOptions(CommReportUserOptionsGetMessage message)
        {
            return Invoke(() =>
                {
                    try
                    {
                        return GetUserOptionsData(message);
                    }
                    catch (Exception exc)
                    {
                        LogHelper.Log(exc, "Error getting user options");

                        return new ReplyMessage<CommReportUserOptionsGetMessage>(
                            "Error getting user options.".FormatAuto(exc.Message), 
                            exc.StackTrace);
                    }
                }, false);
        }

        /// <summary>
        /// Loads the stored options for message.Username and returns them serialized as XML inside
        /// the echoed message.
        /// </summary>
        private ReplyMessage<CommReportUserOptionsGetMessage> GetUserOptionsData(CommReportUserOptionsGetMessage message)
        {
            try
            {
                message.UserOptionsXml = Serialization.ToXmlString(UserOptionsData.Load(message.Username));

                return new ReplyMessage<CommReportUserOptionsGetMessage>(message);
            }
            catch (Exception exc)
            {
                LogHelper.Log(exc);

                return new ReplyMessage<CommReportUserOptionsGetMessage>("An error occured while processing request on central instance", exc.StackTrace);
            }
        }

        /// <summary>
        /// Wraps SaveUserOptionsData in Invoke. The log line includes the username, so a failure
        /// can be traced to the user whose options were being saved.
        /// </summary>
        internal Task<ReplyMessage<CommReportUserOptionsSaveMessage>> SaveUserOptions(CommReportUserOptionsSaveMessage message)
        {
            return Invoke(() =>
                {
                    try
                    {
                        return SaveUserOptionsData(message);
                    }
                    catch (Exception exc)
                    {
                        LogHelper.Log(exc, "Error saving user options for", message.Username);

                        return new ReplyMessage<CommReportUserOptionsSaveMessage>(
                            "Error saving user options.".FormatAuto(exc.Message), 
                            exc.StackTrace);
                    }
                }, false);
        }

        /// <summary>
        /// Deserializes the options XML and stores it under message.Username, not under any name
        /// the XML might contain. A malformed XML string throws inside the try and yields the
        /// generic error reply.
        /// </summary>
        private ReplyMessage<CommReportUserOptionsSaveMessage> SaveUserOptionsData(CommReportUserOptionsSaveMessage message)
        {
            try
            {
                LogHelper.Log("Saving user options for", message.Username);
                var userOptionsData = Serialization.FromXmlString<UserOptionsData>(message.UserOptionsXml);
                userOptionsData.Save(message.Username);
                LogHelper.Log("User options saved", message.Username);

                return new ReplyMessage<CommReportUserOptionsSaveMessage>(message);
            }
            catch (Exception exc)
            {
                LogHelper.Log(exc);

                return new ReplyMessage<CommReportUserOptionsSaveMessage>("An error occured while processing request on central instance", exc.StackTrace);
            }
        }

        /// <summary>
        /// Wraps SaveDataSourceData in Invoke and turns any exception that escapes it into an error
        /// reply.
        /// </summary>
        internal Task<ReplyMessage<CommReportDataSourceSaveMessage>> SaveDataSource(CommReportDataSourceSaveMessage message)
        {
            return Invoke(() =>
            {
                try
                {
                    return SaveDataSourceData(message);
                }
                catch (Exception exc)
                {
                    LogHelper.Log(exc, "Error saving data source");

                    return new ReplyMessage<CommReportDataSourceSaveMessage>(
                        "Error saving data source.".FormatAuto(exc.Message),
                        exc.StackTrace);
                }
            }, false);
        }

        /// <summary>
        /// Saves a data source in steps. First it tests the connection parameters. Then it inserts
        /// the data source or updates it by Id, creating archive objects only for a new one, and
        /// saves. Finally it creates the linked server if needed and rebuilds the proxy views. A
        /// failed connection test stops before any database change.
        /// </summary>
        private ReplyMessage<CommReportDataSourceSaveMessage> SaveDataSourceData(CommReportDataSourceSaveMessage message)
        {
            try
            {
                LogHelper.Log("Updating data source", message.DataSource.Name);

                var sqlConnectionParameters = new Shared.SqlConnectionParameters(message.DataSource.ConnectionString);
                // The check is awaited synchronously through Result. Item1 is the pass/fail flag
                // and Item2 the status text.
                var checkConfigTask = sqlConnectionParameters.Check();
                if (!checkConfigTask.Result.Item1)
                {
                    // A failed check still returns a normal (non-error) reply, so the caller must
                    // read TestStatus to learn that nothing was saved.
                    message.TestStatus = checkConfigTask.Result.Item2;

                    LogHelper.Warn("Error checking data source connection parameters:", message.TestStatus);

                    return new ReplyMessage<CommReportDataSourceSaveMessage>(message);
                }

                var dbManager = SqlSettings.GetNewDbManager();

                // Filters the data source set to the incoming Id. FirstOrDefault then returns
                // either the existing row or null.
                dbManager.DataSources.AppendFilter(p => p.Id, EntitySetFilterConstants.Equal, message.DataSource.Id);
                var dataSource = dbManager.DataSources.FirstOrDefault();

                // A data source not yet stored is added, and its archive objects are upgraded
                // before dbManager.Save runs.
                if (dataSource == null)
                {
                    /* Not in CRD, create new */
                    dataSource = new DataSourceEntity {Id = message.DataSource.Id};

                    LogHelper.Log("Creating new data source", message.DataSource.Id);
                    dbManager.DataSources.Add(dataSource);
                    /* Create archive objects for datasource */
                    CrdInstaller.UpgradeArchive(message.DataSource);
                }

                // Name and the remaining data source fields are applied to both new and existing
                // rows before the single Save.
                dataSource.Name = message.DataSource.Name;

                dataSource.SetDataSourceData(message.DataSource);

                dbManager.Save();

                LogHelper.Log("Data source saved");

                // By this point the data source is already saved. A failure here returns an error
                // reply with no stack trace, but the saved row is not rolled back.
                try
                {
                    // The linked server is created first so that the proxy views rebuilt next can
                    // refer to it.
                    LinkedServerManagement.CreateLinkedServerIfNeeded(message.DataSource, ManagerActor.CrdConnectionString, ManagerActor.Data.Instance.Name);
                    /* Create proxy views for central instance */
                    ProxyViewGenerator.RecreateProxyViews(ManagerActor.CrdConnectionString, ManagerActor.Data.Instance.Name);
                }
                catch (Exception exc)
                {
                    LogHelper.Log(exc, "Error occurred while managing linked server and proxy views for", sqlConnectionParameters.Server);

                    return new ReplyMessage<CommReportDataSourceSaveMessage>(
                        "Error occurred while managing linked server and proxy views for. Data source will not be accessible.",
                        null);
                }

                return new ReplyMessage<CommReportDataSourceSaveMessage>(message);
            }
            catch (Exception exc)
            {
                LogHelper.Log(exc);
                return new ReplyMessage<CommReportDataSourceSaveMessage>("An error occured while processing request on central instance", exc.StackTrace);
            }
        }

        /// <summary>
        /// Wraps DeleteDataSourceData in Invoke and turns any exception that escapes it into an
        /// error reply.
        /// </summary>
        internal Task<ReplyMessage<CommReportDataSourceDeleteMessage>> DeleteDataSource(CommReportDataSourceDeleteMessage message)
        {
            return Invoke(() =>
            {
                try
                {
                    return DeleteDataSourceData(message);
                }
                catch (Exception exc)
                {
                    LogHelper.Log(exc, "Error deleting data source");

                    return new ReplyMessage<CommReportDataSourceDeleteMessage>(
                        "Error deleting data source.".FormatAuto(exc.Message),
                        exc.StackTrace);
                }
            }, false);
        }

        /// <summary>
        /// Deletes the data source with the given Id. If no row matches, nothing changes and the
        /// message is echoed back as success.
        /// </summary>
        private ReplyMessage<CommReportDataSourceDeleteMessage> DeleteDataSourceData(CommReportDataSourceDeleteMessage message)
        {
            try
            {
                LogHelper.Log("Deleting data source", message.DataSourceId);

                var dbManager = SqlSettings.GetNewDbManager();

                dbManager.DataSources.AppendFilter(p => p.Id, EntitySetFilterConstants.Equal, message.DataSourceId);
                var dataSource = dbManager.DataSources.FirstOrDefault();
                if (dataSource != null)
                {
                    dbManager.DataSources.Remove(dataSource);
                    // The proxy views are rebuilt only after the removal is saved, so that the
                    // rebuilt views no longer include the deleted data source.
                    dbManager.Save();

                    /* Remove proxy views for archive */
                    ProxyViewGenerator.RecreateProxyViews(ManagerActor.CrdConnectionString, ManagerActor.Data.Instance.Name);
                }

                return new ReplyMessage<CommReportDataSourceDeleteMessage>(message);
            }
            catch (Exception exc)
            {
                LogHelper.Log(exc);
                return new ReplyMessage<CommReportDataSourceDeleteMessage>("An error occured while processing request on central instance", exc.StackTrace);
            }
        }

        /// <summary>
        /// Wraps GetCustomReportDefinitionsData in Invoke and turns any exception that escapes it
        /// into an error reply.
        /// </summary>
        internal Task<ReplyMessage<CommReportCustomDefinitionsListMessage>> GetCustomReportDefinitions(CommReportCustomDefinitionsListMessage message)
        {
            return Invoke(() =>
                {
                    try
                    {
                        return GetCustomReportDefinitionsData(message);
                    }
                    catch (Exception exc)
                    {
                        LogHelper.Log(exc, "Error getting custom report definitions");

                        return new ReplyMessage<CommReportCustomDefinitionsListMessage>(
                            "Error getting custom report definitions.".FormatAuto(exc.Message),
                            exc.StackTrace);
                    }
                }, false);
        }

        /// <summary>
        /// Returns only the definitions whose UserName equals the requesting user, sorted by
        /// DefinitionName and serialized as one XML list. A user with no definitions gets an empty
        /// list.
        /// </summary>
        private ReplyMessage<CommReportCustomDefinitionsListMessage> GetCustomReportDefinitionsData(CommReportCustomDefinitionsListMessage message)
        {
            try
            {
                var dbManager = SqlSettings.GetNewDbManager();

                dbManager.ReportDefinitions.AppendFilter(er => er.UserName, EntitySetFilterConstants.Equal, message.Username);

                message.CustomReportDefinitionsXml = Serialization.ToXmlString(dbManager.ReportDefinitions.OrderBy(d => d.DefinitionName).ToList());

                return new ReplyMessage<CommReportCustomDefinitionsListMessage>(message);
            }
            catch (Exception exc)
            {
                LogHelper.Log(exc);

                return new ReplyMessage<CommReportCustomDefinitionsListMessage>("An error occured while processing request on central instance", exc.StackTrace);
            }
        }

        /// <summary>
        /// Wraps SaveCustomReportDefinitionsData in Invoke and turns any exception that escapes it
        /// into an error reply.
        /// </summary>
        internal Task<ReplyMessage<CommReportCustomDefinitionSaveMessage>> SaveCustomDefinition(CommReportCustomDefinitionSaveMessage message)
        {
            return Invoke(() =>
                {
                    try
                    {
                        return SaveCustomReportDefinitionsData(message);
                    }
                    catch (Exception exc)
                    {
                        LogHelper.Log(exc, "Error saving custom report definition");

                        return new ReplyMessage<CommReportCustomDefinitionSaveMessage>(
                            "Error saving custom report definition.".FormatAuto(exc.Message), 
                            exc.StackTrace);
                    }
                }, false);
        }

        /// <summary>
        /// Inserts or updates a definition by the Id carried in the XML. For an existing row only
        /// DefinitionName and DefinitionData are copied, so other incoming fields, such as
        /// UserName, leave the stored row unchanged.
        /// </summary>
        private ReplyMessage<CommReportCustomDefinitionSaveMessage> SaveCustomReportDefinitionsData(CommReportCustomDefinitionSaveMessage message)
        {
            try
            {
                var dbManager = SqlSettings.GetNewDbManager();
                var newDefinition = Serialization.FromXmlString<ReportDefinitionEntity>(message.CustomDefinitionXml);

                dbManager.ReportDefinitions.AppendFilter(p => p.Id, EntitySetFilterConstants.Equal, newDefinition.Id);
                var definition = dbManager.ReportDefinitions.FirstOrDefault();
                if (definition == null)
                {
                    dbManager.ReportDefinitions.Add(newDefinition);
                }
                else
                {
                    definition.DefinitionName = newDefinition.DefinitionName;
                    definition.DefinitionData = newDefinition.DefinitionData;
                }

                // A single Save commits either the insert or the update.
                dbManager.Save();

                return new ReplyMessage<CommReportCustomDefinitionSaveMessage>(message);
            }
            catch (Exception exc)
            {
                LogHelper.Log(exc);

                return new ReplyMessage<CommReportCustomDefinitionSaveMessage>("An error occured while processing request on central instance", exc.StackTrace);
            }
        }

        /// <summary>
        /// Wraps DeleteCustomDefinitionData in Invoke and turns any exception that escapes it into
        /// an error reply.
        /// </summary>
        internal Task<ReplyMessage<CommReportCustomDefinitionDeleteMessage>> DeleteCustomDefinition(CommReportCustomDefinitionDeleteMessage message)
        {
            return Invoke(() =>
                {
                    try
                    {
                        return DeleteCustomDefinitionData(message);
                    }
                    catch (Exception exc)
                    {
                        LogHelper.Log(exc, "Error deleting custom report definition");

                        return new ReplyMessage<CommReportCustomDefinitionDeleteMessage>(
                            "Error deleting custom report definitions".FormatAuto(exc.Message),
                            exc.StackTrace);
                    }
                }, false);
        }

        /// <summary>
        /// Deletes a definition by Id. If no row matches, nothing is saved and the message is
        /// echoed back as success.
        /// </summary>
        private ReplyMessage<CommReportCustomDefinitionDeleteMessage> DeleteCustomDefinitionData(CommReportCustomDefinitionDeleteMessage message)
        {
            try
            {
                var dbManager = SqlSettings.GetNewDbManager();
                dbManager.ReportDefinitions.AppendFilter(p => p.Id, EntitySetFilterConstants.Equal, message.ReportDefinitionId);
                var definition = dbManager.ReportDefinitions.FirstOrDefault();
                if (definition != null)
                {
                    dbManager.ReportDefinitions.Remove(definition);
                    dbManager.Save();
                }

                return new ReplyMessage<CommReportCustomDefinitionDeleteMessage>(message);
            }
            catch (Exception exc)
            {
                LogHelper.Log(exc);

                return new ReplyMessage<CommReportCustomDefinitionDeleteMessage>("An error occured while processing request on central instance", exc.StackTrace);
            }
        }

        /// <summary>
        /// Wraps GetLookupsData in Invoke. On failure it first checks whether the database exists,
        /// as StartExport does, and otherwise replies with a lookups error message.
        /// </summary>
        internal Task<ReplyMessage<CommReportLookupsGetMessage>> GetLookups(CommReportLookupsGetMessage message)
        {
            return Invoke(() =>
                {
                    try
                    {
                        return GetLookupsData(message);
                    }
                    catch (Exception exc) {
                        LogHelper.Log(exc, "Error loading lookups");

                        string connectionString = SqlSettings.CrdConnectionString;
                        if (!SqlServerObjectHelper.DatabaseExists(connectionString, null, StringComparison.CurrentCultureIgnoreCase))
                        {
                            var serverName = SqlServerObjectHelper.ExtractServerName(connectionString);
                            var databaseName = SqlServerObjectHelper.ExtractDatabaseName(connectionString);

                            return new ReplyMessage<CommReportLookupsGetMessage>(string.Format("Database {0} is not present on server '{1}'. Please check the server '{1}' for more information.", databaseName, serverName), exc.StackTrace);
                        }

                        return new ReplyMessage<CommReportLookupsGetMessage>(
                            "Error loading lookups.".FormatAuto(exc.Message),
                            exc.StackTrace);
                    }
                }, false);
        }

        /// <summary>
        /// Loads the lookups through the manager's connection string and returns them as XML.
        /// </summary>
        private ReplyMessage<CommReportLookupsGetMessage> GetLookupsData(CommReportLookupsGetMessage message)
        {
            try
            {
                var lookupsData = LookupsData.GetLookupsData(ManagerActor.CrdConnectionString);

                message.LookupsXml = Serialization.ToXmlString(lookupsData);

                // The load time is taken from the local clock and is set only on the reply
                // message, not on this actor's LookupsLoadedOn property.
                message.LookupsLoadedOn = DateTime.Now;

                return new ReplyMessage<CommReportLookupsGetMessage>(message);
            }
            catch (Exception exc)
            {
                LogHelper.Log(exc);

                return new ReplyMessage<CommReportLookupsGetMessage>("An error occured while processing request on central instance", exc.StackTrace);
            }
        }

        /// <summary>
        /// Checks whether a linked server exists for the instance's AccessName. Unlike the other
        /// handlers, it does not log a failure and passes the exception itself to the reply.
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
                    catch (Exception exc)
                    {
                        return new ReplyMessage<CommGetLinkedServerStatus>(exc);
                    }
                }, false);
        }

        #endregion

    }
}
