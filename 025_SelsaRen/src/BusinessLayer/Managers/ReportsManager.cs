/*
 * Serves the report screens and the report scheduler. It lists report categories with their
 * reports, rewrites old custom reports into the current model, and supplies the servers, devices,
 * databases, metrics and filter choices that reports are built from. A run goes through
 * PrepareReport, which takes the stored report XML, puts the user's parameters into it, may add a
 * details table, and then registers the data-access callbacks with ReportGenerator. After that the
 * report can be rendered, exported to PDF or sent by email. Custom reports and schedules are saved
 * through Invoke, and ScheduleReports sends every schedule that is due in a given time window.
 */
using SelsaRen.BusinessLayer.Consts;
using SelsaRen.BusinessLayer.Helpers;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Web.Model.PresentationModel.Metrics;
using SelsaRen.Monitor.Web.Model.PresentationModel.Reports;
using SelsaRen.Monitor.Web.Model.PresentationModel.Reports.CustomReportModels;
using CustomReportModel = SelsaRen.Monitor.Web.Model.PresentationModel.Reports.CustomReportModels.CustomReportModel;
using SelsaRen.Monitor.Web.Model.PresentationModel.Reports.CustomReportModels.OldCustomReportModels;
using SelsaRen.Monitor.Web.Model.PresentationModel.Server;
using SelsaRen.Monitor.Web.Model.PresentationModel.Values;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Reporting.InputOutput;
using SelsaRen.Monitor.Reporting.Model;
using SelsaRen.Monitor.Reporting.Model.ReportParams;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;
using SelsaRen.Monitor.Shared.Properties;
using DeviceType = SelsaRen.Monitor.Shared.Classes.MonitorDeviceType;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using static SelsaRen.Monitor.Communication.Communication;

namespace SelsaRen.BusinessLayer.Managers
{
    /// <summary>
    /// Has no fields of its own. Each call reads current data through Invoke or MonitorCache, so
    /// results show the store as it is when the call is made.
    /// </summary>
    public class ReportsManager : IReportsManager
    {
        /// <summary>
        /// Builds a two-level tree: category nodes that cannot be clicked, each holding its reports
        /// as clickable items sorted by name. Any exception is logged and an empty list is
        /// returned, so the caller sees the same result as when there are no reports.
        /// </summary>
        public List<ReportsItem> GetAllReports()
        {
            try
            {
                // Both lists are materialized so the grouping query below works over in-memory
                // lists and does not fetch again for each category.
                List<MonitorReportCategory> allCategories = Invoke.GetAllReportCategories().ToList();

                List<MonitorReport> allReports = Invoke.GetAllReports().ToList();

                // Only reports that still carry JsonMetadata take the old format; each readable one is
                // rewritten and saved through AddOrUpdateCustomReport before the list is grouped.
                // The grouped items are built from the reports fetched above, so they do not
                // reflect this rewrite.
                ConvertOldCustomReports(allReports.Where(r => r.JsonMetadata != null));

                // A report whose CategoryId matches no category is left out. CanBeDeleted is true
                // only for reports in the custom category, and each Has flag is true when the
                // report's Id is in the matching PublicConsts set. Each OrderBy or ThenBy key is a
                // bool, and false sorts before true, so the category whose Id equals the key comes
                // first. The result is Custom, Top10, Summary, Alerts, Statistics,
                // TimeSliceComparison, Performance, Indexes, then all other categories by Id.
                List<ReportsItem> groupedReports =
                    allCategories.Select(a => new { category = a, allReports = allReports.Where(r => r.CategoryId == a.Id).OrderBy(r => r.Name) })
                    .Select(a => new { a.category, items = a.allReports
                    .Select(report => new ReportsItem()
                    {
                        Id = report.Id,
                        Name = report.Name,
                        FilterOptions = (FilterOptions)report.FilterOptions,
                        IsTemplate = report.IsTemplate,
                        CanBeClicked = true,
                        CanBeDeleted = PublicConsts.CustomReportId == a.category.Id,
                        HasWaitType = PublicConsts.ContainsWaitType.Contains(report.Id),
                        HasAlertSeverity = PublicConsts.ContainsAlertSeverity.Contains(report.Id),
                        HasAlertState = PublicConsts.ContainsAlertState.Contains(report.Id),
                        HasFragmentation = PublicConsts.ContainsFragmentation.Contains(report.Id),
                        HasMetrics = PublicConsts.ContainsMetrics.Contains(report.Id),
                        HasTimePeriods = PublicConsts.ContainsTimePeriods.Contains(report.Id),
                    }).ToList() })
                    .Select(a => new ReportsItem()
                    {
                        Id = a.category.Id,
                        Name = a.category.Name,
                        CanBeClicked = false,
                        Items = a.items,
                    })
                    .OrderBy(i => i.Id != ReportCategoriesGuids.Custom)
                    .ThenBy(i => i.Id != ReportCategoriesGuids.Top10)
                    .ThenBy(i => i.Id != ReportCategoriesGuids.Summary)
                    .ThenBy(i => i.Id != ReportCategoriesGuids.Alerts)
                    .ThenBy(i => i.Id != ReportCategoriesGuids.Statistics)
                    .ThenBy(i => i.Id != ReportCategoriesGuids.TimeSliceComparison)
                    .ThenBy(i => i.Id != ReportCategoriesGuids.Performance)
                    .ThenBy(i => i.Id != ReportCategoriesGuids.Indexes)
                    .ThenBy(i => i.Id).ToList();

                // Only category nodes have CanBeClicked false, so this removes categories that
                // ended up with no reports. An empty category never reaches the caller.
                if (groupedReports.Any(i => !i.CanBeClicked && !i.Items.Any()))
                {
                    groupedReports.RemoveAll(i => !i.CanBeClicked && !i.Items.Any());
                }

                return groupedReports;
            }
            catch (Exception e)
            {
                // Only the exception message is logged, not the stack trace.
                Logger.Error("Error while getting all reports: {0}", e.Message);
                return new List<ReportsItem>();
            }
        }

        /// <summary>
        /// Converts old custom reports to new from version <= 2019.1
        /// </summary>
        private void ConvertOldCustomReports(IEnumerable<MonitorReport> oldCustomReports)
        {
            // Each old report keeps its Id, Name and CategoryId, so the save replaces it rather
            // than adding a copy. A report whose JSON cannot be deserialized is logged and skipped,
            // and the conversion goes on with the reports after it.
            foreach (MonitorReport oldReport in oldCustomReports)
            {
                // Declared outside the try so it can be used after it. The catch ends with
                // continue, so the code below runs only when deserialization succeeded.
                OldCustomReportModel oldReportModel;
                try
                {
                    oldReportModel = JsonConvert.DeserializeObject<OldCustomReportModel>(oldReport.JsonMetadata);
                }
                catch (JsonException e)
                {
                    Logger.Error("Error while reading old custom report {0}: {1}", oldReport.Id, e.Message);
                    continue;
                }

                // Every converted report becomes a template with ReportDetails on, whatever the
                // old data said. Its filter comes from the old model's ResolvedReportType.
                CustomReportModel newReportModel = new CustomReportModel()
                {
                    Id = oldReportModel.Id,
                    Name = oldReportModel.Name,
                    FilterOptions = oldReportModel.ResolvedReportType,
                    IsTemplate = true,
                    ReportDetails = true,
                    Items = GenerateCustomReportItems(oldReportModel.ListContent)
                };
                // The XML data is built before serializing, as AddCustomReport also does, so the
                // saved metadata includes it.
                newReportModel.GenerateXmlData();
                string newReport = CustomReportModelExporter.Serialize(newReportModel);
                // FilterOptions is saved as the int value of the same ResolvedReportType put in
                // the model, so the stored record and the metadata agree.
                Invoke.AddOrUpdateCustomReport(new MonitorReport()
                {
                    Id = oldReport.Id,
                    Name = oldReport.Name,
                    CategoryId = oldReport.CategoryId,
                    Metadata = newReport,
                    FilterOptions = (int)oldReportModel.ResolvedReportType,
                    IsTemplate = true
                });
            }
        }

        /// <summary>
        /// Turns each old item into one new item for each measurement group its metrics fall in.
        /// For example, an old item whose metrics belong to two groups yields two items, each with
        /// only that group's resources, the same ShowAs and report type, Id 0 and an empty source
        /// selection. An old item with no metrics found in the catalog yields no items.
        /// </summary>
        private List<CustomReportItemModel> GenerateCustomReportItems(List<OldCustomReportItemModel> listContent)
        {
            List<CustomReportItemModel> res = new List<CustomReportItemModel>();
            foreach (OldCustomReportItemModel item in listContent)
            {
                // resources is a List, and categories is a lazy projection of it that is
                // enumerated again for each Contains check below.
                var resources = GenerateResourcesFromOldItem(item.Metrics);
                var categories = resources.Select(r => r.CategoryId);
                // Enum.GetValues returns the values sorted by their underlying numbers, so new
                // items follow enum order, not the order of the old metrics. A CategoryId that
                // matches no MeasurementGroup value produces no item.
                foreach (var category in ((MeasurementGroup[])Enum.GetValues(typeof(MeasurementGroup))).Where(c => categories.Contains((int)c)))
                {
                    CustomReportResourceCategoryModel resourceCategory = new CustomReportResourceCategoryModel()
                    {
                        Id = (int)category,
                        Name = EnumHelper.GetEnumDescription(category),
                        IsSingleResource = PublicConsts.SingleResourceCategories.Contains((int)category),
                        IsSingleSource = PublicConsts.SingleInstanceCategories.Contains((int)category)
                    };
                    res.Add(new CustomReportItemModel
                    {
                        Id = 0,
                        ShowAsType = item.ResolvedShowAs,
                        ReportType = item.ResolvedReprotType,
                        ResourcesCategory = resourceCategory,
                        Resources = resources.Where(r => r.CategoryId == (int)category).ToList(),
                        Sources = new ViewForSelectElement()
                    });
                }
            }
            return res;
        }

        /// <summary>
        /// Keeps the catalog metrics whose Id is in the old list. Ids missing from the catalog are
        /// dropped, duplicates in the old list do not repeat, and the result follows catalog order.
        /// The catalog is fetched once per old item.
        /// </summary>
        private List<CustomReportResourceModel> GenerateResourcesFromOldItem(List<Guid> metrics)
        {
            List<CustomReportResourceModel> metricModels = new List<CustomReportResourceModel>();
            foreach (MonitorCustomReportsTypes metric in Invoke.GetAllCustomReportMetrics().Where(m => metrics.Contains(m.Id)).ToList())
            {
                metricModels.Add(new CustomReportResourceModel
                {
                    Id = metric.Id,
                    Name = metric.Name,
                    CategoryId = metric.CategoryId,
                    ReportType = metric.ReportType,
                    ShowAsType = metric.ShowAsType
                });
            }
            return metricModels;
        }

        /// <summary>
        /// A non-null permission list restricts the result to servers whose Id it contains, so an
        /// empty list returns none. A null list means no restriction, and every server is returned.
        /// In both cases names come from GetServerFullName and the list is sorted by that name.
        /// </summary>
        public List<ReportViewItem> GetAllServers(Guid userId)
        {
            List<Guid> permissions = Invoke.GetUserById(userId).Permissions<List<Guid>>();

            if (permissions != null)
            {
                return Invoke.GetAllServers().Select(s => new ReportViewItem()
                {
                    Id = s.Id,
                    Name = SharedHelpers.GetServerFullName(s),
                    ParentId = s.ParentId,
                    CloudType = s.CloudType,
                })
                .Where(x => permissions.Contains(x.Id)).ToList().OrderBy(s => s.Name).ToList();
            }

            return Invoke.GetAllServers().Select(s => new ReportViewItem()
            {
                Id = s.Id,
                Name = SharedHelpers.GetServerFullName(s),
                ParentId = s.ParentId,
                CloudType = s.CloudType,
            }).OrderBy(s => s.Name).ToList();
        }

        /// <summary>
        /// Returns the devices whose parent machine is one of the server's parent machines, sorted
        /// by device name. ParentName is empty for a failover-clustered server; otherwise it is the
        /// parent machine's name, fetched once per device.
        /// </summary>
        public List<ReportViewItem> GetAllDevices(Guid serverId)
        {
            List<Guid> machineIds = Invoke.GetServerById(serverId).ParentMachines();
            MonitorServer server = Invoke.GetServerById(serverId);

            return Invoke.GetAllDevices()
                          .Where(d => machineIds.Contains(d.ParentId))
                          .Select(d => new ReportViewItem()
                          {
                              Id = d.Id,
                              Name = d.DeviceName,
                              ParentId = d.ParentId,
                              DeviceType = (int)d.DeviceType,
                              ParentName = server.IsClustered == ClusterType.Failover
                              ? string.Empty
                              : Invoke.GetMachineById(d.ParentId).Name
                          }).OrderBy(d => d.Name).ToList();
        }

        /// <summary>
        /// Templates have no fixed sources, so they return an empty list. For other reports, the
        /// selected servers of all items are merged, each server once as decided by
        /// ReportViewItem's equality. Then the databases of each server are appended, server by
        /// server, with ParentName set to that server's name.
        /// </summary>
        public List<ReportViewItem> GetAllDatabasesFromCustomReport(Guid reportId)
        {
            List<ReportViewItem> databases = new List<ReportViewItem>();
            CustomReportModel model = GetCustomReportForEdit(reportId);

            if (model.IsTemplate)
            {
                return databases;
            }

            List<ReportViewItem> servers = new List<ReportViewItem>();
            foreach (CustomReportItemModel item in model.Items)
            {
                foreach (ReportViewItem server in item.Sources.SelectedServers)
                {
                    if (!servers.Contains(server))
                    {
                        servers.Add(server);
                    }
                }
            }

            foreach (ReportViewItem server in servers)
            {
                // GetDatabasesFromServer builds new ReportViewItem objects on every call, so
                // setting ParentName below changes only this result.
                List<ReportViewItem> dbsFromServer = GetDatabasesFromServer(server.Id);

                foreach (ReportViewItem database in dbsFromServer)
                {
                    database.ParentName = server.Name;
                }

                databases.AddRange(dbsFromServer);
            }

            return databases;
        }

        /// <summary>
        /// Databases are sorted by name and keep the server link from the database record's
        /// ParentId.
        /// </summary>
        public List<ReportViewItem> GetDatabasesFromServer(Guid serverId)
        {
            return Invoke.GetDatabaseByServerId(serverId).Select(db => new ReportViewItem()
            {
                Id = db.Id,
                Name = db.Name,
                ParentId = db.ParentId,
            }).OrderBy(db => db.Name).ToList();
        }

        /// <summary>
        /// Copies the four identifying fields. Children are left for GenerateReportParameters to
        /// fill.
        /// </summary>
        private static List<SelectedInstance> GenerateSelectedInstances(List<ReportViewItem> sources)
        {
            return sources.Select(source => new SelectedInstance()
            {
                Id = source.Id,
                Name = source.Name,
                ParentId = source.ParentId,
                ParentName = source.ParentName
            }).ToList();
        }

        /// <summary>
        /// Builds the parameter set for one run. Selections that are not made become null for wait
        /// type and metrics and 0 for severity, state and fragmentation. The selected servers
        /// become the roots of a tree whose children are databases and either devices or machines.
        /// </summary>
        public static ReportParameters GenerateReportParameters(ReportOptionsModel reportOptions)
        {
            ReportParameters reportParams = new ReportParameters()
            {
                SelectedStartTimeExpoprt = reportOptions.StartDates,
                SelectedEndTimeExport = reportOptions.EndDates,
                SelectedWaitType = reportOptions.ReportItems.SelectedWaitType?.Name,
                SelectedAlertSeverity = reportOptions.ReportItems.SelectedAlertSeverity?.Id ?? 0,
                SelectedAlertState = reportOptions.ReportItems.SelectedAlertState?.Id ?? 0,
                SelectedFragmentation = reportOptions.ReportItems.SelectedFragmentation?.Id ?? 0,
                SelectedMetrics = reportOptions.ReportItems.SelectedMetrics?.Select(m => m.Id).ToList()
            };

            // The same SelectedInstance objects go into the flat lists here and, for servers, into
            // SelectedInstances at the end. Children added below therefore show through both.
            List<SelectedInstance> selectedServers = GenerateSelectedInstances(reportOptions.ReportItems.SelectedServers);
            reportParams.SelectedServerInstances.AddRange(selectedServers);

            List<SelectedInstance> selectedDatabases = GenerateSelectedInstances(reportOptions.ReportItems.SelectedDatabases);
            reportParams.SelectedDatabases.AddRange(selectedDatabases);

            List<SelectedInstance> selectedDevices = GenerateSelectedInstances(reportOptions.ReportItems.SelectedDevices);
            reportParams.SelectedDevices.AddRange(selectedDevices);


            // A database is attached to the selected server whose Id equals its ParentId. A
            // database whose server is not selected appears only in the flat SelectedDatabases
            // list.
            selectedServers.ForEach(s => s.Children.AddRange(selectedDatabases.Where(db => db.ParentId == s.Id)));

            // With neither databases nor devices selected, each server gets all of its parent
            // machines as children. Each child is named after its machine, or left empty for a
            // failover cluster, matching GetAllDevices.
            if (selectedDatabases.IsNullOrEmpty() && selectedDevices.IsNullOrEmpty())
            {
                foreach (SelectedInstance server in selectedServers)
                {
                    MonitorServer mServer = Invoke.GetServerById(server.Id);
                    server.Children.AddRange(mServer.ParentMachines().Select(m => new SelectedInstance()
                    {
                        Id = m,
                        Name = mServer.IsClustered == ClusterType.Failover ? string.Empty : Invoke.GetMachineById(m).Name,
                    }));
                }
            }
            else
            {
                // Reached when databases or devices were selected. Each server gets the selected
                // devices that sit on its machines, added to any databases already attached. If
                // only databases were selected, servers keep just their database children.
                foreach (SelectedInstance server in selectedServers)
                {
                    MonitorServer mServer = Invoke.GetServerById(server.Id);
                    // The Where is lazy and calls ParentMachines again for each device while
                    // AddRange enumerates it.
                    IEnumerable<SelectedInstance> selectedDevicesForServer = selectedDevices.Where(d => mServer.ParentMachines().Contains(d.ParentId));
                    server.Children.AddRange(selectedDevicesForServer);
                }
            }

            // Adds the server roots, with their children now attached, as the tree the generator
            // receives.
            reportParams.SelectedInstances.AddRange(selectedServers);

            return reportParams;
        }

        /// <summary>
        /// The steps must run in this order. The stored metadata is fetched by id, then the
        /// parameters are written into its text, then the details table is handled on the
        /// substituted XML, and last the generator gets its data callbacks so the caller can render
        /// at once. export set to true forces the details table.
        /// </summary>
        private static void PrepareReport(ReportOptionsModel reportOptions, out string reportXml, out ReportParameters reportParams, bool export = false)
        {
            reportXml = Invoke.GetReportById(reportOptions.ReportId).Metadata;

            reportParams = GenerateReportParameters(reportOptions);
            //replace variables in metadata
            reportXml = ReportGenerator.ReplaceReportParams(reportXml, reportParams);

            reportXml = ReportDetailsTable(reportXml, export);

            InitReportGenerator();
        }

        /// <summary>
        /// Returns the XML unchanged unless details are forced or the saved model already asks for
        /// them. Otherwise it sets ReportDetails, builds the details and serializes again. As a
        /// result, PDF, email and scheduled runs always carry the details table, and on-screen
        /// reports carry it only when the report was saved with it.
        /// </summary>
        private static string ReportDetailsTable(string reportXml, bool force)
        {
            CustomReportModel model = CustomReportModelExporter.Deserialize(reportXml);
            if (!force && !model.ReportDetails)
            {
                return reportXml;
            }

            model.ReportDetails = true;
            model.GenerateReportDetails();
            return CustomReportModelExporter.Serialize(model);

        }

        /// <summary>
        /// Runs the on-screen path, so the details table appears only if the report asks for it.
        /// Failures are logged and give an empty string.
        /// </summary>
        public string GenerateReport(ReportOptionsModel reportOptions)
        {
            try
            {
                PrepareReport(reportOptions, out string reportXml, out ReportParameters reportParams);

                return ReportGenerator.GenerateReport(reportXml, reportParams, false);
            }
            catch (Exception e)
            {
                Logger.Error("Error while generating report: " + e.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Passes export as true, so the PDF always includes the details table. On failure it
        /// returns an empty model with no file name or bytes.
        /// </summary>
        public HtmlReportModel ExportReportToPdf(ReportOptionsModel param)
        {
            try
            {
                PrepareReport(param, out string reportXml, out ReportParameters reportParams, true);

                PdfReport pdfReport = ReportExporter.ExportReportToPdf(reportXml, reportParams);

                return new HtmlReportModel() { FileName = pdfReport.FileName, FileBytes = pdfReport.FileBytes };
            }
            catch (Exception e)
            {
                Logger.Error("Error while exporting report: " + e.Message);
                return new HtmlReportModel();
            }
        }

        /// <summary>
        /// The existence check comes first so a missing report returns an error result instead of
        /// an exception from PrepareReport. The mail carries the export name from
        /// GetReportExportName, and the body is stamped with the current local time.
        /// </summary>
        public HubActionResult EmailReport(SendReportModel model)
        {
            try
            {
                if (Invoke.GetReportById(model.ReportParams.ReportId) == null)
                {
                    return new HubActionResult(HubActionResultCode.Error, "Failed to generate report");
                }

                PrepareReport(model.ReportParams, out string reportXml, out ReportParameters reportParams, true);

                string reportName = ReportGenerator.GetReportExportName(reportXml, reportParams);
                string emailBody = "This email was automatically sent from SelsaRen Monitor as part of a report scheduler <br/><br/>" +
                                   $"Created by SelsaRen Monitor on {DateTimeOffset.Now:dddd - MMM dd, yyyy hh:dd:ss tt} ";
                string emailSubject = "SelsaRen Monitor report";

                SendReportsToMail(model.EmailProfileId, new List<string>() { reportName }, emailSubject, emailBody);
                return HubActionResultHelper.IfStatusOkAddSuccess(new HubActionResult(HubActionResultCode.Ok, null));
            }
            catch (Exception e)
            {
                // The report id is read from the request model here, so it is logged even when
                // preparation failed.
                Logger.Error("Error while sending report {0} to email: {1}", model.ReportParams.ReportId, e.Message);
                return HubActionResultHelper.ErrorAction(e.Message);
            }
        }

        /// <summary>
        /// Sends every listed report name in a single mail through the given email profile.
        /// </summary>
        private static void SendReportsToMail(Guid emailProfileId, List<string> reportNames, string subject, string body)
        {
            Invoke.SendReportsToMail(emailProfileId, reportNames, subject, body);
        }

        /// <summary>
        /// Gives a new custom report a name not used in the report cache by appending or raising a
        /// number in parentheses. For example, with "Disk" taken, "Disk" becomes "Disk (1)". With
        /// "Disk" and "Disk (1)" taken, the next pass finds "(1)", raises it and yields "Disk (2)".
        /// If the cache has no reports, the name is kept.
        /// </summary>
        private void ResolveCustomReportSavedName(CustomReportModel model)
        {
            // A lazy query over the cache, run again on every loop check, so it always reads the
            // cache's current values.
            IEnumerable<string> monitorReports = MonitorCache.Cache.Reports.Values.Select(v => v.Name);

            if (!monitorReports.Any())
            {
                return;
            }

            // The first pattern is used for replacing and the second captures the digits for
            // parsing. The Replace below changes every parenthesized number in the name to the new
            // one.
            string rgxNumPattern = @"\(\d+\)";
            string regGroupPattern = @"\((\d+)\)";
            int newNumber = 0;
            string newReportName = model.Name;
            // The name is escaped so characters in it match literally. The suffix pattern has no
            // space and is not anchored, so an existing "Disk(3)" also counts as a clash for
            // "Disk" and sends it to "Disk (1)".
            Regex reg = new Regex(Regex.Escape(newReportName) + regGroupPattern);

            // Loops until the candidate neither equals an existing name nor matches the
            // candidate-plus-number pattern. The pattern is rebuilt for the new candidate at the
            // end of each pass.
            while (monitorReports.FirstOrDefault(n => n == newReportName || reg.IsMatch(n)) != null)
            {
                Match matchWithGroup = Regex.Match(newReportName, regGroupPattern);

                if (matchWithGroup.Success && matchWithGroup.Groups.Count > 1)
                {
                    if (int.TryParse(matchWithGroup.Groups[1].Value, out newNumber))
                    {
                        newNumber++;
                        newReportName = Regex.Replace(newReportName, rgxNumPattern, $"({newNumber})");
                    }
                }
                else
                {
                    newReportName = $"{newReportName} ({++newNumber})";
                }

                reg = new Regex(Regex.Escape(newReportName) + regGroupPattern);
            }

            model.Name = newReportName;
        }

        /// <summary>
        /// Only reports without an Id get a new Guid and a unique name. Saving an existing report
        /// keeps its Id and name. Every report saved here is placed in the custom category.
        /// </summary>
        public HubActionResult AddCustomReport(CustomReportModel model)
        {
            try
            {
                if (!model.Id.HasValue)
                {
                    model.Id = Guid.NewGuid();
                    ResolveCustomReportSavedName(model);
                }

                // Runs before serialization so the stored Metadata holds the generated XML data.
                model.GenerateXmlData();

                MonitorReport newReport = new MonitorReport()
                {
                    Id = model.Id.Value,
                    Name = model.Name,
                    CategoryId = PublicConsts.CustomReportId,
                    Metadata = CustomReportModelExporter.Serialize(model),
                    FilterOptions = (int)model.FilterOptions,
                    IsTemplate = model.IsTemplate,
                };

                // The store's result is passed back as it is, without the success wrapper used by
                // the schedule methods.
                return Invoke.AddOrUpdateCustomReport(newReport);
            }
            catch (Exception e)
            {
                Logger.Error("Error while adding custom report: " + e.Message);
                return HubActionResultHelper.ErrorAction(e.Message);
            }
        }

        /// <summary>
        /// Forwards to the store. Exceptions are logged and turned into an error result with their
        /// message.
        /// </summary>
        public HubActionResult DeleteCustomReport(Guid reportId)
        {
            try
            {
                return Invoke.DeleteCustomReport(reportId);
            }
            catch (Exception e)
            {
                Logger.Error("Error while deleting custom report: " + e.Message);
                return HubActionResultHelper.ErrorAction(e.Message);
            }
        }

        /// <summary>
        /// The stored record's Id and FilterOptions override the values in the serialized model.
        /// Each item's category name and single-resource and single-source flags are worked out
        /// again from the enum and PublicConsts, not taken from the metadata. Any failure,
        /// including a report id that is not found, is logged and returns null.
        /// </summary>
        public CustomReportModel GetCustomReportForEdit(Guid reportId)
        {
            try
            {
                MonitorReport mReport = Invoke.GetReportById(reportId);
                CustomReportModel model = CustomReportModelExporter.Deserialize(mReport.Metadata);
                model.Id = mReport.Id;
                model.FilterOptions = (FilterOptions)mReport.FilterOptions;

                foreach (CustomReportItemModel item in model.Items)
                {
                    item.ResourcesCategory.Name = EnumHelper.GetEnumDescription((MeasurementGroup)item.ResourcesCategory.Id);
                    item.ResourcesCategory.IsSingleResource = PublicConsts.SingleResourceCategories.Contains(item.ResourcesCategory.Id);
                    item.ResourcesCategory.IsSingleSource = PublicConsts.SingleInstanceCategories.Contains(item.ResourcesCategory.Id);
                }

                return model;
            }
            catch (Exception e)
            {
                Logger.Error("Error while getting items for custom report: " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Fills the scheduling form with email profiles (Ids as strings), report types and server
        /// display names. Any exception is logged and returns null.
        /// </summary>
        public ScheduleReportsViewModel GetReportScheduleViewModel()
        {
            try
            {
                ScheduleReportsViewModel viewModel = new ScheduleReportsViewModel()
                {
                    EmailProfiles = Invoke.GetAllEmailProfiles().Select(x => new BaseDropdownModel()
                    {
                        Id = x.Id.ToString(),
                        Name = x.Name

                    }).ToList()
                };

                List<MonitorReportCategory> allCategories = Invoke.GetAllReportCategories().ToList();

                viewModel.ReportTypes = Invoke.GetAllReports().Select(i => new ReportTypeModel()
                {
                    Id = i.Id,
                    Name = i.Name,
                    CategoryId = i.CategoryId,
                    IsTemplate = i.IsTemplate,
                    CategoryName = allCategories.SingleOrDefault(c => c.Id == i.CategoryId).Name,
                    FilterOptions = (FilterOptions)i.FilterOptions,
                    HasWaitType = PublicConsts.ContainsWaitType.Contains(i.Id),
                    HasAlertSeverity = PublicConsts.ContainsAlertSeverity.Contains(i.Id),
                    HasAlertState = PublicConsts.ContainsAlertState.Contains(i.Id),
                    HasFragmentation = PublicConsts.ContainsFragmentation.Contains(i.Id),
                    HasMetrics = PublicConsts.ContainsMetrics.Contains(i.Id),
                }).ToList();

                // Reports in the ContainsTimePeriods set are removed, so they cannot be picked for
                // a schedule.
                viewModel.ReportTypes.RemoveAll(r => PublicConsts.ContainsTimePeriods.Contains(r.Id));

                // When ServerName is ".", only the machine name is shown. Otherwise the name is
                // "MACHINE\SERVER", for example "HOST\INST".
                viewModel.ServerInstances = Invoke.GetAllServers()
                    .Select(x => new MonitorObject(x.Id, x.ServerName == "." ? x.MachineName : x.MachineName + "\\" + x.ServerName)).ToList();

                return viewModel;
            }
            catch (Exception e)
            {
                Logger.Error("Error while getting all reports schedule objects: {0}", e.Message);
                return null;
            }
        }

        /// <summary>
        /// Every stored schedule is deserialized from its XML. If any one of them fails, the whole
        /// call logs the error and returns null.
        /// </summary>
        public List<ScheduleReportsModel> GetAllReportSchedules()
        {
            try
            {
                return Invoke.GetAllScheduledReports().Select(r => FileSystem.FromXmlString<ScheduleReportsModel>(r.ScheduledObject)).ToList();
            }
            catch (Exception e)
            {
                Logger.Error("Error while getting all reports schedules: " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns the schedules whose selected report ids include reportId. An exception,
        /// including one raised by Where when GetAllReportSchedules returned null, logs the error
        /// and returns null.
        /// </summary>
        public List<ScheduleReportsModel> CheckIfReportIsInSchedule(Guid reportId)
        {
            try
            {
                return GetAllReportSchedules().Where(r => r.SelectedReportIds.Contains(reportId)).ToList();
            }
            catch (Exception e)
            {
                Logger.Error("Error while checking report in schedules: " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Validation runs first and its error result is returned as it is. The Id is assigned
        /// before the model is serialized, so the stored XML carries the same Id as the scheduler
        /// record.
        /// </summary>
        public HubActionResult CreateOrUpdateReportSchedule(ScheduleReportsModel model)
        {
            try
            {
                HubActionResult validate = ValidateReportScheduleData(model);

                if (validate.ResultCode != HubActionResultCode.Ok)
                {
                    return validate;
                }

                if (!model.Id.HasValue)
                {
                    model.Id = Guid.NewGuid();
                }

                HubActionResult result = new HubActionResult(HubActionResultCode.Ok, null);

                MonitorScheduler scheduledReport = new MonitorScheduler()
                {
                    Id = model.Id.Value,
                    ScheduledObject = FileSystem.ToXmlString(model),
                    Type = MonitorSchedularTypes.Reports
                };
                result = Invoke.AddOrUpdateReportSchedule(scheduledReport);

                return HubActionResultHelper.IfStatusOkAddSuccess(result);
            }
            catch (Exception e)
            {
                Logger.Error("Error while saving report schedule: {0}", e.Message);
                return HubActionResultHelper.ErrorAction(e.Message);
            }
        }

        /// <summary>
        /// Returns the first failing check. A blank or whitespace-only name is rejected, and a
        /// weekly schedule with WeekDays equal to 0 is rejected.
        /// </summary>
        private HubActionResult ValidateReportScheduleData(ScheduleReportsModel model)
        {
            HubActionResult result = new HubActionResult(HubActionResultCode.Ok, string.Empty);

            if (string.IsNullOrWhiteSpace(model.Name))
            {
                return HubActionResult.Error(GuiStrings.NameIsRequired);
            }

            if (model.FrequencyType == FrequencyType.Weekly && model.WeekDays == 0)
            {
                return HubActionResult.Error(GuiStrings.WeekDayNotSelectedError);
            }

            return result;
        }

        /// <summary>
        /// Forwards to the store and adds the success wrapper when the status is Ok. Exceptions are
        /// logged and turned into an error result.
        /// </summary>
        public HubActionResult DeleteReportSchedule(Guid id)
        {
            try
            {
                return HubActionResultHelper.IfStatusOkAddSuccess(Invoke.DeleteReportSchedule(id));
            }
            catch (Exception e)
            {
                Logger.Error("Error while deleting report schedule: " + e.Message);
                return HubActionResultHelper.ErrorAction(e.Message);
            }
        }

        /// <summary>
        /// Sends each enabled schedule whose ExecutionTime falls within lastCheckedTime to now,
        /// with both ends included. For example, with last check at 10:00 and now 10:05, schedules
        /// due at 10:00, 10:03 or 10:05 run, and one due at 10:06 waits. It returns true when it
        /// finishes, and exceptions propagate to the caller.
        /// </summary>
        public static bool ScheduleReports(DateTimeOffset lastCheckedTime)
        {
            IEnumerable<ScheduleReportsModel> scheduledReports = Invoke.GetAllScheduledReports().Select(x => FileSystem.FromXmlString<ScheduleReportsModel>(x.ScheduledObject));

            // Read once so every schedule in this pass is compared with the same moment, and the
            // email stamp uses that moment too.
            DateTimeOffset now = DateTimeOffset.Now;

            foreach (ScheduleReportsModel scheduledReport in scheduledReports)
            {
                DateTimeOffset executionTime = scheduledReport.ExecutionTime();

                bool timeOver = !(lastCheckedTime <= executionTime && executionTime <= now);

                // do not export schedule report if it is not enabled or date does not fit calculated execution time
                if (!scheduledReport.Enabled || timeOver)
                {
                    continue;
                }

                List<string> reportNames = new List<string>();

                //send report and make pdf
                foreach (Guid reportId in scheduledReport.SelectedReportIds)
                {
                    // A report deleted since the schedule was saved is skipped, and the schedule's
                    // other reports still run.
                    if (Invoke.GetReportById(reportId) == null)
                    {
                        continue;
                    }

                    // The window ends today at the schedule's SendTime, in now's offset, and
                    // starts SelectedTimePeriodInDays earlier. For example, a SendTime of 08:30
                    // with a period of 7 covers seven days up to 08:30 today.
                    DateTimeOffset endDate = new DateTimeOffset(now.Date.Year, now.Date.Month, now.Day,
                        scheduledReport.SendTime.Hour, scheduledReport.SendTime.Minute, scheduledReport.SendTime.Second, now.Offset);

                    PrepareReport(new ReportOptionsModel()
                    {
                        StartDates = new List<DateTimeOffset>() { endDate.AddDays(-scheduledReport.SelectedTimePeriodInDays) },
                        EndDates = new List<DateTimeOffset>() { endDate },
                        ReportId = reportId,
                        ReportItems = scheduledReport.ReportItems,
                    }, out string reportXml, out ReportParameters reportParams, true);

                    // Names are collected only for non-empty XML. A schedule then sends one mail
                    // listing all of its names, or no mail if none were produced.
                    if (!string.IsNullOrEmpty(reportXml))
                    {
                        reportNames.Add(ReportGenerator.GetReportExportName(reportXml, reportParams));
                    }
                }

                if (reportNames.Any())
                {
                    //prepare body of email

                    string emailBody = "This email was automatically sent from SelsaRen Monitor as part of a report scheduler <br/><br/>" +
                        $"Created by SelsaRen Monitor on {now:dddd - MMM dd, yyyy hh:dd:ss tt}";
                    string emailSubject = "SelsaRen Monitor scheduled report";

                    // send report to email
                    SendReportsToMail(scheduledReport.EmailProfileId, reportNames, emailSubject, emailBody);
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the resource picker: one Resource per catalog metric, plus a category for each
        /// measurement group that has metrics, in enum order. The Device category is removed, but
        /// its metrics stay in Resources. Any exception, including one from a null
        /// additional-options result, is logged and returns null.
        /// </summary>
        public ViewListForResources GetAllResources()
        {
            try
            {
                List<Resource> metricList = Invoke.GetAllCustomReportMetrics().Select(metric => new Resource()
                {
                    Id = metric.Id,
                    Name = metric.Name,
                    ShowAsType = metric.ShowAsType,
                    ReportType = metric.ReportType,
                    CategoryId = metric.CategoryId,
                    HasWaitType = metric.HasWaitType,
                    HasAlertSeverity = metric.HasAlertSeverity,
                    HasAlertState = metric.HasAlertState,
                    HasFragmentation = metric.HasFragmentation,
                    HasMetrics = metric.HasMetrics
                }).ToList();

                List<Category> categoryModelsList = ((MeasurementGroup[])Enum.GetValues(typeof(MeasurementGroup))).Where(mg => metricList.Select(c => c.CategoryId).Contains((int)mg))
                    .Select(categoryEnum => new Category()
                    {
                        Id = (int)categoryEnum,
                        Name = EnumHelper.GetEnumDescription(categoryEnum),
                        IsSingleResource = PublicConsts.SingleResourceCategories.Contains((int)categoryEnum),
                        IsSingleSource = PublicConsts.SingleInstanceCategories.Contains((int)categoryEnum)
                    }).ToList();

                categoryModelsList.RemoveAll(c => c.Id == (int)MeasurementGroup.Device);

                AdditionalOptionsViewModel additionalOptions = GetAllAdditionalOptions();

                //populate the view list
                return new ViewListForResources()
                {
                    Categories = categoryModelsList,
                    Resources = metricList,
                    WaitTypes = additionalOptions.WaitTypes,
                    AlertSeverities = additionalOptions.AlertSeverities,
                    AlertStates = additionalOptions.AlertStates,
                    Fragmentations = additionalOptions.Fragmentations,
                    Metrics = additionalOptions.Metrics
                };
            }
            catch (Exception e)
            {
                Logger.Error("Error while getting metrics for report: " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Collects the extra filter choices: wait types, alert severities, alert states,
        /// fragmentation levels and persistent metrics. Any exception is logged and returns null.
        /// </summary>
        public AdditionalOptionsViewModel GetAllAdditionalOptions()
        {
            try
            {
                AdditionalOptionsViewModel additionalOptions = new AdditionalOptionsViewModel();

                // Wait type Ids are the hash codes of the stored Ids, and the list is sorted by
                // wait type name.
                List<AdditionalOptionsItemViewModel> wait = Invoke.GetAllWaitTypes().Select(wt => new AdditionalOptionsItemViewModel()
                {
                    Id = wt.Id.GetHashCode(),
                    Name = wt.WaitTypeName
                }).OrderBy(wt => wt.Name).ToList();
                additionalOptions.WaitTypes.AddRange(wait);

                List<AdditionalOptionsItemViewModel> alertSeverity = ((AlertSeverity[])Enum.GetValues(typeof(AlertSeverity))).Select(asev => new AdditionalOptionsItemViewModel()
                {
                    Id = (int)asev,
                    Name = EnumHelper.GetEnumDescription(asev)
                }).ToList();
                // Drops the first severity in Enum.GetValues order, which is the lowest underlying
                // value.
                alertSeverity.RemoveAt(0);
                // OrderBy is stable, so the other severities keep enum order and only the entry
                // with Id 4 moves last.
                alertSeverity = alertSeverity.OrderBy(asev => asev.Id != 4).ToList(); //force unknown to the end
                additionalOptions.AlertSeverities.AddRange(alertSeverity);

                List<AdditionalOptionsItemViewModel> alertStates = ((AlertState[])Enum.GetValues(typeof(AlertState))).Select(astate => new AdditionalOptionsItemViewModel()
                {
                    Id = (int)astate,
                    Name = EnumHelper.GetEnumDescription(astate)
                }).OrderBy(astate => astate.Id != 4).ToList(); //force unknown to the end
                additionalOptions.AlertStates.AddRange(alertStates);

                // Adds nine levels, 10% to 90% in steps of 10. 100 is excluded by the loop test.
                for (int i = 10; i < 100; i += 10)
                {
                    additionalOptions.Fragmentations.Add(new AdditionalOptionsItemViewModel()
                    {
                        Id = i,
                        Name = $"{i}% fragmentation"
                    });
                }

                additionalOptions.Metrics.AddRange(GetReportMetrics());
                return additionalOptions;
            }
            catch (Exception e)
            {
                Logger.Error("Error while getting additional options for report: " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Keeps three kinds of catalog metric: CPU, memory and page file metrics of the
        /// PersistentCpuMemory type; disk file, logical disk and network interface metrics of the
        /// PersistentDiskNetwork type; and Metrics-group metrics of the PersistentIO type. Each is
        /// labelled with its group's description and a device type.
        /// </summary>
        private List<MetricReportModel> GetReportMetrics()
        {
            return Invoke.GetAllCustomReportMetrics()
                .Where(metric => (metric.ReportType == FilterOptions.PersistentCpuMemory && ( metric.CategoryId == (int)MeasurementGroup.Cpu ||
                metric.CategoryId == (int)MeasurementGroup.Memory || metric.CategoryId == (int)MeasurementGroup.Pagefile))
                || (metric.ReportType == FilterOptions.PersistentDiskNetwork && (metric.CategoryId == (int)MeasurementGroup.DiskFile || 
                metric.CategoryId == (int)MeasurementGroup.LogicalDisk || metric.CategoryId == (int)MeasurementGroup.NetworkInterface))
                || (metric.ReportType == FilterOptions.PersistentIO && metric.CategoryId == (int)MeasurementGroup.Metrics))
                .Select(metric => new MetricReportModel()
            {
                    Id = metric.Id,
                    FilterOptions = metric.ReportType,
                    Name = metric.Name,
                    ParentName = EnumHelper.GetEnumDescription((MeasurementGroup)metric.CategoryId),
                    DeviceType = DetermineMetricDeviceType(metric.Id)
                }).ToList();
        }

        /// <summary>
        /// Maps one network interface metric, nine physical disk metrics and one logical disk
        /// metric to their device types. Every other metric gets None.
        /// </summary>
        private int DetermineMetricDeviceType(Guid metricId)
        {
            if (metricId == MeasurementGuid.PcNetworkInterfaceBytesTotalPerSec)
            {
                return (int)DeviceType.NetworkInterface;
            }
            if (metricId == MeasurementGuid.PcPhysicalDiskWriteBytesPerSec
                || metricId == MeasurementGuid.PcPhysicalDiskCurrentDiskQueueLength
                || metricId == MeasurementGuid.PcPhysicalDiskAvgDiskSecPerRead
                || metricId == MeasurementGuid.PcPhysicalDiskAvgDiskBytesPerWrite
                || metricId == MeasurementGuid.PcPhysicalDiskAvgDiskBytesPerRead
                || metricId == MeasurementGuid.PcPhysicalDiskAvgDiskSecPerWrite
                || metricId == MeasurementGuid.PcPhysicalDiskAvgDiskSecPerTransfer
                || metricId == MeasurementGuid.PcPhysicalDiskAvgDiskQueueLength
                || metricId == MeasurementGuid.PcPhysicalDiskReadBytesPerSec)
            {
                return (int)DeviceType.PhysicalDisk;
            }
            if (metricId == MeasurementGuid.PcLogicalDiskPercentageFreeSpace)
            {
                return (int)DeviceType.LogicalDisk;
            }

            return (int)DeviceType.None;
        }

        /// <summary>
        /// Registers the five Communication wrappers below as ReportGenerator's data callbacks.
        /// PrepareReport calls this each time, before any rendering.
        /// </summary>
        private static void InitReportGenerator()
        {
            ReportGenerator.Init(FetchDataCall, FetchDataAsDictionariesCall, FetchServerDetailCall, ResolveMetricNameCall, ResolveMetricIdCall);
        }

        #region Communication

        /// <summary>
        /// Each wrapper has the signature ReportGenerator expects and forwards its arguments
        /// unchanged to Invoke. This one returns rows as dictionaries, optionally with a row number
        /// added.
        /// </summary>
        private static List<Dictionary<string, object>> FetchDataAsDictionariesCall(string sqlQuery, Dictionary<string, object> reportParameters, bool addRowNumber)
        {
            return Invoke.FetchDataAsDictionaries(sqlQuery, reportParameters, addRowNumber);
        }

        /// <summary>
        /// Returns rows as object arrays. addHeaderRow is passed through to ask for a header row.
        /// </summary>
        private static List<object[]> FetchDataCall(string sqlQuery, Dictionary<string, object> reportParameters, bool addHeaderRow)
        {
            return Invoke.FetchData(sqlQuery, reportParameters, addHeaderRow);
        }

        /// <summary>
        /// Gets one measurement's detail value for a server, returned untyped for the generator to
        /// interpret.
        /// </summary>
        private static object FetchServerDetailCall(MonitorServer server, Guid measurmentId)
        {
            return Invoke.GetServerDetails(server, measurmentId);
        }

        /// <summary>
        /// Maps a metric name to its Guid for report metadata that refers to metrics by name.
        /// </summary>
        private static Guid ResolveMetricNameCall(string metricName)
        {
            return Invoke.ResolveMetricName(metricName);
        }

        /// <summary>
        /// The reverse of ResolveMetricNameCall, mapping a metric Guid to its name.
        /// </summary>
        private static string ResolveMetricIdCall(Guid metricId)
        {
            return Invoke.ResolveMetricId(metricId);
        }

        #endregion Communication
    }
}
