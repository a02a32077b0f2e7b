/*
 * Exposes a settable telemetry switch and an event that signals option changes.
 */
using System;

namespace SelsaRen.Common.ReactiveTelemetry
{
    public interface ITelemetryOptions
    {
        event Action TelemetryOptionsChanged;
        bool TelemetryOn { get; set; }
    }
}
