/*
 * Contract for types linked to a parent by a settable Guid.
 */
using System;

namespace SelsaRen.Monitor.Shared
{
    public interface IParent
    {
        Guid ParentId { get; set; }
    }
}
