/*
 * Holds the option lists a report editor offers: resources, categories, and the wait types, alert
 * severities, alert states, fragmentations and metrics to pick from. Resource and Category carry
 * the same fields as CustomReportResourceModel and CustomReportResourceCategoryModel, with
 * Resource adding HasMetrics. Unlike ViewForSelectElement, none of these lists is created by the
 * constructor, so each stays null until assigned.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Monitor.Web.Model.PresentationModel.Values;
using SelsaRen.Monitor.Web.Model.PresentationModel.Metrics;
using SelsaRen.Monitor.Shared.CRD.Types;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports
{
    public class ViewListForResources
    {
        #region Constructors
        public ViewListForResources()
        {

        }

        #endregion

        #region Properties

        public List<Resource> Resources { get; set; }
        public List<Category> Categories { get; set; }
        public List<AdditionalOptionsItemViewModel> WaitTypes { get; set; }
        public List<AdditionalOptionsItemViewModel> AlertSeverities { get; set; }
        public List<AdditionalOptionsItemViewModel> AlertStates { get; set; }
        public List<AdditionalOptionsItemViewModel> Fragmentations { get; set; }
        public List<MetricReportModel> Metrics { get; set; }

        #endregion
    }

    public class Resource
    {
        #region Constructors

        public Resource()
        {

        }

        #endregion

        #region Properties

        public Guid Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// ShowAsType is a string here, while CustomReportItemModel uses the ReportShowAsType enum
        /// under the same name, so copying between them needs a conversion.
        /// </summary>
        public string ShowAsType { get; set; }

        public FilterOptions ReportType { get; set; }

        public int CategoryId { get; set; }

        public bool HasWaitType { get; set; }

        public bool HasAlertSeverity { get; set; }

        public bool HasAlertState { get; set; }

        public bool HasFragmentation { get; set; }

        public bool HasMetrics { get; set; }

        #endregion
    }

    public class Category
    {
        #region Constructors

        public Category()
        {

        }

        #endregion

        #region Properties

        public int Id { get; set; }

        public string Name { get; set; }

        public bool IsSingleResource { get; set; }

        public bool IsSingleSource { get; set; }

        #endregion
    }
}
