/*
 * Contract for types that carry a settable source Guid.
 */
using System;

namespace SelsaRen.Monitor.Shared
{
    public interface ISource
    {
        Guid SourceId { get; set; }
    }
}
