/*
 * Like IDatabase, but the database Guid may be null.
 */
using System;

namespace SelsaRen.Monitor.Shared
{
    public interface INullableDatabase
    {
        Guid? DatabaseId { get; set; }
    }
}
