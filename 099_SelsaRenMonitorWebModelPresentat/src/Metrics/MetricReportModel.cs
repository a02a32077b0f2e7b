/*
 * Describes one report entry by Guid, name and parent name, with its FilterOptions value and a
 * device type number.
 */
using System;
using SelsaRen.Monitor.Shared.CRD;
using SelsaRen.Monitor.Shared.CRD.Types;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class MetricReportModel
    {
        public Guid Id { get; set; }
        public FilterOptions FilterOptions { get; set; }
        public string Name { get; set; }
        public string ParentName { get; set; }
        public int DeviceType { get; set; }
    }
}
