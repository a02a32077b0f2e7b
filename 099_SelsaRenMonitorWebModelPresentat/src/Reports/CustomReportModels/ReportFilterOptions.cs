using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Monitor.Shared.CRD.Types;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports.CustomReportModels
{
    public static class ReportFilterOptions
    {
        /// <summary>
        /// The single options a combined filter value is made of.
        /// </summary>
        public static List<FilterOptions> ResolveFilterOptions(FilterOptions filterOptions)
        {
            return Enum.GetValues(typeof(FilterOptions)).Cast<FilterOptions>().Distinct()
                .Where(o => o != 0 && (filterOptions & o) == o)
                .ToList();
        }
    }
}
