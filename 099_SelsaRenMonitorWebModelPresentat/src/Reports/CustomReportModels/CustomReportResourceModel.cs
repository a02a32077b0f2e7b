/*
 * Describes one selectable resource for custom reports: a Guid id, a name, a category id, a report
 * type, a display type kept as a string, and four flags telling which extra filter options it
 * supports.
 */
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Web.Model.Util;
using System;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports.CustomReportModels
{
    public class CustomReportResourceModel
    {
        #region Properties

        public Guid Id { get; set; }

        public string Name { get; set; }

        public int CategoryId { get; set; }

        public FilterOptions ReportType { get; set; }

        public string ShowAsType { get; set; }

        public bool HasWaitType { get; set; }

        public bool HasAlertSeverity { get; set; }

        public bool HasAlertState { get; set; }

        public bool HasFragmentation { get; set; }

        #endregion
    }
}
