/*
 * Contract for types that carry a settable, non-nullable database Guid.
 */
using System;

namespace SelsaRen.Monitor.Shared
{
    public interface IDatabase
    {
        Guid DatabaseId { get; set; }
    }
}
