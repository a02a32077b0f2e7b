namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// A FETCH cursor statement.
    /// </summary>
    public sealed class CursorFetch : CursorBase
    {
        public CursorFetch(StatementBuilder builder) : base(builder) { }
    }
}
