/*
 * Adds generated AS terminals inside a SELECT. Format takes the select_table child and passes its
 * select_list and opt_from_clause children to two routines. In the select list, each
 * select_comma_list item whose select_expression holds a NAKED_IDENTIFIER gets AS prepended to
 * that expression's children. In the FROM clause, each object_ref that holds a NAKED_IDENTIFIER
 * under a select_expression_or_variable_name gets the same treatment.
 * ParsedTreeHelper.ReplaceTokens installs each new child list.
 */
using System.Linq;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Keywords
{
    internal class SqlFormatterSelectAs : Formatter
    {
        public SqlFormatterSelectAs(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // When select_table is missing, the null-conditional lookups leave both children null,
            // and neither routine runs.
            Token selectTableTokenLeftMost = token.AsNonterminal.FindTokenNonRecursive(Enums.NonTerminalId.select_table);

            Token selectList = selectTableTokenLeftMost?.AsNonterminal.FindTokenNonRecursive(Enums.NonTerminalId.select_list);
            if (!(selectList is null))
            {
                ProcessSelectList(selectList);
            }

            Token fromClause = selectTableTokenLeftMost?.AsNonterminal.FindTokenNonRecursive(Enums.NonTerminalId.opt_from_clause);
            if (!(fromClause is null))
            {
                ProcessFromClause(fromClause);
            }
        }

        /// <summary>
        /// Builds an AS terminal with one space as its preceding garbage, shared by both routines.
        /// </summary>
        private static TerminalToken CreateAsTerminal()
        {
            GarbageContainer garbageContainer = new();
            garbageContainer.Initialize(" ");
            return new TerminalToken(FormattingRules.AsSymbol, "AS", new GrammarParser.Location(), garbageContainer);
        }

        private static void ProcessFromClause(Token fromClause)
        {
            Token[] dest = fromClause.AsNonterminal.FindTokens(Enums.NonTerminalId.select_expression_or_variable_name).ToArray();

            for (int i = 0; i < dest.Length; i++)
            {
                // Table expressions without an object_ref child are skipped.
                Token tokenObjectReference = dest[i].AsNonterminal.FindTokenNonRecursive(Enums.NonTerminalId.object_ref);
                if (tokenObjectReference is null)
                {
                    continue;
                }

                // An object reference that contains no naked identifier is skipped, so no
                // AS is added there.
                if (tokenObjectReference.AsNonterminal.FindTokenNonRecursive(Enums.TerminalId.NAKED_IDENTIFIER) is null)
                {
                    continue;
                }

                // AS goes first and the existing children follow unchanged, so object_ref [t]
                // becomes [AS, t].
                SimpleArray<Token> arrayOfTokens = new SimpleArray<Token>();

                arrayOfTokens.Add(CreateAsTerminal());
                arrayOfTokens.Add(tokenObjectReference.AsNonterminal.Tokens);

                ParsedTreeHelper.ReplaceTokens(tokenObjectReference.AsNonterminal, arrayOfTokens);
            }
        }

        /// <summary>
        /// Works on one select_comma_list item and prepends AS to the children of its
        /// select_expression child; items without that child are skipped.
        /// </summary>
        private static void ProcessSelectBody(Token selectBody)
        {
            Token tokenSelectExpression = selectBody.AsNonterminal.FindTokenNonRecursive(Enums.NonTerminalId.select_expression);
            if (tokenSelectExpression is null)
            {
                return;
            }
            // A select expression that contains no naked identifier is skipped, so no AS is
            // added there.
            if (tokenSelectExpression.AsNonterminal.FindTokenNonRecursive(Enums.TerminalId.NAKED_IDENTIFIER) is null)
            {
                return;
            }

            SimpleArray<Token> tokenArray = new SimpleArray<Token>();

            tokenArray.Add(CreateAsTerminal());
            tokenArray.Add(tokenSelectExpression.AsNonterminal.Tokens);

            ParsedTreeHelper.ReplaceTokens(tokenSelectExpression.AsNonterminal, tokenArray);
        }

        private static void ProcessSelectList(Token selectList)
        {
            // Only direct select_comma_list children of the select list are visited, each handled
            // on its own.
            Token[] tokenSelectCommaList = selectList.AsNonterminal.FindTokensNonRecursive(Enums.NonTerminalId.select_comma_list).ToArray();

            for (int i = 0; i < tokenSelectCommaList.Length; i++)
            {
                ProcessSelectBody(tokenSelectCommaList[i]);
            }
        }
    }
}
