/*
 * Bit flags describing a measurement; each nonzero value is a distinct power of two, so several
 * flags combine with bitwise OR.
 */
using System;

namespace SelsaRen.Monitor.Core.Measurements
{
    [Serializable]
    [Flags]
    public enum MeasurementFlags
    {
        None                    = 0,
        IsCumulative            = 1,
        IsNotPerSecond          = 2,
        HasMultipleInstances    = 4,
        IsStatusMetric          = 8,
        IsSourceStatus          = 16,
        IsExecutionTime         = 32
    }
}
