namespace SelsaRen.Comply.Processor.Distributed.Trace
{
    /// <summary>
    /// Logical operator used when filtering objects in trace
    /// </summary>
    internal enum TraceFilterLogicalOperator : int
    {
        /// <summary>
        /// Logical AND
        /// </summary>
        And = 0,
        
        /// <summary>
        /// Logical OR
        /// </summary>
        Or = 1
    }
}
