/*
 * Converts a custom report between an editable list of item models (Items, FilterOptions) and an
 * XML-serializable form: XmlItems for concrete reports, or a chain of For elements headed by
 * ForElement for templates. GenerateXmlData clears both XML members and builds one of them from
 * Items, resolving source ids per report type. GenerateJsonData goes the other way, skipping
 * titles and the details table, rebuilding each item through service lookups of metrics, wait
 * types, servers and databases, then recomputing FilterOptions from the items.
 * GenerateReportDetails expects XmlItems and Items to be populated already, and keeps a single
 * details table at index 0.
 */
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Reporting.Types.XmlTypes;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.DotNet;
using SelsaRen.Monitor.Web.Model.PresentationModel.Reports.CustomReportModels.XmlModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports.CustomReportModels
{
    /// <summary>
    /// Members marked XmlIgnore form the editing view; only the XmlAttribute and XmlElement members
    /// reach the serialized report.
    /// </summary>
    [Serializable]
    [XmlRoot("Report")]
    public class CustomReportModel
    {
        [XmlIgnore] public Guid? Id { get; set; }
        [XmlAttribute("Name")] public string Name { get; set; }
        [XmlIgnore] public FilterOptions FilterOptions { get; set; }

        [XmlAttribute("IsTemplate")] public bool IsTemplate { get; set; }
        [XmlAttribute("ReportDetails")] public bool ReportDetails { get; set; }
        [XmlIgnore] public bool Date { get; set; }
        [XmlIgnore] public bool Author { get; set; }

        [XmlIgnore] public List<CustomReportItemModel> Items { get; set; }

        /// <summary>
        /// Holds Title, Table and Chart objects, each written under the element name of its runtime
        /// type and read back as that type.
        /// </summary>
        [XmlElement(
                 typeof(Title),
                 ElementName = "Title")]
        [XmlElement(
                 typeof(Table),
                 ElementName = "Table")]
        [XmlElement(
                 typeof(Chart),
                 ElementName = "Chart")]
        public ArrayList XmlItems { get; set; }

        /// <summary>
        /// Set only for templates, as the head of a chain linked through NestedFor.
        /// </summary>
        [XmlElement("For")]
        public For ForElement { get; set; }

        /// <summary>
        /// Needs non-null XmlItems and Items, since both are enumerated without checks.
        /// </summary>
        public void GenerateReportDetails()
        {
            if (!ReportDetails)
            {
                return;
            }

            // A Table with rows at index 0 counts as an earlier details table, the same test
            // ComputeXmlItem uses to skip it, so repeated calls replace the table instead of
            // stacking copies.
            XmlItem currentItem = XmlItems.Cast<XmlItem>().FirstOrDefault();
            if (CheckIfReportDetails(currentItem))
            {
                //remove current report details table
                XmlItems.RemoveAt(0);
            }

            var table = new Table
            {
                Type = TableType.Key,
                Name = "Details",
                Rows = new List<Row>()
            };

            // The brace tokens are stored as literal text and are not filled in here; the boolean
            // is passed as the row's condition, always true for both periods.
            table.AddColumnRowWithCondition("The First period", "{SelectedStartTimeReportDetails}", true);
            table.AddColumnRowWithCondition("The Second period", "{SelectedEndTimeReportDetails}", true);

            // Templates have no concrete servers, so placeholder tokens are used, and the
            // Databases row depends on whether any item's ReportType is exactly Databases.
            if (IsTemplate)
            {
                var existingFilterValues = Items.Select(i => i.ReportType);

                table.AddColumnRowWithCondition("SQL Server instances", "{SelectedServerInstanceNames}", true);
                table.AddColumnRowWithCondition("Databases", "{SelectedDatabaseNames}", 
                    existingFilterValues.Contains(FilterOptions.Databases));
            }
            else
            {
                // Server selections from every item are merged, while database names come only
                // from items whose ReportType is exactly Databases.
                var servers = Items.SelectMany(i => i.Sources.SelectedServers).Distinct();
                var dbs = Items.Where(i => i.ReportType == FilterOptions.Databases).
                    SelectMany(i => i.Sources.SelectedDatabases).Distinct().Select(db => db.Name);

                var monitorServers = new List<MonitorServer>();
                // Each server is fetched from the service one call at a time.
                foreach (ReportViewItem server in servers)
                {
                    monitorServers.Add(SelsaRen.Monitor.Communication.Communication.Invoke.GetServerById(server.Id));
                }

                // A server name of "." gives just the machine name; otherwise machine and server
                // are joined, e.g. "SRV1" and "SQL01" give "SRV1\SQL01", and duplicates are
                // dropped before joining with ", ".
                var instanceNames = string.Join(", ",
                    monitorServers.Select(s => s.ServerName == "." ? s.MachineName : s.MachineName + "\\" + s.ServerName).Distinct());
                var databaseNames = string.Join(", ", dbs);

                table.AddColumnRowWithCondition("SQL Server instances", instanceNames, true);
                // The Databases row's condition is false when no database was selected; dbs is a
                // deferred query, enumerated again here.
                table.AddColumnRowWithCondition("Databases", databaseNames, dbs.Any());
            }

            // this line transpose our 2 columned table to one row
            table.ColumnHeaderToRowHeader();

            //insert report details Table
            XmlItems.Insert(0, table);
        }

        /// <summary>
        /// A null or non-Table item fails the as-cast and returns false; only a Table with at least
        /// one row returns true.
        /// </summary>
        private bool CheckIfReportDetails(XmlItem xmlItem)
        {
            var item = xmlItem as Table;
            if (item == null)
            {
                return false;
            }
            if ( item.Rows.IsNullOrEmpty())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Clearing ForElement and starting a fresh XmlItems list first stops a template from
        /// keeping an old chain and a concrete report from appending to old items; for templates
        /// XmlItems stays empty.
        /// </summary>
        public void GenerateXmlData()
        {
            ForElement = null;
            XmlItems = new ArrayList();

            GenerateXmlItems();
        }

        private void GenerateXmlItems()
        {
            if (IsTemplate)
            {
                // Only the head is kept, since ConnectForElements makes the rest reachable through
                // NestedFor.
                ForElement = GenerateForElement().FirstOrDefault();
                return;
            }

            foreach (var item in Items)
            {
                XmlItems.Add(GenerateXmlItem(item));
            }
        }

        /// <summary>
        /// A Servers For always comes first; every resolved option with the Databases bit gets its
        /// own For, other options add to the first one, and items join only when their ReportType
        /// equals the option exactly. For example, resolved options Servers and Databases give a
        /// Servers For holding server items whose NestedFor is a Databases For.
        /// </summary>
        private List<For> GenerateForElement()
        {
            var resolvedFilterOptions = ReportFilterOptions.ResolveFilterOptions(FilterOptions);

            var forElems = new List<For>
            {
                new For(FilterOptions.Servers)
            };

            foreach (var filterOption in resolvedFilterOptions)
            {
                For currFor;
                if ((filterOption & FilterOptions.Databases) == FilterOptions.Databases)
                {
                    currFor = new For(filterOption);
                }
                else
                {
                    currFor = forElems.First();
                }

                foreach (var item in Items)
                {
                    if (item.ReportType != filterOption)
                    {
                        continue;
                    }

                    var xmlItem = new XmlItem(item);

                    if (item.ShowAsType == ReportShowAsType.Table)
                    {
                        // Items in the missing-indexes category get the MissingIndex table type;
                        // all other tables use Default.
                        var tableItem = new Table(item)
                        {
                            Type = item.ResourcesCategory.Id == (int)MeasurementGroup.MissingIndexes ?
                                TableType.MissingIndex : TableType.Default
                        };

                        currFor.Items.Add(tableItem);
                    }
                    else
                    {
                        var chart = new Chart(item)
                        {
                            Type = ConvertFromShowAsType(item.ShowAsType)
                        };
                        currFor.Items.Add(chart);
                    }
                }

                //add only if it's a database (its not the first for)
                if ((filterOption & FilterOptions.Databases) == FilterOptions.Databases)
                {
                    forElems.Add(currFor);
                }
            }

            return ConnectForElements(forElems);
        }

        /// <summary>
        /// Links each element to the next one, working backwards: for [A, B, C], B.NestedFor
        /// becomes C, then A.NestedFor becomes B. A one-element list is unchanged, and the same
        /// list is returned.
        /// </summary>
        private List<For> ConnectForElements(List<For> forElements)
        {
            for (int i = forElements.Count - 1; i > 0; i--)
            {
                forElements[i - 1].NestedFor = forElements[i];
            }

            return forElements;
        }

        /// <summary>
        /// Unlike template items, concrete items carry the resolved source ids.
        /// </summary>
        private XmlItem GenerateXmlItem(CustomReportItemModel item)
        {
            var resources = ResolveItemSources(item);

            if (item.ShowAsType == ReportShowAsType.Table)
            {
                var tableItem = new Table(item)
                {
                    Type = item.ResourcesCategory.Id == (int)MeasurementGroup.MissingIndexes ?
                                 TableType.MissingIndex : TableType.Default,
                    Sources = resources
                };

                return tableItem;
            }
            else
            {
                var chart = new Chart(item)
                {
                    Type = ConvertFromShowAsType(item.ShowAsType),
                    Sources = resources
                };

                return chart;
            }
        }

        /// <summary>
        /// Groups give the selected servers' parent ids, which are not deduplicated; Databases give
        /// database ids; any other type gives server ids.
        /// </summary>
        private List<Guid> ResolveItemSources(CustomReportItemModel item)
        {
            if (item.ReportType == FilterOptions.Groups)
            {
                return item.Sources.SelectedServers.Select(s => s.ParentId).ToList();
            }

            if (item.ReportType == FilterOptions.Databases)
            {
                return item.Sources.SelectedDatabases.Select(db => db.Id).ToList();
            }

            return item.Sources.SelectedServers.Select(s => s.Id).ToList();
        }

        /// <summary>
        /// Show-as types with no mapping fall back to Line; ConvertToShowAsType maps the other way.
        /// </summary>
        private ChartType ConvertFromShowAsType(ReportShowAsType showAs)
        {
            switch (showAs)
            {
                case ReportShowAsType.LineGraph:
                    return ChartType.Line;
                case ReportShowAsType.StackedAreaGraph:
                    return ChartType.Area;
                case ReportShowAsType.StackedBarGraph:
                    return ChartType.Bar;
                default:
                    return ChartType.Line;
            }
        }

        /// <summary>
        /// Template items are gathered from every For in the chain without server or database
        /// selections, while concrete items have them rebuilt from the stored ids through the
        /// service.
        /// </summary>
        public void GenerateJsonData()
        {
            Items = new List<CustomReportItemModel>();

            if (IsTemplate)
            {
                var forElement = ForElement;
                while (forElement != null)
                {
                    Items.AddRange(GenerateJsonItems(forElement.Items));
                    forElement = forElement.NestedFor;
                }
            }
            else
            {
                Items.AddRange(GenerateJsonItems(XmlItems, false));
            }

            // Recomputed from the rebuilt items, so any FilterOptions value set earlier is
            // replaced.
            FilterOptions = ResolveItemsFilterOptions();
        }

        /// <summary>
        /// Nulls and titles are skipped, and a null from ComputeXmlItem (the details table) is
        /// dropped; with isTemplate left true, items keep only the additional options from
        /// ComputeXmlItem.
        /// </summary>
        private List<CustomReportItemModel> GenerateJsonItems(ArrayList xmlItems, bool isTemplate = true)
        {
            var jsonItems = new List<CustomReportItemModel>();

            foreach (var item in xmlItems)
            {
                if (item == null || item is Title)
                {
                    continue;
                }

                var jsonItem = ComputeXmlItem(item as XmlItem);
                if (jsonItem != null)
                {
                    if (!isTemplate)
                    {
                        var itemSources = GetItemSources(item as XmlItem);
                        jsonItem.Sources.SelectedServers = itemSources.SelectedServers;
                        jsonItem.Sources.SelectedDatabases = itemSources.SelectedDatabases;
                    }

                    jsonItems.Add(jsonItem);
                }
            }

            return jsonItems;
        }

        /// <summary>
        /// Returns null for the details table; otherwise each enum-coded option is checked against
        /// its allowed values, and an invalid value becomes -1 and then a null option. Metrics and
        /// wait types are fetched from the service on every call.
        /// </summary>
        private CustomReportItemModel ComputeXmlItem(XmlItem xmlItem)
        {
            var computedItem = new CustomReportItemModel();

            if (xmlItem is Table &&
                (xmlItem as Table).Rows != null &&
                (xmlItem as Table).Rows.Any())
            {
                //this is report details table
                return null;
            }

            var metrics = SelsaRen.Monitor.Communication.Communication.Invoke.GetAllCustomReportMetrics().ToList();

            var validGroups = Enum.GetValues(typeof(MeasurementGroup)).Cast<MeasurementGroup>();

            var waitType = SelsaRen.Monitor.Communication.Communication.Invoke.GetAllWaitTypes()
              .FirstOrDefault(wt => wt.WaitTypeName == xmlItem.WaitType);

            var alertStates = Enum.GetValues(typeof(AlertState)).Cast<AlertState>().Select(astate => (int)astate);
            var selectedAlertState = alertStates.Contains(xmlItem.AlertState) ? xmlItem.AlertState : -1;

            var alertSeverities = Enum.GetValues(typeof(AlertSeverity)).Cast<AlertSeverity>().Select(asev => (int)asev);
            var selectedAlertSeverity = alertSeverities.Contains(xmlItem.AlertSeverity) ? xmlItem.AlertSeverity : -1;

            // Only multiples of ten from 10 to 90 are accepted: 30 becomes "30% fragmentation",
            // while 35 leaves the fragmentation option null.
            int[] indexFragmentations = {10, 20, 30, 40, 50, 60, 70, 80, 90};
            var selectedIndexFragmentation = indexFragmentations.Contains(xmlItem.Fragmentation) ? xmlItem.Fragmentation : -1;

            computedItem.Id = xmlItem.Id;
            computedItem.ReportType = xmlItem.FilterOptions;
            // Single throws when ResourcesCategory matches no MeasurementGroup value, so such an
            // item stops the whole conversion.
            computedItem.ResourcesCategory = validGroups.
                Where(c => (int)c == xmlItem.ResourcesCategory).
                Select(c => new CustomReportResourceCategoryModel { Id = (int)c }).Single();

            // Keeps the metrics whose Id matches any stored resource id, in the order of the
            // service's metric list rather than the XML.
            computedItem.Resources = metrics.Where(r => xmlItem.Resources.Any(res => res.Equals(r.Id))).
                Select(r => new CustomReportResourceModel
                {
                    Id = r.Id,
                    Name = r.Name,
                    CategoryId = r.CategoryId,
                    ReportType = r.ReportType,
                    ShowAsType = r.ShowAsType,
                    HasWaitType = r.HasWaitType,
                    HasAlertSeverity = r.HasAlertSeverity,
                    HasAlertState = r.HasAlertState,
                    HasFragmentation = r.HasFragmentation
                }).ToList();

            // The wait type option's Id is the hash code of the wait type's Id, not the Id itself.
            computedItem.Sources = new ViewForSelectElement()
            {
                SelectedWaitType = waitType == null ? null : new AdditionalOptionsItemViewModel
                {
                    Id = waitType.Id.GetHashCode(),
                    Name = waitType.WaitTypeName
                },
                SelectedAlertState = selectedAlertState == -1 ? null : new AdditionalOptionsItemViewModel
                {
                    Id = selectedAlertState,
                    Name = EnumHelper.GetEnumDescription((AlertState)selectedAlertState)
                },
                SelectedAlertSeverity = selectedAlertSeverity == -1 ? null : new AdditionalOptionsItemViewModel
                {
                    Id = selectedAlertSeverity,
                    Name = EnumHelper.GetEnumDescription((AlertSeverity)selectedAlertSeverity)
                },
                SelectedFragmentation = selectedIndexFragmentation == -1 ? null : new AdditionalOptionsItemViewModel
                {
                    Id = selectedIndexFragmentation,
                    Name = string.Format("{0}% fragmentation", selectedIndexFragmentation)
                }
            };

            if (xmlItem is Table)
            {
                computedItem.ShowAsType = ReportShowAsType.Table;
            }
            else
            {
                // Any item that is not a Table is read as a Chart.
                computedItem.ShowAsType = ConvertToShowAsType((xmlItem as Chart).Type);
            }


            return computedItem;
        }

        private ReportShowAsType ConvertToShowAsType(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.Line:
                    return ReportShowAsType.LineGraph;
                case ChartType.Area:
                    return ReportShowAsType.StackedAreaGraph;
                case ChartType.Bar:
                    return ReportShowAsType.StackedBarGraph;
                default:
                    return ReportShowAsType.LineGraph;
            }
        }

        /// <summary>
        /// All servers are loaded once and then filtered by report type: Groups keep servers whose
        /// ParentId is a stored id, Databases look up each database by id and keep the servers that
        /// own them, and any other type keeps servers whose Id is stored. SelectedDatabases is
        /// assigned only in the Databases branch.
        /// </summary>
        private ViewForSelectElement GetItemSources(XmlItem xmlItem)
        {
            var sources = new ViewForSelectElement();
            var servers = SelsaRen.Monitor.Communication.Communication.Invoke.GetAllServers().ToList();

            if (xmlItem.FilterOptions == FilterOptions.Groups)
            {
                servers = servers.Where(s => xmlItem.Sources.Contains(s.ParentId)).ToList();
            }
            else if (xmlItem.FilterOptions == FilterOptions.Databases)
            {
                sources.SelectedDatabases = new List<ReportViewItem>();
                foreach (var source in xmlItem.Sources)
                {
                    // single databases
                    var db = SelsaRen.Monitor.Communication.Communication.Invoke.GetDatabaseById(source);
                    sources.SelectedDatabases.Add(new ReportViewItem
                    {
                        Id = db.Id,
                        Name = db.Name,
                        ParentId = db.ParentId,
                        ParentName = String.Empty
                    });
                }

                // filter servers
                servers = servers.Where(s =>
                    sources.SelectedDatabases.Select(db => db.ParentId).Contains(s.Id)).ToList();
            }
            else
            {
                servers = servers.Where(s => xmlItem.Sources.Contains(s.Id)).ToList();
            }

            sources.SelectedServers = servers.Select(s => new ReportViewItem
            {
                Id = s.Id,
                Name = SharedHelpers.GetServerFullName(s),
                ParentId = s.ParentId,
                ParentName = String.Empty,
                CloudType = s.CloudType
            }).ToList();

            return sources;
        }

        /// <summary>
        /// ORs the flags of every item, e.g. a Servers item and a Databases item give
        /// Servers|Databases; empty Items gives the value 0.
        /// </summary>
        private FilterOptions ResolveItemsFilterOptions()
        {
            int value = 0;
            foreach (var item in Items)
            {
                value |= (int)item.ReportType;
            }
            return (FilterOptions) value;
        }
    }
}
