/*
 * Object kinds a synonym can point to, from Table (one) to ClrAggregateFunction (twelve), with no
 * gaps.
 */
namespace SelsaRen.Enforce.SqlServer
{
    public enum SynonymBaseType
    {
        ClrAggregateFunction = 12,
        ClrScalarFunction = 10,
        ClrStoredProcedure = 9,
        ClrTableValuedFunction = 11,
        ExtendedStoredProcedure = 7,
        /// <summary>
        /// None is zero, so an unset base type reads as None.
        /// </summary>
        None = 0,
        ReplicationFilterProcedure = 8,
        SqlInlineTableValuedFunction = 6,
        SqlScalarFunction = 4,
        SqlStoredProcedure = 3,
        SqlTableValuedFunction = 5,
        Table = 1,
        View = 2
    }
}
