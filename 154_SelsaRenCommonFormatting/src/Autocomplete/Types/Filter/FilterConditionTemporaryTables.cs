/*
 * Decides whether a hint refers to temporary data: tables whose name starts with '#', table
 * variables, and local aliases or their columns over such data. IsFiltered dispatches on HintType
 * and sends alias and column hints to LocalAliasIsTemporaryTable. That method checks the
 * IsWithSource flag and the '#' prefix first, and only then tries to resolve the name as a local
 * variable.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using System;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    internal class FilterConditionTemporaryTables : IFilterCondition
    {
        public bool IsFiltered(BaseHint hint)
        {
            switch (hint.HintType)
            {
                case HintType.Table:
                    string tableName = null;

                    // Only these two hint classes supply a name; any other class leaves tableName
                    // null.
                    if (hint is ObjectHint objectHint)
                    {
                        tableName = objectHint.Object != null ? objectHint.Object.Name : null;
                    }
                    else if (hint is ScriptObjectHint scriptObjectHint)
                    {
                        tableName = scriptObjectHint.ScriptObject != null ? scriptObjectHint.ScriptObject.Name : null;
                    }

                    // Needed because IsTemporaryTableName calls StartsWith on the name and would
                    // throw on null.
                    if (string.IsNullOrEmpty(tableName))
                        return false;

                    return IsTemporaryTableName(tableName);

                case HintType.LocalAlias:
                    return LocalAliasIsTemporaryTable(hint as AliasDatasourceHint);

                // A column matches when its parent alias is over temporary data; a parent of
                // another class becomes null through 'as' and yields false.
                case HintType.Column:
                    return LocalAliasIsTemporaryTable(hint.Parent as AliasDatasourceHint);
                    
                case HintType.TableVariable:
                    return true;

                default:
                    return false;
            }
        }

        private static bool IsTemporaryTableName(string tableName)
        {
            // Ordinal prefix test: "#tmp" and "##tmp" match, "tmp#" does not.
            return tableName.StartsWith("#", StringComparison.Ordinal);
        }

        private static bool LocalAliasIsTemporaryTable(AliasDatasourceHint aliasDatasourceHint)
        {
            DataSource ds = aliasDatasourceHint?.Ds;

            if (ds == null)
                return false;

            var dataSourceName = ds.Name;
            if (ds.IsWithSource || IsTemporaryTableName(dataSourceName))
                return true;

            var aliasHintDataSource = aliasDatasourceHint.AliasHintDataSource;
            if (aliasHintDataSource == null)
                return false;

            // A variable-like name matches only if the alias's data source resolves it; if
            // FindVariable returns null the result is false.
            return CommonHelper.IsLocalVariable(dataSourceName) &&
                   aliasHintDataSource.FindVariable(dataSourceName) != null;
        }
    }
}
