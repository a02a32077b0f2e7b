/*
 * Collects into a trigger-column dependency context the names of columns that a select statement
 * reads through data sources aliased inserted or deleted. Format acts only when the global context
 * has that type, builds a column parser for the token's subtree with extra data sources and the
 * processed object's schema, and sends each column the parser reports to ProcessColumn.
 */
using System.Collections.Generic;

using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Helpers;

using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    internal class SelectStatementDependenciesRefactor : Refactor
    {
        #region private fields

        /// <summary>
        /// Set at the start of each Format call and read by ProcessColumn, which runs as the
        /// parser's handler during that same call.
        /// </summary>
        private DmlTriggerColumnDependenciesContext m_context;

        #endregion

        #region ctor

        public SelectStatementDependenciesRefactor(FormattingLogger logger)
            : base(logger)
        {
        }

        #endregion

        #region protected methods

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            m_context = globalRefactorContext as DmlTriggerColumnDependenciesContext;

            // With any other context type the token is left alone and no handler is subscribed.
            if (m_context == null)
                return;

            // Tokens whose parent symbol has either of these two indices are skipped.
            if (token.Parent.Symbol.Index == 2740 || token.Parent.Symbol.Index == 1887)
                return;

            // A null schema is passed on when the context has no processed object name.
            string schema = m_context.ProcessedObjectName != null ? m_context.ProcessedObjectName.SchemaName : null;

            List<DataSource> additionalDataSources = RefactorHelper.GetAdditionalDataSources(globalRefactorContext, refactorContextSettings);

            ColumnParser columnParser = new ColumnParser(refactorContextSettings.MetadataHelper, additionalDataSources, schema)
            {
                RenameProcessing = true,
            };

            columnParser.ProcessColumnEvent += ProcessColumn;

            columnParser.ProcessColumns(token.AsNonterminal);
        }

        #endregion

        #region private methods

        private void ProcessColumn(NonterminalToken statementToken, Token columnToken, string columnName,
                                        Refactoring.Types.ObjectName parentName, DataSource ds)
        {
            // Columns the parser could not tie to a data source are ignored.
            if (ds != null)
            {
                if ( ds.HasAlias("inserted") || ds.HasAlias("deleted") )
                {
                    // alias inserted or deleted column
                    m_context.ColumnsDependencies.Add(columnName);
                }
            }
        }

        #endregion
    }
}
