/*
 * Holds the settings for one measurement and the description of what it measures.
 * MeasurementConfig carries alert thresholds, period, enabled state, source and options.
 * MeasurementDesc carries the Tag text, the flags that steer result calculation in
 * MeasurementBase, the return type and the unit.
 */
using SelsaRen.Monitor.Core.Sources;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using System;

namespace SelsaRen.Monitor.Core.Measurements
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public class MeasurementConfig
    {
        public Guid? AlertActionProfileId { get; set; }
        public bool AlertEnabled { get; set; }
        public char AlertOperator { get; set; }
        public int AlertThresholdCounter { get; set; }
        public double? AlertThresholdValueHigh { get; set; }
        public double? AlertThresholdValueLow { get; set; }
        public double? AlertThresholdValueMedium { get; set; }
        public bool AlertUsingBaselines { get; set; }
        public bool Config { get; set; }
        public bool Enabled { get; set; }
        public Guid Id { get; set; }
        public MeasurementDesc MeasurmentDesc { get; set; }
        public long Period { get; set; }
        public SourceBase Source { get; set; }
        public Shared.ConfigOptions ConfigOptions { get; set; }

        /// <summary>
        /// Copies every property except ConfigOptions, which keeps its current value;
        /// MeasurmentDesc and Source are assigned as shared references rather than copies, so
        /// changes made through them show in both configs.
        /// </summary>
        public virtual void Update(MeasurementConfig config)
        {
            AlertActionProfileId = config.AlertActionProfileId;
            AlertEnabled = config.AlertEnabled;
            AlertOperator = config.AlertOperator;
            AlertThresholdCounter = config.AlertThresholdCounter;
            AlertThresholdValueHigh = config.AlertThresholdValueHigh;
            AlertThresholdValueLow = config.AlertThresholdValueLow;
            AlertThresholdValueMedium = config.AlertThresholdValueMedium;
            AlertUsingBaselines = config.AlertUsingBaselines;
            Config = config.Config;
            Enabled = config.Enabled;
            Id = config.Id;
            Period = config.Period;
            MeasurmentDesc = config.MeasurmentDesc;
            Source = config.Source;
        }
    }

    public class MeasurementDesc
    {
        public string Description { get; set; }
        /// <summary>
        /// Read by MeasurementBase.CalculateResult to choose cumulative, changed or period
        /// handling.
        /// </summary>
        public MeasurementSettings Flags { get; set; }
        public Guid Id { get; set; }
        public string Name { get; set; }
        public SelsaRen.Monitor.Shared.CRD.Types.MeasurementReturnType ReturnType { get; set; }
        /// <summary>
        /// Used as SQL text by the measurements and as a template whose %...% placeholders are
        /// filled in before use.
        /// </summary>
        public string Tag { get; set; }
        public MeasurementType Type { get; set; }
        public string UnitOfMeasurment { get; set; }
        public bool IsCustom { get; set; }
    }
#pragma warning restore CS1591
}
