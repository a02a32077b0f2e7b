namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// A CREATE TABLE statement.
    /// </summary>
    public sealed class CreateTable : CreateColumned
    {
        public CreateTable(StatementBuilder builder) : base(builder) { }

        internal override string el_specific_part_name => "table";
    }
}
