/*
 * Lets a type expose its display properties as one enumerable sequence.
 */
using System.Collections.Generic;

namespace SelsaRen.QueryExecutionPlan.Deadlocks.Interop.Diagram
{
    public interface IHasProperties
    {
        IEnumerable<DiagramProperty> Properties { get; }
    }
}
