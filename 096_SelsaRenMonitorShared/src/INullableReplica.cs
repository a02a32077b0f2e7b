/*
 * Contract for types with a replica Guid that may be null.
 */
using System;

namespace SelsaRen.Monitor.Shared
{
    public interface INullableReplica
    {
        Guid? ReplicaId { get; set; }
    }
}
