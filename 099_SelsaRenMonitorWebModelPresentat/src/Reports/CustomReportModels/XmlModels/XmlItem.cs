/*
 * Base for report XML elements built from a CustomReportItemModel. It copies the item's id, filter
 * option, resource category and resource Guids into XML attributes and builds the element's query
 * text. The constructor reads the custom report metric catalog through
 * Communication.Communication.Invoke and joins the names of metrics whose Id is among the item's
 * resources. The datasource of the metric matching the first resource becomes a query template,
 * and named tokens in it are replaced with the item's selections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Communication;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports.CustomReportModels.XmlModels
{
    public class XmlItem
    {
        /// <summary>
        /// A one-slot array written as element text; the item constructor fills slot 0, and a
        /// parameterless instance holds null there.
        /// </summary>
        [XmlText]
        public string[] Query { get; set; } = new string[1];

        public XmlItem()
        {
        }

        public XmlItem(CustomReportItemModel item)
        {
            Id = item.Id;

            Name = string.Join(", ",
                Communication.Communication.Invoke.GetAllCustomReportMetrics().Where(m =>
                        item.Resources.Select(r => r.Id).Contains(m.Id))
                    .Select(m => m.Name));

            FilterOptions = item.ReportType;

            ResourcesCategory = item.ResourcesCategory.Id;

            Resources = item.Resources.Select(r => r.Id).ToList();

            // One quoted, space-separated list: two resources give 'guidA guidB', with single
            // quotes around the whole list.
            var resources = $"'{string.Join(" ", item.Resources.Select(r => r.Id).ToArray().Select(r => r.ToString()).ToArray())}'";

            // The catalog is fetched again here; if no metric matches the first resource, or there
            // are no resources, the template is empty and the replacements below leave it empty.
            var customReportMetricsType = Communication.Communication.Invoke.GetAllCustomReportMetrics()
                .FirstOrDefault(r => r.Id == item.Resources?.FirstOrDefault()?.Id);
            Query[0] = customReportMetricsType == null ? string.Empty : customReportMetricsType.Datasource;

            // A missing selection becomes an empty string; wait type keeps its name, the other
            // three keep their Id as text.
            var selectedWaitType = item.Sources.SelectedWaitType == null ? string.Empty : item.Sources.SelectedWaitType.Name;
            var selectedAlertState = item.Sources.SelectedAlertState == null ? string.Empty : item.Sources.SelectedAlertState.Id.ToString();
            var selectedAlertSeverity = item.Sources.SelectedAlertSeverity == null ? string.Empty : item.Sources.SelectedAlertSeverity.Id.ToString();
            var selectedFragmentation = item.Sources.SelectedFragmentation == null ? string.Empty : item.Sources.SelectedFragmentation.Id.ToString();

            WaitType = selectedWaitType;
            // An empty selection fails TryParse, so the attribute becomes -1.
            AlertState = int.TryParse(selectedAlertState, out var alertState) ? alertState : -1;
            AlertSeverity = int.TryParse(selectedAlertSeverity, out var alertSeverity) ? alertSeverity : -1;
            Fragmentation = int.TryParse(selectedFragmentation, out var fragmentation) ? fragmentation : -1;

            // Plain text replacement in this order: FilterOptions becomes the report type number,
            // Resources the quoted list, SelectedWaitType the name in single quotes with inner
            // quotes doubled (a'b becomes 'a''b'), and the other three tokens their Id text or
            // nothing.
            Query[0] = Query[0]
                .Replace(nameof(FilterOptions), ((int)item.ReportType).ToString())
                .Replace(nameof(Resources), resources)
                .Replace("SelectedWaitType", "'" + (selectedWaitType ?? string.Empty).Replace("'", "''") + "'")
                .Replace("SelectedAlertState", selectedAlertState)
                .Replace("SelectedAlertSeverity", selectedAlertSeverity)
                .Replace("SelectedFragmentation", selectedFragmentation);
        }

        [XmlAttribute("Id")]
        public int Id { get; set; }

        [XmlAttribute("FilterOptions")]
        public FilterOptions FilterOptions { get; set; }

        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("ResourcesCategory")]
        public int ResourcesCategory { get; set; }

        [XmlAttribute("Resources")]
        public List<Guid> Resources { get; set; }

        [XmlAttribute("Sources")]
        public List<Guid> Sources { get; set; }

        [XmlAttribute("WaitType")]
        public string WaitType { get; set; }

        /// <summary>
        /// -1 marks no selection, as set by the constructor; AlertSeverity and Fragmentation follow
        /// the same rule.
        /// </summary>
        [XmlAttribute("AlertState")]
        public int AlertState { get; set; }

        [XmlAttribute("AlertSeverity")]
        public int AlertSeverity { get; set; }

        [XmlAttribute("Fragmentation")]
        public int Fragmentation { get; set; }
    }
}
