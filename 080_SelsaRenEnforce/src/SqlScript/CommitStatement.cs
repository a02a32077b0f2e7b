namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// A COMMIT [TRAN[SACTION]] statement.
    /// </summary>
    public sealed class CommitStatement : Statement
    {
        public CommitStatement(StatementBuilder builder) : base(builder) { }
    }
}
