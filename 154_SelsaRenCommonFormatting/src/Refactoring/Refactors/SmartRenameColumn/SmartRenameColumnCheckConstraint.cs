/*
 * Renames a column wherever it appears inside the CHECK_WHERE clause of the token being formatted,
 * skipping columns that sit directly in a constraint-definition expression. The old and new names
 * come from the shared SmartRenameGlobalContext. Modified is set there whenever a column is
 * renamed. The where clause found is stored in FilterDefinition for the caller, which is reset to
 * null first, so null means the token has no where clause.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    internal class SmartRenameColumnCheckConstraint : Refactor
    {
        private SmartRenameGlobalContext m_smartRenameGlobalRefactorContext;

        public SmartRenameColumnCheckConstraint(FormattingLogger logger) : base(logger)
        {
        }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // The cast throws if the global context is of any other type.
            m_smartRenameGlobalRefactorContext = (SmartRenameGlobalContext) globalRefactorContext;
            m_smartRenameGlobalRefactorContext.FilterDefinition = null;

            // check_Where Optional
            var whereClauseNonterminal = token.AsNonterminal.FindTokenNonRecursive((int) SqlTokens.CHECK_WHERE) as NonterminalToken;
            if (whereClauseNonterminal == null)
            {
                return;
            }

            // find column objects
            var columnsNonterminal = whereClauseNonterminal.FindTokens(new[] {(int) SqlTokens.COLUMN_NAME}, null,
                                                                                      new[] {(int) SqlTokens.COLUMN_NAME});
            foreach (NonterminalToken column in columnsNonterminal)
            {
                // if not constraint
                if (((Token) column.Parent).Symbol.Index != (int) SqlTokens.ALTER_TABLE_CONSTRAINT_DEFINITION_EXPRESSION)
                {
                    ObjectName columnName = ObjectName.GetObjectName(column);
                    if (refactorContextSettings.MetadataHelper.EqualsString(columnName.Name, m_smartRenameGlobalRefactorContext.OldName))
                    {
                        ParsedTreeHelper.RenameColumn(column, m_smartRenameGlobalRefactorContext.OldName, m_smartRenameGlobalRefactorContext.NewName);
                        m_smartRenameGlobalRefactorContext.Modified = true;
                    }
                }
            }

            // one more check
            whereClauseNonterminal = token.AsNonterminal.FindTokenNonRecursive((int) SqlTokens.CHECK_WHERE) as NonterminalToken;
            // The clause is stored even when no column matched, so FilterDefinition is set
            // whenever the token has a where clause.
            m_smartRenameGlobalRefactorContext.FilterDefinition = whereClauseNonterminal;
        }
    }
}
