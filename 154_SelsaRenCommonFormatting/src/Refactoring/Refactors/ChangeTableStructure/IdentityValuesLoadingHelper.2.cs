/*
 * Builds the ordered SQL scripts that fill a table's surrogate column with numbers grouped by its
 * natural columns. A temporary identity column supplies the numbers. If the table already has an
 * identity column, a temporary copy of the table with an extra identity column is created and
 * filled; otherwise the identity column is added to the table itself. An UPDATE then sets the
 * surrogate column to the highest temporary number among rows with equal natural-column values,
 * and a last script drops the temporary table or column. Each script is paired with a Summary.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Comments;
using FrameworkResource=System.Environment;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    internal static class IdentityValuesLoadingHelper
    {
        /// <summary>
        /// Generates scripts.
        /// </summary>
        /// <param name="mainTable">The main table.</param>
        /// <param name="naturalColumns">The natural columns.</param>
        /// <param name="surrogateColumnName">Name of the surrogate column.</param>
        /// <returns></returns>
        public static List<ScriptItem> GenerateScripts(SqlTable mainTable, IEnumerable<string> naturalColumns,
                                                       string surrogateColumnName)
        {
            var scripts = new List<ScriptItem>();
            // The temporary names share one suffix, the absolute hash of the table's qualified
            // name. For a hash of -4711 the column becomes tmp_column_4711 and the table
            // tmp_table_4711, and the same suffix is recomputed for the alias in the update
            // script.
            string tempColumnName = StringHelper.EscapeStringIfNeed(
                string.Format(CultureInfo.InvariantCulture, "tmp_column_{0}",
                              Math.Abs(mainTable.QualifiedName.GetHashCode())));
            // Without an identity column the "temporary table" is the main table itself, so the
            // update reads the numbers from the same table it changes.
            string tempTableName = mainTable.HasIdentity
                                       ? StringHelper.EscapeStringIfNeed(
                                           string.Format(CultureInfo.InvariantCulture, "tmp_table_{0}",
                                                         Math.Abs(mainTable.QualifiedName.GetHashCode())))
                                       : mainTable.QualifiedName;
            // SQL Server allows one identity column per table, so a table that already has one
            // gets its data copied into a new table that carries the extra identity column.
            if (mainTable.HasIdentity)
            {
                scripts.Add(CreateAddTempTableScript(tempTableName, tempColumnName, mainTable));
                scripts.Add(CopyDataIntoTempTable(tempTableName, mainTable));
            }
            else
            {
                scripts.Add(
                    CreateAddTempColumnScript(tempColumnName, mainTable.QualifiedName, mainTable.Name, mainTable));
            }
            // The order is fixed: the temporary table or column must exist and be filled before
            // the update reads it, and it is dropped only afterwards.
            scripts.Add(CreateUpdateSurrogateColumnScript(surrogateColumnName, tempColumnName, tempTableName, mainTable,
                                                          naturalColumns));
            scripts.Add(mainTable.HasIdentity ? CreateDropTempTableScript(tempTableName, mainTable) : CreateDropTempColumnScript(tempColumnName, mainTable));
            return scripts;
        }

        /// <summary>
        /// Creates the add temp table script.
        /// </summary>
        /// <param name="newTableName">New name of the table.</param>
        /// <param name="newColumnName">New name of the column.</param>
        /// <param name="sourceTable">The source table.</param>
        /// <returns></returns>
        private static ScriptItem CreateAddTempTableScript(string newTableName, string newColumnName,
                                                           SqlTable sourceTable)
        {
            // Each source column is written with its name, its type and a trailing comma. The
            // identity column goes last, so the list needs no comma trimming.
            var columns = new StringBuilder();
            foreach (SqlColumn column in sourceTable.Columns)
            {
                columns.AppendFormat("\t{0} {1},{2}",
                                     column.QualifiedName, column.TypeStatement, FrameworkResource.NewLine);
            }

            // Seed 1 and increment 1 number the rows 1, 2, 3… in the order they are inserted.
            columns.AppendFormat(CultureInfo.InvariantCulture,
                                 "\t{0} [int] IDENTITY({1},{2}) NOT NULL", newColumnName, 1, 1);

            // Produces the table name, a line break, then the column list wrapped in parentheses,
            // each on its own line.
            string createTableScript = string.Format(CultureInfo.InvariantCulture,
                                                     "CREATE TABLE {0}{1}({1}{2}{1})",
                                                     newTableName, FrameworkResource.NewLine, columns);
            var summary = new Summary(
                string.Format(CultureInfo.InvariantCulture, Resource.SUMMARY_ADD_TEMP_TABLE, newTableName), ScriptActionType.Create,
                sourceTable);
            return new ScriptItem(createTableScript, summary);
        }

        /// <summary>
        /// Copies every source column into the temporary table. The identity column is left out of
        /// the list so the server fills it.
        /// </summary>
        private static ScriptItem CopyDataIntoTempTable(string newTableName, SqlTable sourceTable)
        {
            var columns = new StringBuilder();
            foreach (SqlColumn column in sourceTable.Columns)
            {
                columns.AppendFormat("{0}, ", column.QualifiedName);
            }
            if (columns.Length > 0)
            {
                // Removes the final ", ", so columns [a] and [b] become "[a], [b]". The length
                // check keeps Remove from running on an empty builder when the table has no
                // columns.
                columns.Remove(columns.Length - 2, 2);
            }
            // The same list serves both INSERT and SELECT, so each value lands in its matching
            // column.
            string copyDataScript = string.Format(CultureInfo.InvariantCulture,
                                                  "INSERT INTO {0}({1}){2}SELECT {1} FROM {3}",
                                                  newTableName, columns, FrameworkResource.NewLine,
                                                  sourceTable.QualifiedName);
            var summary = new Summary(
                string.Format(CultureInfo.InvariantCulture,
                              Resource.SUMMARY_COPY_DATA_INTO_TEMP_TABLE, newTableName), ScriptActionType.Create,
                sourceTable);
            return new ScriptItem(copyDataScript, summary);
        }

        /// <summary>
        /// Creates the add temp column script.
        /// </summary>
        /// <param name="newColumnName">New name of the column.</param>
        /// <param name="qualifiedSourceTableName">Name of the qualified source table.</param>
        /// <param name="sourceTableName">Name of the source table.</param>
        /// <param name="mainTable">The main table.</param>
        /// <returns></returns>
        private static ScriptItem CreateAddTempColumnScript(string newColumnName, string qualifiedSourceTableName, string sourceTableName, SqlObject mainTable)
        {
            // Adding an identity column to an existing table numbers every existing row, and the
            // update then copies those numbers.
            string addColumnScript = string.Format(CultureInfo.InvariantCulture,
                                                   "ALTER TABLE {0} ADD {1} [int] IDENTITY({2},{3}) NOT NULL",
                                                     qualifiedSourceTableName, newColumnName, 1, 1);
            var summary = new Summary(
                string.Format(CultureInfo.InvariantCulture, Resource.SUMMARY_ADD_TEMP_COLUMN,
                              newColumnName, sourceTableName), ScriptActionType.Modify,
                mainTable);
            return new ScriptItem(addColumnScript, summary);
        }

        /// <summary>
        /// Creates the update surrogate column script.
        /// </summary>
        /// <param name="surrogateColumnName">Name of the surrogate column.</param>
        /// <param name="sourceColumnName">Name of the source column.</param>
        /// <param name="sourceTableName">Name of the source table.</param>
        /// <param name="mainTable">The main table.</param>
        /// <param name="naturalColumns">The natural columns.</param>
        /// <returns></returns>
        private static ScriptItem CreateUpdateSurrogateColumnScript(string surrogateColumnName, string sourceColumnName,
                                                                    string sourceTableName, SqlTable mainTable,
                                                                    IEnumerable<string> naturalColumns)
        {
            // The alias lets the subquery read the source under a second name, even when the
            // source is the main table itself, so its rows can be compared with the outer row.
            string subTableAlias = StringHelper.EscapeStringIfNeed(
                string.Format(CultureInfo.InvariantCulture, "tmp_alias_{0}",
                              Math.Abs(mainTable.QualifiedName.GetHashCode())));
            string filter = GenerateFilterExpression(subTableAlias, mainTable.QualifiedName, naturalColumns);
            // For natural columns a and b, each row gets max(alias.temp column) over source rows
            // where alias.a = main.a AND alias.b = main.b, so all rows sharing a and b get the
            // same number. Under SQL's =, a NULL natural value matches no row and the subquery
            // yields NULL. Line breaks come from mainTable.Formater.Cr.
            string udpateScript = string.Format(CultureInfo.InvariantCulture,
                                                "UPDATE {0}{1}SET {2} = (select max( {5}.{3} ) {1}FROM {6} {5}{1}WHERE {4})",
                                                mainTable.QualifiedName, mainTable.Formater.Cr, surrogateColumnName,
                                                sourceColumnName, filter, subTableAlias, sourceTableName);
            var summary = new Summary(
                string.Format(CultureInfo.InvariantCulture, Resource.SUMMARY_SET_DATA_FOR_COLUMN,
                              surrogateColumnName, mainTable.Name), ScriptActionType.Modify,
                mainTable);
            return new ScriptItem(udpateScript, summary);
        }

        /// <summary>
        /// Generates the filter expression.
        /// </summary>
        /// <param name="tableAlias1">The table alias1.</param>
        /// <param name="tableAlias2">The table alias2.</param>
        /// <param name="columns">The columns.</param>
        /// <returns></returns>
        private static string GenerateFilterExpression(string tableAlias1, string tableAlias2, IEnumerable<string> columns)
        {
            // Conditions are joined with AND, written only between terms. An empty column sequence
            // gives an empty string.
            var result = new StringBuilder();
            foreach (string column in columns)
            {
                if (result.Length > 0)
                {
                    result.Append(" AND ");
                }
                // Each term compares the escaped column on the first alias with the same column on
                // the second name, which CreateUpdateSurrogateColumnScript passes as the main
                // table's qualified name.
                result.Append(string.Format(CultureInfo.InvariantCulture,
                                            "{0}.{2} = {1}.{2}", tableAlias1,
                                            tableAlias2, StringHelper.EscapeStringIfNeed(column)));

            }
            return result.ToString();
        }

        /// <summary>
        /// Creates the drop temp table script.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="mainTable">The main table.</param>
        /// <returns></returns>
        private static ScriptItem CreateDropTempTableScript(string tableName, SqlTable mainTable)
        {
            // Dropping the temporary table is recorded as a Delete action, while dropping a
            // temporary column is recorded as a Modify of the main table.
            string dropTableScript = string.Format(CultureInfo.InvariantCulture,
                                                   "DROP TABLE {0}",
                                                   tableName);
            var summary = new Summary(
                string.Format(CultureInfo.InvariantCulture, Resource.SUMMARY_DROP_TEMP_TABLE, tableName),
                ScriptActionType.Delete, mainTable);
            return new ScriptItem(dropTableScript, summary);
        }

        /// <summary>
        /// Creates the drop temp column script.
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="sourceTable">The source table.</param>
        /// <returns></returns>
        private static ScriptItem CreateDropTempColumnScript(string columnName, SqlObject sourceTable)
        {
            // The temporary column is dropped from the main table, and the step is logged as
            // Modify because the table itself remains.
            string dropColumnScript = string.Format(CultureInfo.InvariantCulture,
                                                    "ALTER TABLE {0} DROP COLUMN {1}",
                                                    sourceTable.QualifiedName, columnName);
            var summary = new Summary(
                string.Format(CultureInfo.InvariantCulture, Resource.SUMMARY_DROP_TEMP_COLUMN, columnName,
                              sourceTable.Name), ScriptActionType.Modify, sourceTable);
            return new ScriptItem(dropColumnScript, summary);
        }
    }
}
