namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// A DEALLOCATE cursor statement.
    /// </summary>
    public sealed class CursorDeallocate : CursorBase
    {
        public CursorDeallocate(StatementBuilder builder) : base(builder) { }
    }
}
