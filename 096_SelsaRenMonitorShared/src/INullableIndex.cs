/*
 * Contract for types with an index Guid that may be null.
 */
using System;

namespace SelsaRen.Monitor.Shared
{
    public interface INullableIndex
    {
        Guid? IndexId { get; set; }
    }
}
