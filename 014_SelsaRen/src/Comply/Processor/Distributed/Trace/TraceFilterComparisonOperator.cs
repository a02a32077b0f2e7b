/*
 * Operators for comparing a trace filter value, numbered from 0 for Equal through 7 for NotLike.
 */
namespace SelsaRen.Comply.Processor.Distributed.Trace
{
    public enum TraceFilterComparisonOperator
    {
        Equal = 0,
        NotEqual,
        GreaterThan,
        LessThan,
        GreaterThanOrEqual,
        LessThanOrEqual,
        Like,
        NotLike
    }
}
