namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// An ALTER TABLE statement.
    /// </summary>
    public sealed class AlterTable : DDLStatement
    {
        public AlterTable(StatementBuilder builder) : base(builder) { }

        internal override string el_specific_part_name => "table";
    }
}
