/*
 * Joins trace filter conditions; And is 0 and Or is 1.
 */
namespace SelsaRen.Comply.Processor.Distributed.Trace
{
    public enum TraceFilterLogicalOperator
    {
        And = 0x0,//AND
        Or  = 0x1 //OR
    }
}
