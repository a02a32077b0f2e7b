namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// A CREATE or ALTER FUNCTION statement.
    /// </summary>
    public sealed class CreateFunction : CreateParametrizedModuleStatement
    {
        public CreateFunction(StatementBuilder builder) : base(builder) { }

        internal override string el_specific_part_name => "function";
    }
}
