using System;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// How a measurement value is taken and reported; bit flags.
    /// </summary>
    [Serializable]
    [Flags]
    public enum MeasurementSettings
    {
        Simple = 0,
        CumulativeSingle = 1,
        IsCumulative = CumulativeSingle,
        CalculatePerSecond = CumulativeSingle,
        ReportAlways = 2,
        ChangedOnce = 4,
        ChangedMultiple = 8,
        Execution_Time = 16,
        IsExecutionTime = Execution_Time,
        Availability = 32,
        SourceStatus = 64,
        IsStatusMetric = SourceStatus,
        HasMultipleInstances = 128,
        IsWholeNumber = 256,
        IsNotAzure = 512,
        eRemote = 1024,
        RawValue = 2048,
        CalculatePercentages = 4096
    }
}
