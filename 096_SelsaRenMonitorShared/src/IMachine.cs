/*
 * Contract for types that carry a settable machine Guid.
 */
using System;

namespace SelsaRen.Monitor.Shared
{
    public interface IMachine
    {
        Guid MachineId { get; set; }
    }
}
