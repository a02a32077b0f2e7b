/*
 * Object kinds a DROP statement can target; Unknown is zero, the default.
 */
using System;

namespace SelsaRen.Enforce.SqlScript
{
    public enum DroppedObjectType
    {
        Unknown = 0,
        Table,
        Procedure,
        View,
        Trigger,
        Function,
        Index,
        Type
    }
}
