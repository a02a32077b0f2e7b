namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// A CLOSE cursor statement.
    /// </summary>
    public sealed class CursorClose : CursorBase
    {
        public CursorClose(StatementBuilder builder) : base(builder) { }
    }
}
