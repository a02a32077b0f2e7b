/*
 * Holds a custom report in the older format and derives one combined FilterOptions value from all
 * of its items.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Monitor.Shared.CRD;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports.CustomReportModels.OldCustomReportModels
{
    public class OldCustomReportModel
    {
        #region Properties

        public Guid Id { get; set; }
        public string Name { get; set; }
        public string ReportType { get; set; }
        public string Selection { get; set; }
        public string TitleHeader { get; set; }
        public List<OldCustomReportItemModel> ListContent { get; set; }
        public DateTimeOffset Date { get; set; }

        /// <summary>
        /// Recomputed on every read, so it follows later changes to ListContent.
        /// </summary>
        public SelsaRen.Monitor.Shared.CRD.Types.FilterOptions ResolvedReportType =>
            ResolveReportType();

        #endregion

        #region Convert types to new CRD structure

        /// <summary>
        /// Bitwise ORs the items' resolved report types, treating FilterOptions as flags; items
        /// resolving to System and UserDefinedDatabase give one value with both flags set, and an
        /// empty list gives 0 cast to FilterOptions.
        /// </summary>
        private SelsaRen.Monitor.Shared.CRD.Types.FilterOptions ResolveReportType()
        {
            var resolvedReportType = 0;

            foreach (var item in ListContent)
                resolvedReportType = resolvedReportType | (int)item.ResolvedReprotType;

            return (SelsaRen.Monitor.Shared.CRD.Types.FilterOptions)resolvedReportType;
        }

        #endregion
    }
}
