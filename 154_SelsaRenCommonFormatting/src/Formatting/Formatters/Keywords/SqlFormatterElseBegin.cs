using System;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Keywords
{
    /// <summary>
    /// Formatter that wraps a single ELSE result into a BEGIN/END block
    /// </summary>
    internal class SqlFormatterElseBegin :
        Base.Formatter
    {
        // Formatting entry
        private readonly FormatterEntry formatterKeywordCase;

        /// <summary>
        /// Constructor
        /// </summary>
        public SqlFormatterElseBegin(
            FormatterEntry formatterKeywordCase,
            FormattingOptions options,
            FormattingLogger logger) :
            base(options, logger)
        {
            // Save data
            this.formatterKeywordCase = formatterKeywordCase;
        }

        /// <summary>
        /// format token
        /// </summary>
        /// <param name="token">token to format</param>
        /// <param name="formattingContext">formatting context</param>
        public override void Format(
            Token token,
            Base.FormattingContext formattingContext)
        {
            // Check whether nonterminal token
            if (!token.IsNonterminal)
            {
                // Only a nonterminal ELSE clause can be restructured.
                throw new InvalidArgumentException(
                    Resource.WRONGTOKEN,
                    new Object[]
                        {
                            token,
                            this.GetType().Name+1
                        });
            }

            // Check wether child exist
            if (token.AsNonterminal.Empty)
            {
                return;
            }
            int elseTokenIndex = token.AsNonterminal.FindIndexBySymbolId(Scanner.ELSE);
            if (elseTokenIndex==-1)
            {
                return;
            }

            // Go through all nonterminal tokens and check whether on of them is single token begin/end
            Token singleCaseToken = token.AsNonterminal.Tokens[elseTokenIndex].Next;
            // The index is kept in step with the sibling walk so that it ends up pointing at the
            // single case result to remove.
            elseTokenIndex++;
            while (singleCaseToken is not null)
            {
                if (singleCaseToken.Symbol.Index== Scanner.SINGLE_CASE_RESULT)
                {
                    break;
                }
                singleCaseToken = singleCaseToken.Next;
                elseTokenIndex++;
            }
            // Only a single-child result that is not a plain expression gets wrapped; otherwise
            // the clause stays as it is.
            if (singleCaseToken is null || 
                singleCaseToken.AsNonterminal.Tokens.Length!=1 ||
                singleCaseToken.AsNonterminal.Tokens[0].Symbol.Index == Scanner.CASE_RESULT_EXPRESSION)
            {
                return;
            }

            // Save preceding and following garbage
            TerminalToken precedingTerminalToken =
                token.AsNonterminal.LeftmostTerminal.PreviousTerminal;
            // The neighbours outside the clause are captured before the tree is changed, so the
            // rebuilt tokens can be linked back between them.
            TerminalToken followingTerminalToken =
                token.AsNonterminal.RightmostTerminal.NextTerminal;

            // Create begin/end statement
            SimpleArray<Token> beginEndStatementTokens = new SimpleArray<Token>(2);

            // Create begin with newline
            GarbageContainer beginGarbageContainer = new GarbageContainer();
            beginGarbageContainer.Initialize(Environment.NewLine);
            TerminalToken beginTerminalToken = new TerminalToken(
                FormattingRules.BeginSymbol,
                FormattingRules.BeginSymbol.ToString(),
                new  Location(),
                beginGarbageContainer,
                new GarbageContainer());

            // Format begin terminalkeyword
            this.formatterKeywordCase?.Formatter.RunFormat(beginTerminalToken, formattingContext);
            // The keyword formatter is optional; when it is absent BEGIN keeps its default text
            // and leading newline.
            beginEndStatementTokens.Add(beginTerminalToken);

            // Add case result expresssion begin statement
            beginEndStatementTokens.Add(singleCaseToken);

            // Reset following garbage from last token in single statement and remove it from ELSE statement
            singleCaseToken.AsNonterminal.RightmostTerminal.ResetFollowingGarbage();
            // Removes the single result, then moves every later sibling into the block, so the
            // remaining clause holds only the ELSE part.
            token.AsNonterminal.Tokens.RemoveAt(elseTokenIndex);
            while (elseTokenIndex< token.AsNonterminal.Tokens.Length)
            {
                // Add to array and then remove it from ELSE statement
                beginEndStatementTokens.Add(token.AsNonterminal.Tokens[elseTokenIndex]);
                token.AsNonterminal.Tokens.RemoveAt(elseTokenIndex);
            }

            // Create end with newline
            GarbageContainer endGarbageContainer = new GarbageContainer();
            endGarbageContainer.Initialize(Environment.NewLine);
            TerminalToken endTerminalToken = new TerminalToken(
                FormattingRules.EndSymbol,
                FormattingRules.EndSymbol.ToString(),
                new Location(),
                endGarbageContainer,
                new GarbageContainer());

            // Format end terminalkeyword
            this.formatterKeywordCase?.Formatter.RunFormat(endTerminalToken, formattingContext);
            beginEndStatementTokens.Add(endTerminalToken);

            // Create begin/end statement nonterminal from collected tokens
            NonterminalToken beginEndStatementToken = new NonterminalToken(
                FormattingRules.BeginEndStatementSymbol,
                beginEndStatementTokens,
                false);

            // Create query statement
            SimpleArray<Token> queryStatementTokens = new SimpleArray<Token>(1);
            // The block is wrapped in a query statement so that it takes the single case result's
            // place in the clause.
            queryStatementTokens.Add(beginEndStatementToken);
            NonterminalToken queryStatement = new NonterminalToken(
                FormattingRules.QueryStatementSymbol,
                queryStatementTokens,
                false);

            // Add query statement as single case to ELSE statement
            token.AsNonterminal.Tokens.Add(queryStatement);

            // Clear most binds and bind it how it should be
            TokenHelper.ClearMostBinding(token.Parent);
            // Old links are cleared first, because the moved tokens still point to their former
            // neighbours; rebinding then uses the saved outer terminals.
            TokenHelper.Bind(
                token.AsNonterminal,
                precedingTerminalToken,
                followingTerminalToken);
        }
    }
}
