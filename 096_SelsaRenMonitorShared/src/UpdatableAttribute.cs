/*
 * Marker attributes: Updatable adds a property to generated UPDATE columns, and IgnoreBulk removes
 * it from INSERT and UPDATE columns.
 */
using System;

namespace SelsaRen.Monitor.Shared
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    [Serializable]
    public class UpdatableAttribute: Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    [Serializable]
    public class IgnoreBulkAttribute : Attribute
    {
    }
}
