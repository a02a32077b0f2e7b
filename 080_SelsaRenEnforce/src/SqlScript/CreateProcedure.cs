namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// A CREATE or ALTER PROC[EDURE] statement.
    /// </summary>
    public sealed class CreateProcedure : CreateParametrizedModuleStatement
    {
        public CreateProcedure(StatementBuilder builder) : base(builder) { }

        internal override string el_specific_part_name => "procedure";
    }
}
