/*
 * Contract for types with a server Guid that may be null.
 */
using System;

namespace SelsaRen.Monitor.Shared
{
    public interface INullableServer
    {
        Guid? ServerId { get; set; }
    }
}
