/*
 * Reads one item of a custom report stored in the older format and maps its integer codes onto the
 * shared CRD enums.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.CRD;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports.CustomReportModels.OldCustomReportModels
{
    public class OldCustomReportItemModel
    {
        #region Properties

        public int ShowAs { get; set; }
        public int ReportType { get; set; }
        public Guid DataSource { get; set; }
        public List<Guid> Metrics { get; set; }

        /// <summary>
        /// A direct cast, so any int is accepted, including values with no named ReportShowAsType
        /// member.
        /// </summary>
        public ReportShowAsType ResolvedShowAs => (ReportShowAsType)ShowAs;

        public SelsaRen.Monitor.Shared.CRD.Types.FilterOptions ResolvedReprotType
        {
            get
            {
                // Codes 1, 2 and 3 map to System, UserDefinedInstance and UserDefinedDatabase; any
                // other code, 0 included, falls back to UserDefinedInstance.
                switch (ReportType)
                {
                    case 1: return SelsaRen.Monitor.Shared.CRD.Types.FilterOptions.System;
                    case 2: return SelsaRen.Monitor.Shared.CRD.Types.FilterOptions.UserDefinedInstance;
                    case 3: return SelsaRen.Monitor.Shared.CRD.Types.FilterOptions.UserDefinedDatabase;
                    default: return SelsaRen.Monitor.Shared.CRD.Types.FilterOptions.UserDefinedInstance;
                }
            }
        }

        #endregion
    }
}
