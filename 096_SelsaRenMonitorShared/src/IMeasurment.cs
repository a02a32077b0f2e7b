/*
 * Contract for types tied to a measurement through a settable Guid.
 */
using System;

namespace SelsaRen.Monitor.Shared
{
    public interface IMeasurment
    {
        Guid MeasurementId { get; set; }
    }
}
