/*
 * Renames the old column name to the new one inside a statement's filter definition. Format clears
 * the context's FilterDefinition, looks for a FILTER_DEFINITION directly under the token and
 * passes it to ProcessFilterDefinition. That method is static and takes the metadata helper and
 * context as arguments instead of reading fields. Each renamed qualified name sets Modified and
 * records the filter in FilterDefinition.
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

    internal class SmartRenameColumnStatistics : Refactor
    {
        private SmartRenameGlobalContext m_smartRenameGlobalRefactorContext;

        public SmartRenameColumnStatistics(FormattingLogger logger) : base(logger) { }

        protected override void Format(Token token,
            RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // A direct cast, so a context of another type throws InvalidCastException instead of
            // being skipped.
            m_smartRenameGlobalRefactorContext = (SmartRenameGlobalContext) globalRefactorContext;
            // Reset first, so FilterDefinition stays null when no name in the filter matches.
            m_smartRenameGlobalRefactorContext.FilterDefinition = null;
            ProcessFilterDefinition(token.AsNonterminal.FindTokenNonRecursive((int) SymbolTableConstants.FILTER_DEFINITION)
                as NonterminalToken,
                refactorContextSettings.MetadataHelper, m_smartRenameGlobalRefactorContext);
        }

        internal static void ProcessFilterDefinition(NonterminalToken condition, MetadataHelper metadata, SmartRenameGlobalContext smartRenameGlobalRefactorContext)
        {
            // Having no filter definition is normal and changes nothing.
            if (condition == null)
                return;

            foreach (NonterminalToken sqlStatement in condition.FindTokens((int)SymbolTableConstants.QUALIFIED_NAME, null, (int)SymbolTableConstants.QUALIFIED_NAME))
            {
                if (sqlStatement.Parent.Symbol.Index == (int)SymbolTableConstants.FULL_COLUMN_NAME_LIST) //skip rename column method
                    continue;

                // Only the Name part of the qualified name is compared with the old name.
                ObjectName onMaster = ObjectName.GetObjectName(sqlStatement);
                if (metadata.EqualsString(onMaster.Name, smartRenameGlobalRefactorContext.OldName))
                {
                    ParsedTreeHelper.RenameColumn(sqlStatement, smartRenameGlobalRefactorContext.OldName, smartRenameGlobalRefactorContext.NewName);
                    smartRenameGlobalRefactorContext.Modified = true;
                    smartRenameGlobalRefactorContext.FilterDefinition = condition;
                }
            }
        }
    }
}
