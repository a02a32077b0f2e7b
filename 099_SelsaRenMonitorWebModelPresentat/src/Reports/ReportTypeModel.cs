/*
 * Describes a report type: its identity, its category, its filter options, whether it is a
 * template, and which extra option kinds apply to it.
 */
using SelsaRen.Monitor.Shared.CRD.Types;
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports
{
    public class ReportTypeModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Guid CategoryId { get; set; }
        public string CategoryName { get; set; }
        public FilterOptions FilterOptions { get; set; }
        public bool IsTemplate { get; set; }
        /// <summary>
        /// The five Has flags name the same option kinds that AdditionalOptionsViewModel keeps
        /// lists for.
        /// </summary>
        public bool HasWaitType { get; set; }
        public bool HasAlertSeverity { get; set; }
        public bool HasAlertState { get; set; }
        public bool HasFragmentation { get; set; }
        public bool HasMetrics { get; set; }
    }
}
