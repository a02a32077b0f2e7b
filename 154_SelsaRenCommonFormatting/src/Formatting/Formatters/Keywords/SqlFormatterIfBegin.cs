/*
 * Wraps the single statement under an IF-like nonterminal, together with the siblings that follow
 * it up to an end child, in a generated BEGIN ... END block. Format finds the statement child and
 * stops when that statement has more than one child or only a comment. It then builds a BEGIN
 * terminal, moves the statement and the following siblings into a new list, and appends an END
 * terminal. That list is nested as BeginEndStatement inside QueryStatement and placed in the
 * statement's slot. Finally the terminal chain is rebound to the neighbours saved before the tree
 * was changed.
 */
using System;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Keywords
{
    internal class SqlFormatterIfBegin : Formatter
    {
        /// <summary>
        /// formatterKeywordCase is optional; when present it formats the generated BEGIN and END
        /// terminals, and when null they keep the text of their symbols.
        /// </summary>
        private readonly FormatterEntry formatterKeywordCase;

        public SqlFormatterIfBegin(FormatterEntry formatterKeywordCase, FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
            this.formatterKeywordCase = formatterKeywordCase;
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            if (!token.IsNonterminal)
            {
                throw new InvalidArgumentException(Resource.WRONGTOKEN, token, GetType().Name + "1");
            }

            // A missing statement child is treated as an internal error rather than a skip.
            int index = token.AsNonterminal.FindIndexBySymbolId((int)Enums.NonTerminalId.statement);
            if (index == -1)
            {
                throw new Exceptions.InternalException(Resource.NOTFOUNDTOKEN, GetType().Name + "2");
            }
            Token statementToken = token.AsNonterminal.Tokens[index];
            // Statements that already have several children, or whose only child is a comment, are
            // left unwrapped.
            if (statementToken.AsNonterminal.Tokens.Length != 1 || statementToken.AsNonterminal.Tokens[0].Symbol.Index == (int)Enums.NonTerminalId.comment)
            {
                return;
            }

            // The outer neighbours are captured before any edit, because the rebinding at the end
            // needs links that the rewrite would otherwise lose.
            TerminalToken leftmostPreviousTerminal = token.AsNonterminal.LeftmostTerminal.PreviousTerminal;
            TerminalToken rightmostNextTerminal = token.AsNonterminal.RightmostTerminal.NextTerminal;

            GarbageContainer emptyContainer = new();
            // The BEGIN terminal gets a newline as its preceding garbage and an empty container
            // after it.
            emptyContainer.Initialize(Environment.NewLine);
            TerminalToken beginTerminal = new TerminalToken(FormattingRules.BeginSymbol, FormattingRules.BeginSymbol.ToString(), new GrammarParser.Location(), emptyContainer, new GarbageContainer());
            formatterKeywordCase?.Formatter.RunFormat(beginTerminal, formattingContext);

            SimpleArray<Token> tokensArray = new(2);
            tokensArray.Add(beginTerminal);
            tokensArray.Add(statementToken);

            // The statement's last terminal loses its following garbage before END is placed after
            // it.
            statementToken.AsNonterminal.RightmostTerminal.ResetFollowingGarbage();
            // The index now points at the first sibling after the statement; because each
            // collected sibling is removed at this same position, the index stays fixed while the
            // list shrinks.
            index++;

            while (index < token.AsNonterminal.Tokens.Length)
            {
                Token currentToken = token.AsNonterminal.Tokens[index];

                // The end child stays in the tree and only gets a single space as its preceding
                // garbage, and the loop stops there.
                if (currentToken.Symbol.Index == (int)Enums.NonTerminalId.end)
                {
                    currentToken.PrecedingGarbage.Initialize(" ");
                    break;
                }

                tokensArray.Add(currentToken);

                // When a single-line comment is followed by a token that is not a comment, that
                // token's preceding garbage is set to one space.
                if (currentToken.IsComment && currentToken.AsComment.IsSingleline && !(currentToken.Next is null) && !currentToken.Next.IsComment)
                {
                    currentToken.Next.PrecedingGarbage.Initialize(" ");
                }
                token.AsNonterminal.Tokens.RemoveAt(index);
            }

            // Stepping back one slot returns to the statement; for example, a statement at 2 makes
            // the index 3, and after the removals it drops back to 2, the slot that receives the
            // wrapper.
            index--;

            emptyContainer = new();
            emptyContainer.Initialize(Environment.NewLine);
            TerminalToken endTerminal = new TerminalToken(FormattingRules.EndSymbol, FormattingRules.EndSymbol.ToString(), new GrammarParser.Location(), emptyContainer, new GarbageContainer());
            formatterKeywordCase?.Formatter.RunFormat(endTerminal, formattingContext);

            tokensArray.Add(endTerminal);

            NonterminalToken beginEndStatementNonterminal = new NonterminalToken(FormattingRules.BeginEndStatementSymbol, tokensArray, false);

            SimpleArray<Token> arrayOfLists = new(1);
            arrayOfLists.Add(beginEndStatementNonterminal);

            NonterminalToken singleListNonterminal = new NonterminalToken(FormattingRules.QueryStatementSymbol, arrayOfLists, false);

            token.AsNonterminal.Tokens[index] = singleListNonterminal;

            // Links in the parent are cleared before the token is rebound between the two saved
            // outer terminals.
            TokenHelper.ClearMostBinding(token.Parent);
            TokenHelper.Bind(token.AsNonterminal, leftmostPreviousTerminal, rightmostNextTerminal);
        }
    }
}
