/*
 * Carries one trace filter condition as four values set by the constructor: a trace column, a
 * logical operator, a comparison operator and an untyped Value. Only LogicalOperation can change
 * afterwards, as its setter alone is public.
 */
using System;
using SelsaRen.Comply.Processor.Distributed.Trace;

namespace SelsaRen.Comply.Processor.Distributed.Managers
{
    public class TraceFilterParameter
    {
        public TraceFilterParameter(TraceColumnId columnId, TraceFilterLogicalOperator logicalOperation, TraceFilterComparisonOperator comparisonOperation, Object value)
        {
            ColumnId = columnId;
            LogicalOperation = logicalOperation;
            ComparisonOperation = comparisonOperation;
            Value = value;
        }

        public TraceColumnId ColumnId { get; private set; }

        public TraceFilterLogicalOperator LogicalOperation { get; set; }

        public TraceFilterComparisonOperator ComparisonOperation { get; private set; }

        public Object Value { get; private set; }
    }
}
