/*
 * Wraps the body of a procedure's AS section in a BEGIN ... END block when the body is not one
 * already. Format expects the procedure nonterminal whose last child is the procedural AS
 * statement, with the program body as its first child. It returns early in two cases: the body is
 * a single query statement, or it holds exactly one counted statement that is a query or BEGIN ...
 * END block. Otherwise the body is wrapped as BEGIN, body, END inside BeginEndStatement,
 * QueryStatement and QueryListStatement, and this becomes the only child of the AS statement. The
 * optional keyword-case formatter gives the new keywords the configured case, and the tree links
 * are rebuilt at the end.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Keywords
{
    internal class SqlFormatterProcBegin : Formatter
    {
        #region Constructor

        /// <summary>
        /// Can be null; then BEGIN and END keep the case of the symbol names.
        /// </summary>
        private readonly FormatterEntry formatterKeywordCase;
        public SqlFormatterProcBegin(FormatterEntry formatterKeywordCase, FormattingOptions options,
            FormattingLogger logger) : base(options, logger)
        {
            this.formatterKeywordCase = formatterKeywordCase;
        }

        #endregion

        #region Method Format

        public override void Format(Token token, FormattingContext formattingContext)
        {
            if (!token.IsNonterminal)
            {
                throw new InvalidArgumentException(
                    Resource.WRONGTOKEN,
                    token, this.GetType().Name + "1");
            }

            // Only the last child is checked, so the AS section has to be the final part of the
            // procedure.
            int index = token.AsNonterminal.Tokens.Length - 1;
            Token procAsStatement = token.AsNonterminal.Tokens[index];
            if (procAsStatement.Symbol.Index != FormattingRules.ProceduralAsStatementSymbol)
            {
                return;
            }

            Token programBody = procAsStatement.AsNonterminal.Tokens[0];
            if (programBody.Symbol.Index != FormattingRules.ProgramBodySymbol)
            {
                return;
            }

            //If first statement is begin-end do nothing
            if (programBody.AsNonterminal.Tokens.Length == 1 && programBody.AsNonterminal.FindToken(
                new [] 
                {
                    FormattingRules.QueryStatementSymbol
                }, new [] 
                {
                    FormattingRules.ProgramBodySymbol,
                    FormattingRules.BlockStatementSymbol
                }) != null)
            {
                return;
            }

            //if there are multiple token in programBody and there is only one statement in block(begin..end) is empty 
            //and it is query aloso do nothing
            if (programBody.AsNonterminal.Tokens.Length > 1)
            {
                // bodyStatementPos counts the children taken as real statements. qpos stores the
                // index of the last such child that holds a query statement.
                int bodyStatementPos = 0;
                int qpos = 0;
                for (int i = 0; i < programBody.AsNonterminal.Tokens.Length; i++)
                {
                    // Empty children, and children in which symbol 25 is found (with
                    // BlockStatement as the second set), are not counted.
                    if (!programBody.AsNonterminal.Tokens[i].AsNonterminal.Empty &&
                        programBody.AsNonterminal.Tokens[i].AsNonterminal.FindToken(
                            new[]
                            {
                                25
                            }, new[]
                            {
                                FormattingRules.BlockStatementSymbol
                            }) == null)
                    {
                        if (programBody.AsNonterminal.Tokens[i].AsNonterminal.FindToken(
                            new[]
                            {
                                FormattingRules.QueryStatementSymbol
                            }, new[]
                            {
                                FormattingRules.BlockStatementSymbol
                            }) != null)
                        {
                            qpos = i;
                        }
                        bodyStatementPos++;

                        // Counting stops at two, because any count above one leads to wrapping.
                        if (bodyStatementPos > 1)
                        {
                            break;
                        }
                    }
                }

                // Example: children [empty, query] give a count of 1, with qpos = 1 pointing at
                // the query, so nothing is done. If no counted child held a query, qpos stays 0
                // and child 0 is checked.
                if (bodyStatementPos == 1 && programBody.AsNonterminal.Tokens[qpos].AsNonterminal.FindToken(
                    new [] 
                    {
                        FormattingRules.QueryStatementSymbol,
                        FormattingRules.BeginEndStatementSymbol
                    },
                    new[]
                    {
                        FormattingRules.BlockStatementSymbol
                    }) != null)
                {
                    return;
                }
            }

            // The neighbouring terminals are saved before the tree changes, so Bind can link the
            // rebuilt node back between them.
            TerminalToken leftTerminal = token.AsNonterminal.LeftmostTerminal.PreviousTerminal;
            TerminalToken rightTerminal = token.AsNonterminal.RightmostTerminal.NextTerminal;

            SimpleArray<Token> tokens = new SimpleArray<Token>(2);

            // BEGIN
            GarbageContainer beginGarbage = new GarbageContainer();
            beginGarbage.Initialize(System.Environment.NewLine);

            TerminalToken beginToken = new TerminalToken(FormattingRules.BeginSymbol,
                FormattingRules.BeginSymbol.ToString(), new SelsaRen.Common.GrammarParser.Location(), beginGarbage, new GarbageContainer());
            if (this.formatterKeywordCase != null)
            {
                formatterKeywordCase.Formatter.RunFormat(beginToken, formattingContext);
            }
            tokens.Add(beginToken);
            // The program body node is moved whole, keeping its own children and garbage.
            tokens.Add(programBody);

            if (procAsStatement.AsNonterminal.RightmostTerminal != null)
            {
                // The body's trailing whitespace is cleared, so END's leading newline sets the gap
                // before END.
                procAsStatement.AsNonterminal.RightmostTerminal.ResetFollowingGarbage();
            }

            // END
            GarbageContainer endGarbagege = new GarbageContainer();
            endGarbagege.Initialize(System.Environment.NewLine);
            TerminalToken endToken = new TerminalToken(FormattingRules.EndSymbol,
                FormattingRules.EndSymbol.ToString(), new SelsaRen.Common.GrammarParser.Location(), endGarbagege, new GarbageContainer());
            if (this.formatterKeywordCase != null)
            {
                formatterKeywordCase.Formatter.RunFormat(endToken, formattingContext);
            }
            tokens.Add(endToken);

            NonterminalToken beginEndStatement = new NonterminalToken(FormattingRules.BeginEndStatementSymbol, tokens);

            SimpleArray<Token> beginEndStatementTokenarray = new SimpleArray<Token>(2);
            beginEndStatementTokenarray.Add(beginEndStatement);

            NonterminalToken queryStatement =
                new NonterminalToken(FormattingRules.QueryStatementSymbol, beginEndStatementTokenarray);
            
            SimpleArray<Token> queryListStatementArray = new SimpleArray<Token>(2);
            queryListStatementArray.Add(queryStatement);
            NonterminalToken queryListStatement =
                new NonterminalToken(FormattingRules.QueryListStatementSymbol, queryListStatementArray);

            // All earlier children of the AS statement are removed, and the program body reaches
            // the new list only through the wrapper.
            procAsStatement.AsNonterminal.Tokens.Clear();
            procAsStatement.AsNonterminal.Tokens.Add(queryListStatement);
            
            // Cached first and last terminal links on the ancestors are cleared, since the tree
            // shape has changed.
            TokenHelper.ClearMostBinding(token.Parent);
            TokenHelper.Bind(token.AsNonterminal, leftTerminal, rightTerminal);
        }

        #endregion
    }
}
