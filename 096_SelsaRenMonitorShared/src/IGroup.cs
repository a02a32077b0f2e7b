/*
 * Contract for types that carry a settable group Guid.
 */
using System;

namespace SelsaRen.Monitor.Shared
{
    public interface IGroup
    {
        Guid GroupId { get; set; }
    }
}
