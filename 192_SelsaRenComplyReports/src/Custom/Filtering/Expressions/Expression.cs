/*
 * Two enums, seven operators and six value kinds, each numbered from 0 in declaration order.
 */
using System;

namespace SelsaRen.Comply.Reports.Custom.Filtering.Expressions
{
    public enum OperatorTypes
    {
        Equal,
        NotEqual,
        GreaterThan,
        LessThan,
        Like,
        NotLike,
        Between
    }

    public enum ValueTypes
    {
        String,
        DateTime,
        Integer,
        Enum,
        AccessedObjectsList,
        Bit
    }
}
