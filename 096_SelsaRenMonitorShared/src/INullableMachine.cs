/*
 * Contract for types with a machine Guid that may be null.
 */
using System;

namespace SelsaRen.Monitor.Shared
{
    public interface INullableMachine
    {
        Guid? MachineId { get; set; }
    }
}
