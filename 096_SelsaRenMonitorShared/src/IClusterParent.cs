/*
 * Lets implementing types expose a settable cluster parent Guid that may be null.
 */
using System;

namespace SelsaRen.Monitor.Shared
{
    public interface IClusterParent
    {
        Nullable<Guid> ClusterParent { get; set; }
    }
}
