/*
 * Collects the declared columns of a CREATE statement that defines columns, for a table or a
 * function, rebuilding the list on each read.
 */
using System.Collections.Generic;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    public abstract class CreateColumned : DDLStatement
    {
        protected CreateColumned(StatementBuilder builder) : base(builder)
        {
        }

        public IReadOnlyCollection<DeclaredColumn> Columns => LazyLoadedColumns();

        private IReadOnlyCollection<DeclaredColumn> LazyLoadedColumns()
        {
            var lst = new List<DeclaredColumn>();
            // The union matches table column definitions under the direct table_column_list child
            // and function column definitions anywhere below.
            var path_to_column_def = "./table_column_list" +
                                     "//table_column_definition_for_table | "
                                     + ".//table_column_definition_for_function";
            // Ordinals start at 1 and follow match order, so the third definition gets 3.
            var col_num = 1;
            Stick.ForEachSubStick(path_to_column_def, col_stick => lst.Add(new DeclaredColumn(this, col_stick, col_num++)));

            return lst;
        }
    }
}
