namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// A DECLARE CURSOR statement.
    /// </summary>
    public sealed class CursorDeclare : CursorBase
    {
        public CursorDeclare(StatementBuilder builder) : base(builder) { }
    }
}
