/*
 * Wraps the single statement of an IF branch in a new BEGIN ... END block. Format expects the IF
 * nonterminal and finds its IF-branch child. It skips branches that have more than one child or
 * that already hold a query statement. The branch statement, followed by the sibling tokens up to
 * ELSE, is moved into a BeginEndStatement inside a QueryStatement, and this replaces the branch at
 * its old index. The optional keyword-case formatter gives the new BEGIN and END keywords the
 * configured letter case. The tree links around the node are then rebuilt.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Keywords
{
    internal class SqlFormatterIfBegin : Formatter
    {
        #region Constructor

        /// <summary>
        /// Can be null; then the new keywords keep the case of the BEGIN and END symbol names.
        /// </summary>
        private readonly FormatterEntry formatterKeywordCase;
        public SqlFormatterIfBegin(FormatterEntry formatterKeywordCase, FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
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

            // Exceptions carry the class name plus a suffix, "1" or "2", to tell the two failure
            // points apart.
            int ifBeginStatementIndex = token.AsNonterminal.FindIndexBySymbolId(
                FormattingRules.IfBeginStatementSymbol);
            if (ifBeginStatementIndex == -1)
            {
                throw new SelsaRen.Common.Formatting.Exceptions.InternalException(
                    Resource.NOTFOUNDTOKEN, this.GetType().Name + "2");
            }

            Token ifBeginStatement = token.AsNonterminal.Tokens[ifBeginStatementIndex];
            if (ifBeginStatement.AsNonterminal.Tokens.Length != 1 ||
                ifBeginStatement.AsNonterminal.Tokens[0].Symbol.Index == FormattingRules.QueryStatementSymbol)
            {
                return;
            }


            // The neighbouring terminals outside this node are saved before any children change,
            // so Bind can link the rebuilt node back between them at the end.
            TerminalToken leftTerminal = token.AsNonterminal.LeftmostTerminal.PreviousTerminal;
            TerminalToken rightTerminal = token.AsNonterminal.RightmostTerminal.NextTerminal;

            SimpleArray<Token> tokens = new SimpleArray<Token>(2);

            // BEGIN
            GarbageContainer beginGarbage = new GarbageContainer();
            // The newline garbage puts BEGIN on its own line.
            beginGarbage.Initialize(System.Environment.NewLine);

            TerminalToken beginToken = new TerminalToken(FormattingRules.BeginSymbol,
                FormattingRules.BeginSymbol.ToString(), new SelsaRen.Common.GrammarParser.Location(), beginGarbage, new GarbageContainer());
            if (this.formatterKeywordCase != null)
            {
                formatterKeywordCase.Formatter.RunFormat(beginToken, formattingContext);
            }
            tokens.Add(beginToken);
            tokens.Add(ifBeginStatement);
            // The statement's trailing whitespace is cleared, so only END's leading newline sets
            // the gap before END.
            ifBeginStatement.AsNonterminal.RightmostTerminal.ResetFollowingGarbage();
            // Scanning starts at the sibling just after the branch statement.
            ifBeginStatementIndex++;

            // Move all comments
            while (ifBeginStatementIndex < token.AsNonterminal.Tokens.Length)
            {
                Token tok = token.AsNonterminal.Tokens[ifBeginStatementIndex];

                if (tok.Symbol.Index == FormattingRules.ElseSymbol)
                {
                    // Remove garbage between END and ELSE
                    tok.PrecedingGarbage.Initialize(" ");
                    break;
                }
                tokens.Add(tok);

                // Whitespace after a single-line comment is set to one space before the next
                // non-comment token.
                if (tok.IsComment && tok.AsComment.IsSingleline &&
                    tok.Next != null && !tok.Next.IsComment)
                {
                    tok.Next.PrecedingGarbage.Initialize(" ");
                }
                token.AsNonterminal.Tokens.RemoveAt(ifBeginStatementIndex);
            }
            // Steps back to the slot of the branch statement, which is still in the child list and
            // is now replaced by the wrapper.
            ifBeginStatementIndex--;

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

            SimpleArray<Token> beginEndStatementTokenarray = new SimpleArray<Token>(1);
            beginEndStatementTokenarray.Add(beginEndStatement);

            NonterminalToken queryStatement = new NonterminalToken(FormattingRules.QueryStatementSymbol, beginEndStatementTokenarray);

            token.AsNonterminal.Tokens[ifBeginStatementIndex] = queryStatement;

            // Cached first and last terminal links on the ancestors are cleared, since the tree
            // has new tokens.
            TokenHelper.ClearMostBinding(token.Parent);
            TokenHelper.Bind(token.AsNonterminal, leftTerminal, rightTerminal);
        }

        #endregion
    }
}
