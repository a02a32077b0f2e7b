/*
 * Rewrites the column references of a query statement into qualified names. Format skips tokens
 * under an alias and may wait for earlier statements' tasks. It then builds a ColumnParser from
 * the metadata helper, extra data sources and the statement's default schema, and routes each
 * column the parser reports to ProcessColumn. The extra data sources are RefactorHelper's
 * additional sources plus one source per object from the second helper of a combined metadata
 * helper. ProcessColumn leaves insert column lists and '*' unchanged. It rebuilds every other
 * column name either from its data source name or from its parent name.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Refactors;
using DataSource = SelsaRen.Common.Refactoring.Helpers.DataSource;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    class QualifyNameSelectStatement : Refactor
    {
        public QualifyNameSelectStatement(FormattingLogger logger)
            : base(logger)
        {
        }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // A token whose parent is an alias node is left as it is.
            if (token.Parent.Symbol.Index == ScriptGrammar.IDX__ALIAS || token.Parent.Symbol.Index == ScriptGrammar.IDX_ALIAS)
                return;

            #region wait for threads
            // Statements outside an object body first wait for tasks started for earlier statement
            // numbers. When there is no ThreadHelper, no wait happens.
            if (!refactorContextSettings.InObjectBody)
                globalRefactorContext.ThreadHelper?.WaitEndPreviouslyTasks(refactorContextSettings.StatementNumber);
            #endregion

            var myColumnParser = new ColumnParser(refactorContextSettings.MetadataHelper, GetVariableDataSources(refactorContextSettings, globalRefactorContext), SelectColumnChecker.FindDefaultSchema(token));
            // The handler must be attached before ProcessColumns runs; otherwise no column is
            // rewritten.
            myColumnParser.ProcessColumnEvent += new ColumnParser.ProcessColumnDelegate(ProcessColumn);
            myColumnParser.ProcessColumns(token.AsNonterminal);
        }

        /// <summary>
        /// Returns the list produced by RefactorHelper.GetAdditionalDataSources, extended with one
        /// data source per variable object.
        /// </summary>
        internal static IEnumerable<DataSource> GetVariableDataSources(RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            var list = RefactorHelper.GetAdditionalDataSources(globalRefactorContext, refactorContextSettings);
            // AddRange mutates the very list returned by GetAdditionalDataSources.
            list.AddRange(from variable in GetVariables(refactorContextSettings.MetadataHelper) select CreateDataSource(variable, refactorContextSettings));
            return list;
        }

        private static DataSource CreateDataSource(ObjectItem objectItem, RefactorContext refactorContextSettings)
        {
            // Each variable source is tagged with the current statement number, and it receives
            // only the column names of the object.
            var result = new DataSource(objectItem.Name, true, refactorContextSettings.MetadataHelper);
            result.StatementNumber = refactorContextSettings.StatementNumber;

            foreach (var column in objectItem.Columns)
                result.AddColumn(column.Name);
            return result;
        }

        private static IEnumerable<ObjectItem> GetVariables(Helpers.MetadataHelper metadataHelper)
        {
            var combined = metadataHelper as CombinedMetadataHelper;
            // With a plain helper, or a combined one that has one helper or none, no variable
            // objects exist and an empty array is returned.
            if (combined == null || combined.MetadataHelpersCount <= 1)
                return new ObjectItem[] { };

            return combined.GetHelper(1).Objects; //0 - real data, 1 - local variables
        }

        /// <summary>
        /// Walks up from the column token, passing through identifier and order-by-column nodes.
        /// Returns true when the first other ancestor is an insert-into column list or a merge
        /// insert. For example, an identifier under an order-by column under an insert-into column
        /// list gives true, while an identifier directly under any other node gives false.
        /// </summary>
        private static bool IsInsertColumn(Token columnToken)
        {
            Token token = columnToken;
            while (token != null)
            {
                switch (token.Symbol.Index)
                {
                    case ScriptGrammar.IDX_ID:
                    case ScriptGrammar.IDX_ORDER_BY_COLUMN:
                        token = token.Parent;
                        break;
                    case ScriptGrammar.IDX_INSERT_INTO_COLUMN:
                    case ScriptGrammar.IDX_MERGE_INSERT:
                        return true;
                    default:
                        return false;
                }
            }
            // Reached only when the walk climbs past the root without meeting another node kind.
            return false;
        }

        private static void ProcessColumn(NonterminalToken statementToken, Token columnToken, string columnName, ObjectName parentName, DataSource ds)
        {
            if (IsInsertColumn(columnToken))
                return;

            // For an unqualified, non-star column with a known data source, the data source name
            // goes in the SchemaName slot. For example, a column "Id" whose source name is "t" is
            // rewritten with SchemaName "t" and Name "Id".
            if (columnName != "*" && parentName == null && ds != null)
            {
                string dataSourceName = RefactorHelper.GetDataSourceName(ds);
                // When GetDataSourceName returns null, the column stays unqualified.
                if (dataSourceName != null)
                {
                    var objectName = new ObjectName();
                    objectName.Name = columnName;
                    objectName.SchemaName = dataSourceName;

                    ParsedTreeHelper.ReplaceName(columnToken.AsNonterminal, objectName);
                }
            }
            else if (columnName != "*" && parentName != null)
            {
                // Clones the parent name so that parentName itself is not changed. After MoveLeft,
                // the column name is written into the Name slot and the whole name replaces the
                // token.
                ObjectName clone = parentName.Clone();
                clone.MoveLeft();
                clone.Name = columnName;
                ParsedTreeHelper.ReplaceName(columnToken.AsNonterminal, clone);
            }
        }
    }
}
