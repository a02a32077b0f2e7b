/*
 * Renames the old column inside the filter clause of index definitions during a smart column
 * rename. Format takes the shared SmartRenameGlobalContext and walks the IndexDefinition nodes
 * under the token. It passes the first WhereConditionOpt it finds to
 * SmartRenameColumnStatistics.ProcessFilterDefinition, which rewrites matching column names and
 * marks the context as modified.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Helpers;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn
{
    internal class SmartRenameColumnIndexes2008 : Refactor
    {
        private SmartRenameGlobalContext m_smartRenameGlobalRefactorContext;

        public SmartRenameColumnIndexes2008(FormattingLogger logger) :
            base(logger)
        { }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // With any other kind of global context this refactor does nothing.
            m_smartRenameGlobalRefactorContext = globalRefactorContext as SmartRenameGlobalContext;
            if (m_smartRenameGlobalRefactorContext == null)
            {
                return;
            }

            IEnumerable<Token> tokens = token.AsNonterminal.FindTokens(new[] { (int)Rulenames.IndexDefinition }, null, new[] { (int)Rulenames.IndexDefinition });
            
            foreach (var nonterminalToken in tokens.Cast<NonterminalToken>())
            {
                var filterDefinition = nonterminalToken.FindTokenNonRecursive((int)Rulenames.WhereConditionOpt) as NonterminalToken;


                if (filterDefinition != null)
                {
                    SmartRenameColumnStatistics.ProcessFilterDefinition(filterDefinition,
                        refactorContextSettings.MetadataHelper, m_smartRenameGlobalRefactorContext);
                    // The return ends the loop, so each call processes at most one index filter:
                    // the first one found.
                    return;
                }
            }
        }
    }
}
