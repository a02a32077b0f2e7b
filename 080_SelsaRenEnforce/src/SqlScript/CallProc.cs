namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// An EXEC[UTE] statement that calls a procedure.
    /// </summary>
    public sealed class CallProc : ExecStatement
    {
        public CallProc(StatementBuilder builder) : base(builder) { }
    }
}
