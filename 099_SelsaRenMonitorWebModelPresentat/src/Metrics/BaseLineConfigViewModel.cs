/*
 * Carries one measurement's baseline view settings: identifiers, a subsystem type, axis scaling
 * flags, optional threshold and bounds, a date window, config value entries and a metric config.
 */
using SelsaRen.Monitor.Web.Model.PresentationModel.Subsystem;
using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class BaseLineConfigViewModel
    {
        public Guid Id { get; set; }

        public Guid MeasurementId { get; set; }

        public string Name { get; set; }

        public SubsystemEnum MeasurementType { get; set; }

        public bool IsLogarithmicAxis { get;  set; }

        public bool UsePercentScale { get; set; }

        /// <summary>
        /// Nullable, so null can mean no value is set.
        /// </summary>
        public double? HighThresholdValue { get; set; }

        public double? Min { get; set; }

        public double? Max { get; set; }

        public DateTime DateFrom { get; set; }

        public DateTime DateTo { get; set; }

        public List<BaseLineConfigValueModel> ConfigValues { get; set; }

        public MetricConfigModel MetricConfig { get; set; }

        public BaseLineConfigViewModel()
        {
            // Starts empty so callers can add entries without a null check.
            ConfigValues = new List<BaseLineConfigValueModel>();
        }
    }
}
