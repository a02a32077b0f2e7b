/*
 * Recognises hints that stand for temporary tables or table variables. Table hints match by a '#'
 * name prefix, alias hints and their columns by the data source behind the alias, and
 * table-variable hints unconditionally; every other hint type is rejected.
 */
using System;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    /// <summary>
    /// Represents a FilterConditionTemporaryTables class with the necessary
    /// functionality for filter temporary tables in autocomplete
    /// </summary>
    internal class FilterConditionTemporaryTables : IFilterCondition
    {
        #region Methods

        /// <summary>
        /// Filter hint by name
        /// </summary>
        /// <param name="hint">An autocomplete hint</param>
        /// <returns>True if it is temporary table else false</returns>
        public bool IsFiltered(BaseHint hint)
        {
            switch (hint.HintType)
            {
                case HintType.Table:
                    {
                        string tableName = null;

                        // Object hints take the name from their SqlObject and script hints from
                        // their ScriptObject. A hint of neither kind, or one with no object,
                        // leaves the name null and the hint unfiltered.
                        var objectHint = hint as ObjectHint;
                        if (objectHint != null)
                            tableName = objectHint.Object != null ? objectHint.Object.Name : null;
                        else
                        {
                            var objectScriptHint = hint as ScriptObjectHint;
                            if (objectScriptHint != null)
                                tableName = objectScriptHint.ScriptObject != null ? objectScriptHint.ScriptObject.Name : null;
                        }

                        if (string.IsNullOrEmpty(tableName))
                            return false;

                        return IsTemporaryTableName(tableName);
                    }
                case HintType.LocalAlias:
                    return LocalAliasIsTemporaryTable(hint as AliasDatasourceHint);
                case HintType.Column:
                    // A column is judged by its parent alias, so columns reached through an alias
                    // over '#orders' match, while a column whose parent is not an alias does not.
                    return LocalAliasIsTemporaryTable(hint.Parent as AliasDatasourceHint);
                case HintType.TableVariable:
                    return true;
                default:
                    return false;
            }
        }

        private static bool LocalAliasIsTemporaryTable(AliasDatasourceHint aliasDatasourceHint)
        {
            if (aliasDatasourceHint == null)
                return false;

            DataSource dataSource = aliasDatasourceHint.Ds;

            if (dataSource == null)
                return false;

            string tableName = dataSource.Name;

            // Data sources flagged IsWithSource count as temporary alongside '#' names.
            if (dataSource.IsWithSource || IsTemporaryTableName(tableName))
                return true;

            var aliasDataSource = aliasDatasourceHint.AliasHintDataSource;

            // Otherwise the name must look like a local variable and be found as a declared
            // variable through the alias's hint data source, which covers aliases over table
            // variables.
            if (aliasDataSource == null)
                return false;

            // search for table variable
            return CommonHelper.IsLocalVariable(tableName) && aliasDataSource.FindVariable(tableName) != null;
        }

        private static bool IsTemporaryTableName(string tableName)
        {
            // Ordinal prefix test: '#orders' and '##orders' match, 'orders' does not.
            return tableName.StartsWith("#", StringComparison.Ordinal);
        }

        #endregion
    }
}
