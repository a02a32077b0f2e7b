/*
 * Replaces a top-level "*" in a SELECT column list with explicit, source-qualified column names.
 * Format skips tokens whose parent is a select expression or a select star. Outside an object body
 * it waits for earlier statements' tasks. It then builds a ColumnParser from metadata, the
 * variable data sources and the default schema, and runs it with ProcessColumn attached.
 * ProcessColumn acts only on a "*" bound to a data source. GetColumns gathers the columns of that
 * source or of its children, and returns null when any source has no known columns, in which case
 * the star is left as written.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors;
using SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Refactors;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ExpandWildcards
{
    internal class ExpandWildcardsInSelect : Refactor
    {
        public ExpandWildcardsInSelect(FormattingLogger logger)
            : base(logger)
        {

        }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            if (token.Parent != null)
            {
                // A token directly under a select-expression or select-star node is not processed
                // here.
                if (((Token)token.Parent).Symbol.Index == (int)SqlTokenConstants.NONTERMINAL_SELECT_EXPRESSION ||
                    ((Token)token.Parent).Symbol.Index == (int)SqlTokenConstants.NONTERMINAL_SELECT_STAR)
                {
                    return;
                }
            }
            // Inside an object body the wait is skipped. Outside one, tasks for statements before
            // this statement number are awaited before columns are resolved, so data sources those
            // statements register can be seen.
            if (!refactorContextSettings.InObjectBody)
            {
                if (globalRefactorContext.ThreadHelper != null)
                {
                    globalRefactorContext.ThreadHelper.WaitEndPreviouslyTasks(refactorContextSettings.StatementNumber);
                }
            }

            var columnParser = new ColumnParser(refactorContextSettings.MetadataHelper,
                            QualifyNameSelectStatement.GetVariableDataSources(refactorContextSettings, globalRefactorContext), 
                            SelectColumnChecker.FindDefaultSchema(token));

            // A new parser is created on each call, so the handler attached here never stacks up
            // across calls.
            columnParser.ProcessColumnEvent += ProcessColumn;
            columnParser.ProcessColumns(token.AsNonterminal);
        }

        private static void ProcessColumn(NonterminalToken statementToken, Token columnToken, string columnName, ObjectName parentName, DataSource ds)
        {
            if (columnName == "*" && ds != null)
            {
                // Only a star in the top-level column list is expanded. A nested star returns here
                // unchanged.
                if (!ParsedTreeHelper.IsTopColumn(columnToken))
                {
                    return;
                }

                // A source with children contributes each child in turn. Otherwise the source
                // stands alone. For example, children A with 2 columns and B with 3 columns give 5
                // names, A's first.
                IEnumerable<DataSource> dataSources = ds.Childs ?? new[] { ds };

                List<ObjectName> columns = GetColumns(dataSources);

                // Null means at least one source had no known columns. The star is then kept
                // rather than partly expanded.
                if (columns != null)
                {
                    ParsedTreeHelper.ReplaceStarOnListColumns(columnToken, columns, null);
                }
            }
        }

        private static List<ObjectName> GetColumns(IEnumerable<DataSource> dataSources)
        {
            List<ObjectName> columns = new List<ObjectName>();

            foreach (var ds in dataSources)
            {
                if (ds.Columns.Count == 0)
                {
                    return null;
                }

                string tableName = RefactorHelper.GetDataSourceName(ds);
                // The data source name is stored in the SchemaName slot, so each column comes out
                // qualified by its source, for example table T with columns a and b gives T.a and
                // T.b.
                columns.AddRange(ds.Columns.Data.Select(column => new ObjectName { Name = column.ColumnName, SchemaName = tableName }));
            }
            return columns;
        }
    }
}
