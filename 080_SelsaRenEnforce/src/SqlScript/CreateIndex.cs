namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// A CREATE INDEX statement.
    /// </summary>
    public sealed class CreateIndex : DDLStatement
    {
        public CreateIndex(StatementBuilder builder) : base(builder) { }

        internal override string el_specific_part_name => "index";
    }
}
