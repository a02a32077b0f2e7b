/*
 * User access mode: Multiple zero, Single one, Restricted two, not in declaration order.
 */
using System;

namespace SelsaRen.Enforce.SqlServer
{
    public enum DatabaseUserAccess
    {
        Multiple = 0,
        Restricted = 2,
        Single = 1
    }
}
