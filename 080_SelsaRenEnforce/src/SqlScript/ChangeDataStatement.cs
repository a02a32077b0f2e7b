/*
 * Base for data-changing statements, exposing the target table and any OUTPUT clause; both are
 * rebuilt from the parse tree on every property read, not cached.
 */
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    public abstract class ChangeDataStatement : DMLStatement
    {
        protected ChangeDataStatement(StatementBuilder builder) : base(builder)
        {
        }

        public OutputClause OutputClause => LazyLoadedOutputClause();

        public TableSource TargetTable => LazyLoadedTargetTable();

        protected virtual TableSource LazyLoadedTargetTable()
        {
            var tdst_el = Stick.SingleStick(".//insert_delete_update_table_destination");
            var tdst_name = tdst_el.Text();
            // Searches every table source in the statement, not only a FROM clause; an alias equal
            // to the destination text makes that alias element the target, with no object name
            // set.
            foreach (var tsrc in Stick.SubSticks(".//table_source"))
            {
                var alias_el = tsrc.SingleStick(".//table_alias");
                if (alias_el != null && alias_el.Text() == tdst_name)
                    return new TableSource(this, alias_el, null, tdst_name, null);
            }

            // Without a matching alias the destination element itself is the target.
            return new TableSource(this, tdst_el, null, tdst_name, null);
        }

        // (\s*OUTPUT\s+((INSERTED|DELETED)\s*.|update_column_qualifier)*\s+INTO\s+object_name\s*\(\s*(update_column_qualifier_asterisk,\s*)*update_column_qualifier_asterisk\s*\))?
        private OutputClause LazyLoadedOutputClause()
        {
            var output_el = Stick.SingleStick(".//output_clause");
            // An output_clause node with empty text counts as absent, so callers get null instead
            // of an empty clause.
            if (output_el != null && output_el.Text() != "")
                return new OutputClause(this, output_el);
            return null;
        }
    }
}
