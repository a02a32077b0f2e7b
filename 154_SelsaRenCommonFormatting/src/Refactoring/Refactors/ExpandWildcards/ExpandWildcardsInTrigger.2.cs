/*
 * On a trigger token, marks the refactor context as inside an object body. When the trigger holds
 * at least two object names, it registers the second one as a data source that also answers to the
 * aliases inserted and deleted. Column references to those two names then resolve to that table's
 * columns.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Refactors;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ExpandWildcards
{
    internal class ExpandWildcardsInTrigger : Refactor
    {
        public ExpandWildcardsInTrigger(FormattingLogger logger)
            : base(logger)
        {
            
        }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // InObjectBody makes ExpandWildcardsInSelect skip its wait, and it makes
            // RefactorContext.Clear drop the body data sources.
            refactorContextSettings.EnterInBody();

            List<Token> nameObjectTokens = ParsedTreeHelper.FindTokens(token.AsNonterminal, (int)SqlTokenConstants.NONTERMINAL_OBJECT_NAME, new List<int>(), null);

            // With fewer than two object names, nothing is registered.
            if (nameObjectTokens.Count > 1)
            {
                DataSource dataSource = new DataSource(nameObjectTokens[1], refactorContextSettings.MetadataHelper);
                dataSource.AddAlias("inserted");
                dataSource.AddAlias("deleted");
                RefactorHelper.AddDataSource(dataSource, globalRefactorContext, refactorContextSettings);
            }
        }
    }
}
