using SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename;
using SelsaRen.Common.Formatting.Refactoring.Tokens;
using SelsaRen.Common.Formatting.Refactoring.Tokens.TableDefinition;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn
{
    /// <summary>
    /// This class is used for renaming a columns in the index section of the 2008 version of the table.
    /// </summary>
    class SmartRenameColumnIndexes2008: Refactor
    {
        #region Data Members

        private SmartRenameGlobalContext m_smartRenameGlobalRefactorContext;

        #endregion
        #region Constructors
        public SmartRenameColumnIndexes2008(Formatting.FormattingLogger logger) : base(logger) { }
        #endregion
        #region Methods
        /// <summary>
        /// Actually modifies the given Token to complete the formatting. The Token contains the Terminals and Nonterminals which are valid at the top level of the creating table statement.
        /// </summary>
        /// <param name="token">The token for the TABLE_INDEX_END nonterminal</param> 
        /// <param name="refactorContextSettings">The settings which were specified for the refactoring (such as UseQuotedName)</param>
        /// <param name="globalRefactorContext">The global refactor context for the parsed text</param>
        override protected void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // Without the smart rename context there is no old and new name to apply, so the token
            // is left unchanged.
            m_smartRenameGlobalRefactorContext = globalRefactorContext as SmartRenameGlobalContext;
            if (m_smartRenameGlobalRefactorContext == null)
            {
                return;
            }
            // Searching stops at nested TABLE_INDEX nodes, so each index is visited once rather
            // than through its own descendants.
            foreach (NonterminalToken findNonterminal in token.AsNonterminal.FindTokens(new[] { (int)ProductionConstants.TABLE_INDEX }, null, new[] { (int)ProductionConstants.TABLE_INDEX }))
            {
                var filterSpecification = findNonterminal.FindTokenNonRecursive(1655) as NonterminalToken;
                if (filterSpecification != null)
                {
                    SmartRenameColumnStatistics.ProcessFilterDefinition(filterSpecification, refactorContextSettings.MetadataHelper, m_smartRenameGlobalRefactorContext);
                    // Only the first index carrying a filter specification is processed; later
                    // indexes in this token are skipped.
                    return;
                }
            }
        }
        #endregion
    }
}
