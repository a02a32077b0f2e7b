namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// Delivered is zero and covers a subquery used as a derived table; the others name the
    /// predicate that wraps it.
    /// </summary>
    public enum SubQueryKind
    {
        /// <summary>
        /// SubQuery outputs delivered table.        
        /// </summary>
        Delivered = 0,
        Exists,
        NotExists,
        Any,
        Some,
        All,
        In,
        NotIn
    }
}
