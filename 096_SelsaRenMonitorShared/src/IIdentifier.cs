/*
 * Contract for types identified by a settable Guid named Id.
 */
using System;

namespace SelsaRen.Monitor.Shared
{
    public interface IIdentifier
    {
        Guid Id { get; set; }
    }
}
