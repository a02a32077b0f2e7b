namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// A CREATE TYPE statement.
    /// </summary>
    public sealed class CreateType : DDLStatement
    {
        public CreateType(StatementBuilder builder) : base(builder) { }

        internal override string el_specific_part_name => "type";
    }
}
