/*
 * Gathers the alias tokens of the columns in a select list and attaches them to the list as one
 * AlignTokensTag, so the aliases can be lined up. A select list whose parent is itself a select
 * list is skipped, so in such a chain only the outer list receives a tag.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Queries
{
    internal class SqlFormatterAlignColumnAlias : Formatter
    {
        public SqlFormatterAlignColumnAlias(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            if (token.Symbol.Index == SqlGrammarConstants.SElectList && (token.Parent as Token).Symbol.Index == SqlGrammarConstants.SElectList)
            {
                return;
            }

            var columnAliases = new List<Token>();

            var columnAsList = token.AsNonterminal.FindTokens(new[] { SqlGrammarConstants.SelectColumnAs }, new[] { SqlGrammarConstants.SElectList }, null);

            foreach (var column in columnAsList)
            {
                // For each SelectColumnAs, the last non-comment token of its CaAs child is taken
                // as the alias; columns without that child add nothing, and an empty list still
                // gets a tag.
                var tokenCAs = ((NonterminalToken)column).FindTokenNonRecursive(SqlGrammarConstants.CaAs) as NonterminalToken;
                var lastToken = tokenCAs?.LastTokenNonComment;

                if (lastToken != null)
                {
                    columnAliases.Add(lastToken);
                }
            }

            SqlFormatterHelper.SetIndentTag(token, new AlignTokensTag(columnAliases));
        }
    }
}
