/*
 * Resolves the target table of an insert, update or delete whose destination may be an alias
 * defined in its FROM clause, keeping the alias and the real object name apart.
 */
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    public abstract class AliasedChangeDataStatement : ChangeDataStatement
    {
        protected AliasedChangeDataStatement(StatementBuilder builder) : base(builder)
        {
        }

        /// <summary>
        /// Calls the base resolution on purpose, bypassing the override below.
        /// </summary>
        public string TargetAlias => base.LazyLoadedTargetTable().TableAlias;

        // insert_delete_update_table_destination
        protected override TableSource LazyLoadedTargetTable()
        {
            var tdst_el = Stick.SingleStick(".//insert_delete_update_table_destination");
            var tdst_alias = tdst_el.Text();
            var tdst_name = tdst_alias;
            // Example: for UPDATE t SET ... FROM dbo.Orders t, the source aliased t matches, so
            // the element and name become dbo.Orders; the first match wins.
            foreach (var ut_from_tsrc in Stick.SubSticks(".//update_from_where_clause//table_source"))
            {
                var alias_el = ut_from_tsrc.SingleStick(".//table_alias");
                if (alias_el != null && alias_el.Text() == tdst_alias)
                {
                    tdst_el = ut_from_tsrc.SingleStick(".//object_name");
                    tdst_name = tdst_el.Text();

                    break;
                }
            }

            // With no matching alias, the alias and the name are both the destination text.
            return new TableSource(this, tdst_el, null, tdst_alias, tdst_name);
        }
    }
}
