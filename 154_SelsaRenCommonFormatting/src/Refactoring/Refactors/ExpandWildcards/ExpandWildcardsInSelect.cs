/*
 * Replaces a top-level `*` in a select with an explicit list of columns taken from known data
 * sources. Format skips selects whose parent is a MemberAccess or a TriggerForClause. Outside an
 * object body it first waits on earlier statements' tasks. It then builds a ColumnParser from the
 * metadata, the variable data sources and the statement's default schema, and hooks ProcessColumn
 * to the parser's event before walking the token. ProcessColumn expands a `*` only at top level
 * and only when it has a data source. GetColumns turns that source, or its children, into
 * qualified names.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using DataSource = SelsaRen.Common.Refactoring.Helpers.DataSource;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ExpandWildcards
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    class ExpandWildcardsInSelect : Refactor
    {
        public ExpandWildcardsInSelect(FormattingLogger logger)
            : base(logger)

        {
        }

        protected override void Format(Token token, RefactorContext refactorContextSettings,
            GlobalRefactorContext globalRefactorContext)
        {
            if (token.Parent != null)
            {
                if (((Token)token.Parent).Symbol.Index == (int)BnfTerm.IdBnfTerm.MemberAccess ||
                    ((Token)token.Parent).Symbol.Index == (int)BnfTerm.IdBnfTerm.TriggerForClause)
                {
                    return;
                }
            }

            if (!refactorContextSettings.InObjectBody)
            {
               // The wait is skipped inside an object body, and also when no ThreadHelper is set,
               // because of the null-conditional call.
               globalRefactorContext.ThreadHelper?.WaitEndPreviouslyTasks(refactorContextSettings.StatementNumber);
            }

            ColumnParser parser = new ColumnParser(refactorContextSettings.MetadataHelper,
                QualifyNameSelectStatement.GetVariableDataSources(refactorContextSettings, globalRefactorContext),
                SelectColumnChecker.FindDefaultSchema(token));
            // The handler must be attached before ProcessColumns runs; otherwise the events raised
            // during the walk are not handled.
            parser.ProcessColumnEvent += ProcessColumn;
            parser.ProcessColumns(token.AsNonterminal);

        }

        /// <summary>
        /// All or nothing: if any data source has no columns, the method returns null and the star
        /// is left unchanged rather than partly expanded. Each column is qualified with its source
        /// name, stored in SchemaName. For example, sources t1(a,b) and t2(c) give a, b with t1 and
        /// c with t2. An empty sequence gives an empty list, not null.
        /// </summary>
        private static List<ObjectName> GetColumns(IEnumerable<DataSource> dataSources)
        {
            List<ObjectName> result = new List<ObjectName>();

            foreach (DataSource ds in dataSources)
            {
                if (ds.Columns.Count == 0)
                {
                    return null;
                }

                string tableName = RefactorHelper.GetDataSourceName(ds);
                result.AddRange(ds.Columns.Data.Select(column => new ObjectName() { Name = column.ColumnName, SchemaName = tableName }));
            }

            return result;
        }

        private static void ProcessColumn(NonterminalToken statementToken, Token columnToken, string columnName,
            ObjectName parentName, DataSource ds)
        {
            if (columnName == "*" && ds != null)
            {
                // A `*` that is not a top column keeps its wildcard.
                if (!columnToken.IsTopColumn())
                {
                    return;
                }

                // When the source has children, they are expanded instead of the source itself.
                // The cast lets ?? choose between the child collection and a one-element array.
                List<ObjectName> listColumns = GetColumns((IEnumerable<DataSource>)ds.Childs ?? new DataSource[] { ds });
                if (listColumns != null)
                {
                    columnToken.ReplaceStarOnListColumns(listColumns);
                }
            }
        }
    }
}
