/*
 * Contract for types with a device Guid that may be null.
 */
using System;

namespace SelsaRen.Monitor.Shared
{
    public interface INullableDevice
    {
        Guid? DeviceId { get; set; }
    }
}
