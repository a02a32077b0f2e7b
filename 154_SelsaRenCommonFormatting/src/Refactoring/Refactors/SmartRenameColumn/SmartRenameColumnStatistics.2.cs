/*
 * Renames the old column inside a statement's WHERE condition and records which condition it
 * changed. Format clears the context's FilterDefinition and finds the statement's
 * WhereConditionOpt. It then passes that condition to the static ProcessFilterDefinition, which
 * SmartRenameColumnIndexes2008 also calls for index filters.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Types;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn
{
    internal class SmartRenameColumnStatistics : Refactor
    {
        private SmartRenameGlobalContext m_smartRenameGlobalRefactorContext;


        public SmartRenameColumnStatistics(FormattingLogger logger)
            : base(logger)
        { }

        internal static void ProcessFilterDefinition(NonterminalToken condition, MetadataHelper metadata, SmartRenameGlobalContext smartRenameGlobalRefactorContext)
        {
            if (condition == null)
            {
                return;
            }

            var refs = condition.FindTokens(new[] { (int)Rulenames.ColumnName }, null, new[] { (int)Rulenames.ColumnName });

            foreach (NonterminalToken token in refs)
            {
                // A column name whose parent is a MethodCall node is not renamed here.
                if (((Token)token.Parent).Symbol.Index == (int)Rulenames.MethodCall)
                {
                    continue;
                }

                ObjectName name = ObjectName.GetObjectName(token);

                if (metadata.EqualsString(name.Name, smartRenameGlobalRefactorContext.OldName))
                {
                    ParsedTreeHelper.RenameColumn(token, smartRenameGlobalRefactorContext.OldName, smartRenameGlobalRefactorContext.NewName);
                    smartRenameGlobalRefactorContext.Modified = true;
                    // Within this class FilterDefinition is set only after a column matches, so a
                    // null value after Format means nothing in the condition was renamed.
                    smartRenameGlobalRefactorContext.FilterDefinition = condition;
                }
            }
        }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // This is a direct cast, so a global context of another type throws
            // InvalidCastException instead of being skipped.
            m_smartRenameGlobalRefactorContext = (SmartRenameGlobalContext)globalRefactorContext;

            // The reset comes first so that a value left by an earlier statement does not remain
            // when this statement has no matching filter.
            m_smartRenameGlobalRefactorContext.FilterDefinition = null;
            var condition = token.AsNonterminal.FindTokenNonRecursive((int) Rulenames.WhereConditionOpt) as NonterminalToken;
            ProcessFilterDefinition(condition, refactorContextSettings.MetadataHelper, m_smartRenameGlobalRefactorContext);
        }
    }
}
