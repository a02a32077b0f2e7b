/*
 * Contract for types that carry a settable server Guid.
 */
using System;

namespace SelsaRen.Monitor.Shared
{
    public interface IServer
    {
        Guid ServerId { get; set; }
    }
}
