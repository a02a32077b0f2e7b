/*
 * Holds one custom report item as plain settable properties: its id, display type, report type,
 * resource category, chosen resources and, in Sources, the servers, databases, devices, options
 * and metrics picked for it.
 */
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Web.Model.Util;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports.CustomReportModels
{
    public class CustomReportItemModel
    {
        #region Properties

        public int Id { get; set; }

        public ReportShowAsType ShowAsType { get; set; }

        public FilterOptions ReportType { get; set; }

        public CustomReportResourceCategoryModel ResourcesCategory { get; set; }

        public List<CustomReportResourceModel> Resources { get; set; }

        public ViewForSelectElement Sources { get; set; }


        #endregion
    }
}
