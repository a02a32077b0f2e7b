namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// A comment in the script.
    /// </summary>
    public sealed class Comment : Statement
    {
        public Comment(StatementBuilder builder) : base(builder) { }
    }
}
