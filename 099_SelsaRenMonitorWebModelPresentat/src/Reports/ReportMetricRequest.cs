/*
 * Pairs a ReportShowAsType value with a FilterOptions value, both shared types.
 */
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.CRD.Types;
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports
{
    public class ReportMetricRequest
    {
        public ReportShowAsType Type { get; set; }
        public FilterOptions ReportType { get; set; }
    }
}
