namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// An OPEN cursor statement.
    /// </summary>
    public sealed class CursorOpen : CursorBase
    {
        public CursorOpen(StatementBuilder builder) : base(builder) { }
    }
}
