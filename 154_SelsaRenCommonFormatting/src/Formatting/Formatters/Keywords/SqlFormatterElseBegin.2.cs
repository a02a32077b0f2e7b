/*
 * Wraps the single statement that follows an ELSE keyword in newly created BEGIN and END keyword
 * tokens, so an IF ... ELSE without a block gets one. The optional keyword-case entry formats the
 * new keywords, and once the tree has changed the node's terminals are rebound to the terminals
 * around it.
 */
using System;
using System.Linq;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.SpecializedFormatters.Depricated;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Garbages;
using SelsaRen.Common.Formatting.Formatting.Nodes;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Garbages;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Keywords
{
    internal class SqlFormatterElseBegin : Formatter
    {
        /// <summary>
        /// Optional; when it is null the new BEGIN and END tokens are not run through a
        /// keyword-case formatter.
        /// </summary>
        private readonly FormatterEntry formatterKeywordCase;

        public SqlFormatterElseBegin(FormatterEntry formatterKeywordCase, FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
            this.formatterKeywordCase = formatterKeywordCase;
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Only nonterminal tokens are handled: a terminal raises an error, and an empty node
            // or one without ELSE is left unchanged.
            if (!token.IsNonterminal)
            {
                throw new InvalidArgumentException(Resource.WRONGTOKEN, new object[] { token, GetType().Name + "1" });
            }

            if (token.AsNonterminal.Empty)
            {
                return;
            }

            int elseIndex = token.AsNonterminal.FindIndexBySymbolId(SymbolIds.ElseKeyword);
            if (elseIndex == -1)
            {
                return;
            }

            // elseIndex moves in step with tmp and ends at the child index of the first
            // BasicStatement after ELSE.
            Token tmp = token.AsNonterminal.Tokens[elseIndex].Next;
            elseIndex++;

            while (tmp != null)
            {
                if (tmp.Symbol.Index == NonterminalIds.BasicStatement)
                {
                    break;
                }
                tmp = tmp.Next;
                elseIndex++;
            }

            if (tmp == null)
            {
                return;
            }

            // Only a statement node with exactly one child, where that child is not a function
            // call, gets wrapped.
            if (tmp.AsNonterminal.Tokens.Length != 1)
            {
                return;
            }
            if (tmp.AsNonterminal.Tokens[0].Symbol.Index == NonterminalIds.FunctionCall)
            {
                return;
            }

            // The neighbouring terminals are read before the tree changes, so they can be used for
            // rebinding at the end.
            TerminalToken precedingToken = token.AsNonterminal.LeftmostTerminal.PreviousTerminal;
            TerminalToken followingToken = token.AsNonterminal.RightmostTerminal.NextTerminal;

            //when using if else without begin end, each token is separated in query statement node.
            //creating here begin and end tokens and puting else token, if, else and begin
            //arrays into query statement node
            SimpleArray<Token> queryStatementTokenArray = new SimpleArray<Token>(2);

            // BEGIN and END each start with a new line in their preceding garbage.
            GarbageContainer tempGarbage = new GarbageContainer();
            tempGarbage.Initialize(Environment.NewLine);
            TerminalToken beginToken = new TerminalToken(FormattingRules.BeginSymbol,
                FormattingRules.BeginSymbol.ToString(),
                new Location(),
                tempGarbage,
                new GarbageContainer()
                );

            if (formatterKeywordCase != null)
            {
                formatterKeywordCase.Formatter.RunFormat(beginToken, formattingContext);
            }   

            queryStatementTokenArray.Add(beginToken);
            
            queryStatementTokenArray.Add(tmp);
            //removing garbage from last basic statement
            tmp.AsNonterminal.RightmostTerminal.ResetFollowingGarbage();

            // elseIndex now points at the statement itself, so this removes it. The loop then
            // moves every later child into the block in order, so children a and b that come after
            // the statement end up as BEGIN statement a b END.
            token.AsNonterminal.Tokens.RemoveAt(elseIndex);

            //moving other backwards
            while (elseIndex < token.AsNonterminal.Tokens.Length)
            {
                queryStatementTokenArray.Add(token.AsNonterminal.Tokens[elseIndex]);
                token.AsNonterminal.Tokens.RemoveAt(elseIndex);
            }

            tempGarbage = new GarbageContainer();
            tempGarbage.Initialize(Environment.NewLine);
            TerminalToken endToken = new TerminalToken(FormattingRules.EndSymbol,
                FormattingRules.EndSymbol.ToString(),
                new Location(),
                tempGarbage,
                new GarbageContainer()
                );

            if (formatterKeywordCase != null)
            {
                formatterKeywordCase.Formatter.RunFormat(endToken, formattingContext);
            }  

            queryStatementTokenArray.Add(endToken);

            // The block goes into a new query statement node, which is appended as the last child
            // in place of the removed children.
            NonterminalToken beginEndStatementNode = new NonterminalToken(FormattingRules.BeginEndStatementSymbol, queryStatementTokenArray, false);

            SimpleArray<Token> ifElseTokensArray = new SimpleArray<Token>(1);

            ifElseTokensArray.Add(beginEndStatementNode);

            NonterminalToken queryStatementNode = new NonterminalToken(FormattingRules.QueryStatementSymbol,
                ifElseTokensArray, false);

            token.AsNonterminal.Tokens.Add(queryStatementNode);

            // Terminal links are cleared on the parent and rebuilt for this node between the saved
            // neighbours, so moving from terminal to terminal also reaches the new tokens.
            TokenHelper.ClearMostBinding(token.Parent);
            TokenHelper.Bind(token.AsNonterminal, precedingToken, followingToken);
        }
    }
}
