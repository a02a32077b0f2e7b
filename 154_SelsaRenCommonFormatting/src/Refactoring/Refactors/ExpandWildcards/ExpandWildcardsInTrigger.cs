/*
 * Prepares a trigger for wildcard expansion by putting the context into body mode and registering
 * the trigger's table as a data source that can be reached under the aliases inserted and deleted.
 * The table is taken from the second SimpleName found in the trigger token.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Refactors;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ExpandWildcards
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    class ExpandWildcardsInTrigger : Refactor
    {
        public ExpandWildcardsInTrigger(FormattingLogger logger) : base(logger)
        {
        }

        protected override void Format(Token token, RefactorContext refactorContextSettings,
            GlobalRefactorContext globalRefactorContext)
        {
            // Body mode is entered on every call, even when no data source is added below.
            refactorContextSettings.EnterInBody();

            List<Token> names = ParsedTreeHelper.FindTokens(token.AsNonterminal, (int)BnfTerm.IdBnfTerm.SimpleName, new List<int>());
            // With fewer than two simple names, nothing is registered; names[1] is the second
            // SimpleName that FindTokens returns.
            if (names.Count > 1)
            {
                DataSource ds = new DataSource(names[1], refactorContextSettings.MetadataHelper);
                ds.AddAlias("inserted");
                ds.AddAlias("deleted");

                RefactorHelper.AddDataSource(ds, globalRefactorContext, refactorContextSettings);
            }
        }
    }
}
