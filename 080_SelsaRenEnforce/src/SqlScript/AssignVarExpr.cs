namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// A SET @variable statement, or a SELECT without FROM that assigns variables.
    /// </summary>
    public sealed class AssignVarExpr : Statement
    {
        public AssignVarExpr(StatementBuilder builder) : base(builder) { }
    }
}
