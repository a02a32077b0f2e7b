/*
 * Wraps a procedure body's statement list in a generated BEGIN ... END block. Format requires the
 * last child to be procedure_body and that body's first child to be statement_list. It leaves
 * lists alone when they consist of one comment item, or when they hold exactly one real statement
 * that contains a comment or create_or_alter_procedure. Otherwise it builds BEGIN, the statement
 * list and END into a BeginEndStatement, nests that in QueryStatement and then QueryListStatement,
 * and makes this chain the body's only child. Terminal links are then rebound to the neighbours
 * saved before the edit.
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
    internal class SqlFormatterProcBegin : Formatter
    {
        /// <summary>
        /// Optional entry used to format the generated BEGIN and END terminals; when null they keep
        /// their symbols' text.
        /// </summary>
        private readonly FormatterEntry formatterKeywordCase;

        public SqlFormatterProcBegin(FormatterEntry formatterKeywordCase, FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
            this.formatterKeywordCase = formatterKeywordCase;
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            if (!token.IsNonterminal)
            {
                throw new InvalidArgumentException(Resource.WRONGTOKEN, token, GetType().Name + "1");
            }

            // The body is taken from the last child, so this assumes the token has at least one
            // child.
            int lastTokenIndex = token.AsNonterminal.Tokens.Length - 1;
            Token procedureBody = token.AsNonterminal.Tokens[lastTokenIndex];
            if (procedureBody.Symbol.Index != (int)Enums.NonTerminalId.procedure_body)
            {
                return;
            }

            Token statementListToken = procedureBody.AsNonterminal.Tokens[0];
            if (statementListToken.Symbol.Index != (int)Enums.NonTerminalId.statement_list)
            {
                return;
            }

            // A one-item list holding a comment (FindToken with statement_list and statement as
            // the second id list) is not wrapped.
            if (statementListToken.AsNonterminal.Tokens.Length == 1 && !(
                statementListToken.AsNonterminal.FindToken(
                    new int[1] { (int)Enums.NonTerminalId.comment },
                    new int[2] { (int)Enums.NonTerminalId.statement_list, (int)Enums.NonTerminalId.statement }) is null))
            {
                return;
            }

            // Only lists with two or more items go through the counting below; one-item lists
            // without a comment go straight to wrapping.
            if (statementListToken.AsNonterminal.Tokens.Length > 1)
            {
                int count = 0;
                int index = 0;
                for (int i = 0; i < statementListToken.AsNonterminal.Tokens.Length; i++)
                {
                    // An item is counted only when it is not empty and holds no empty_statement.
                    // The count stops at 2, so for example two real statements and one empty one
                    // break the loop and the wrapping proceeds.
                    if (!statementListToken.AsNonterminal.Tokens[i].AsNonterminal.Empty && statementListToken.AsNonterminal.Tokens[i].AsNonterminal.FindToken(
                            new[] { (int)Enums.NonTerminalId.empty_statement },
                            new[] { (int)Enums.NonTerminalId.statement }) is null)
                    {
                        if (!(statementListToken.AsNonterminal.Tokens[i].AsNonterminal.FindToken(new[] { (int)Enums.NonTerminalId.comment },
                            new[] { (int)Enums.NonTerminalId.statement }) is null))
                        {
                            // index keeps the position of the last counted item that contains a
                            // comment, and stays 0 when none does.
                            index = i;
                        }

                        count++;
                        if (count > 1)
                        {
                            break;
                        }
                    }
                }

                // With exactly one real statement, the item at index is checked for a comment or
                // create_or_alter_procedure, and if either is found the body is left as it is.
                if (count == 1 && (!(statementListToken.AsNonterminal.Tokens[index].AsNonterminal.FindToken(
                    new int[2] { (int)Enums.NonTerminalId.comment, (int)Enums.NonTerminalId.create_or_alter_procedure },
                    new int[1] { (int)Enums.NonTerminalId.statement }) is null)))
                {
                    return;
                }
            }

            // The outer neighbours are saved before the body is rebuilt, because the final Bind
            // needs them.
            TerminalToken leftmostPreviousTerminal = token.AsNonterminal.LeftmostTerminal.PreviousTerminal;
            TerminalToken rightmostNextTerminal = token.AsNonterminal.RightmostTerminal.NextTerminal;

            SimpleArray<Token> tokensArray = new(2);

            GarbageContainer emptyContainer = new();
            emptyContainer.Initialize(Environment.NewLine);
            TerminalToken beginTerminal = new TerminalToken(FormattingRules.BeginSymbol, FormattingRules.BeginSymbol.ToString(), new GrammarParser.Location(), emptyContainer, new GarbageContainer());
            formatterKeywordCase?.Formatter.RunFormat(beginTerminal, formattingContext);

            tokensArray.Add(beginTerminal);
            tokensArray.Add(statementListToken);
            // The null-conditional call covers a body that has no rightmost terminal.
            procedureBody.AsNonterminal.RightmostTerminal?.ResetFollowingGarbage();

            emptyContainer = new();
            emptyContainer.Initialize(Environment.NewLine);
            TerminalToken endTerminal = new TerminalToken(FormattingRules.EndSymbol, FormattingRules.EndSymbol.ToString(), new GrammarParser.Location(), emptyContainer, new GarbageContainer());
            formatterKeywordCase?.Formatter.RunFormat(endTerminal, formattingContext);

            tokensArray.Add(endTerminal);

            NonterminalToken beginEndStatementNonterminal = new NonterminalToken(FormattingRules.BeginEndStatementSymbol, tokensArray, false);

            SimpleArray<Token> arrayOfLists = new(2);
            arrayOfLists.Add(beginEndStatementNonterminal);

            NonterminalToken singleListNonterminal = new NonterminalToken(FormattingRules.QueryStatementSymbol, arrayOfLists, false);

            SimpleArray<Token> arrayOfItems = new(2);
            arrayOfItems.Add(singleListNonterminal);

            NonterminalToken queryListStatement = new NonterminalToken(FormattingRules.QueryListStatementSymbol, arrayOfItems, false);

            // The body's old children are dropped; statement_list survives only as the middle item
            // inside the generated BEGIN ... END.
            procedureBody.AsNonterminal.Tokens.Clear();
            procedureBody.AsNonterminal.Tokens.Add(queryListStatement);

            // Links in the parent are cleared before the token is rebound between the two saved
            // terminals.
            TokenHelper.ClearMostBinding(token.Parent);
            TokenHelper.Bind(token.AsNonterminal, leftmostPreviousTerminal, rightmostNextTerminal);
        }
    }
}
