/*
 * Base type for report elements: it holds a display name, a query, the report parameters and a
 * unique element id, with empty ToHtml, ToScript and ExecuteQuery defaults that subclasses
 * override. Subclass constructors use its helpers: ResolveTableCategoricalName builds a title from
 * the node's name and first source, and GetItemQuery fills placeholder words in a metric
 * datasource. NoDataItem supplies the markup shown when an item has nothing to display.
 */
using static SelsaRen.Monitor.Reporting.InputOutput.ReportGenerator;
using SelsaRen.Monitor.Reporting.Model.ReportParams;
using SelsaRen.Monitor.Reporting.Model.XmlNodes;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;
using System;
using System.Linq;
using SelsaRen.Common;
using SelsaRen.Monitor.Reporting.Helper;

namespace SelsaRen.Monitor.Reporting.Model.HtmlModels.Base
{
    public abstract class ReportItem
    {
        /// <summary>
        /// Starts true. Table sets it false when its query returns no rows or throws, which
        /// switches its output to NoDataItem.
        /// </summary>
        public bool HasData { get; set; } = true;
        public string Id { get; private set; }
        public string Name { get; set; }
        public bool IsTemplate { get; set; }
        public string Query { get; set; }
        public ReportParameters ReportParams { get; set; }

        public ReportItem()
        {
            // Hyphens become underscores, so the id holds only letters, digits and underscores and
            // can be used both as an element id and inside generated script.
            Id = "reportItem_" + Guid.NewGuid().ToString().Replace("-", "_");
        }

        public virtual string ToHtml()
        {
            return string.Empty;
        }

        public virtual string ToScript()
        {
            return string.Empty;
        }
        public virtual void ExecuteQuery()
        {
        }

        public string NoDataItem()
        {
            var reportItem = "<div class='report-item-container'>";
            reportItem += "<h5 class='report-table-title report-no-data-title'>" + Name + "</h5>";
            reportItem += "<h6 class='report-no-data'>No data for the selected time range</h6>";
            reportItem += "</div>";

            return reportItem;
        }

        /// <summary>
        /// For a template, the raw node name is returned with only the wait type and fragmentation
        /// substituted. Otherwise the first source GUID is looked up according to the flags:
        /// Machine is checked before Databases, and any other flags are treated as a server.
        /// </summary>
        public string ResolveTableCategoricalName(NodeBase reportItemNode,ReportParameters reportParams)
        {
            string categoricalName = string.Empty;
            string tableBaseName = ((IReportItemNode)reportItemNode).Name;
            Guid sourceId = ((IReportItemNode)reportItemNode).Sources.FirstOrDefault();
            FilterOptions filterOptions = ((IReportItemNode)reportItemNode).FilterOptions;

            // The item's own wait type and fragmentation win when set. An empty wait type or a
            // zero fragmentation falls back to the report-wide selection.
            string waitType = string.IsNullOrEmpty(((IReportItemNode)reportItemNode).WaitType) ? reportParams.SelectedWaitType : ((IReportItemNode)reportItemNode).WaitType;
            int fragType = ((IReportItemNode)reportItemNode).Fragmentation == 0 ? reportParams.SelectedFragmentation : ((IReportItemNode)reportItemNode).Fragmentation;

            MonitorMachine monitoredMachine = new MonitorMachine();
            MonitorServer monitoredServer = new MonitorServer();
            MonitorDatabase monitoredDatabase = new MonitorDatabase();

            string serverFriendlyName = string.Empty; string databaseFriendlyName = string.Empty;
            if (IsTemplate)
            {
                return TitleAdditionalOptionsConverter.ReplaceTitleWordsToAdditionalOptions(tableBaseName, waitType, fragType.ToString());
            }

            if ((filterOptions & FilterOptions.Machine) == FilterOptions.Machine)
            {
                monitoredMachine = Messenger.GetMachineById(sourceId);
                categoricalName = string.Join(" - ", new string[]{tableBaseName,  monitoredMachine.MachineName });
            }
            else if ((filterOptions & FilterOptions.Databases) == FilterOptions.Databases)
            {
                monitoredDatabase = Messenger.GetDatabaseById(sourceId);
                monitoredServer = Messenger.GetServerById(monitoredDatabase.ParentId);
                // A server name of "." gives just the machine name. For example, machine HOST with
                // server SQL1 gives HOST\SQL1, but HOST with "." gives HOST.
                serverFriendlyName = monitoredServer.ServerName == "." ? monitoredServer.MachineName : monitoredServer.MachineName + "\\" + monitoredServer.ServerName;
                databaseFriendlyName = string.IsNullOrEmpty(monitoredDatabase.Name) ? null : monitoredDatabase.Name;
                // string.Join writes a null database name as an empty string, so the title becomes
                // for example "Name - HOST - ".
                categoricalName = string.Join(" - ", new string[]{tableBaseName, serverFriendlyName, databaseFriendlyName });
            }
            else
            {
                monitoredServer = Messenger.GetServerById(sourceId);
                serverFriendlyName = monitoredServer.ServerName == "." ? monitoredServer.MachineName : monitoredServer.MachineName + "\\" + monitoredServer.ServerName;
                categoricalName = string.Join(" - ", new string[] {tableBaseName, serverFriendlyName});
            }

            return TitleAdditionalOptionsConverter.ReplaceTitleWordsToAdditionalOptions(categoricalName, waitType, fragType.ToString());
        }

        public string GetItemQuery(NodeBase nodeBase)
        {
            // A query containing the [FORCE] marker is used as written, minus the marker.
            // Otherwise the node's own query text is discarded.
            string finalQuery = ((IReportItemNode) nodeBase).DataSourceQuery;
            if (finalQuery.Contains("[FORCE]"))
            {
                return finalQuery.Replace("[FORCE]",string.Empty);
            }

            // The datasource of the first resource's metric is loaded. "Resources" becomes every
            // resource GUID, space-separated in one quoted string (two ids give 'id1 id2'), and
            // "FilterOptions" becomes the enum's integer value.
            finalQuery = Messenger.GetCustomReportMetric(((IReportItemNode) nodeBase).Resources.FirstOrDefault()).Datasource
                .Replace("Resources",
                    "'" + string.Join(" ", ((IReportItemNode) nodeBase).Resources.Select(r => r.ToString())) + "'")
                .Replace("FilterOptions", $"{(int) ((IReportItemNode) nodeBase).FilterOptions}");

            if (IsTemplate)
            {
                finalQuery = finalQuery.Replace("Sources", DetermineTemplateSource(((IReportItemNode) nodeBase).FilterOptions));
            }
            else
            {
                finalQuery = finalQuery.Replace("Sources",
                    "'" + string.Join(" ", ((IReportItemNode) nodeBase).Sources.Select(s => s.ToString())) + "'");
            }

            // These placeholders take the node's raw values, without the report-level fallback
            // used for titles.
            finalQuery = finalQuery.Replace("SelectedFragmentation", $"{((IReportItemNode) nodeBase).Fragmentation}")
                .Replace("SelectedWaitType", ((IReportItemNode) nodeBase).WaitType)
                .Replace("SelectedAlertSeverity", $"{((IReportItemNode) nodeBase).AlertSeverity}")
                .Replace("SelectedAlertState", $"{((IReportItemNode) nodeBase).AlertState}");
            return finalQuery;
        }

        private string DetermineTemplateSource(FilterOptions filterOptions)
        {
            // Only whole enum values match, so a combination of flags yields an empty string.
            switch (filterOptions)
            {
                case FilterOptions.Machine: return "{server.ParentId}";
                case FilterOptions.Servers: return "{server.Id}";
                case FilterOptions.Databases: return "{database.Id}";
                default: return string.Empty;
            }
        }
    }
}
