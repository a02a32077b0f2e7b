/*
 * Reports an error for a statement that is not allowed to appear where it does, as judged by the
 * context's first-statement-in-batch flag. The error text is built from the statement's first two
 * non-comment words in upper case.
 */
using System;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.FirstStatementsInBlockGo
{
    internal class FirstStatementChecker : Checker
    {
        protected override void Check(
            Token token,
            CheckerContext context)
        {
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // The check acts only when the context says this is not the first statement of the
            // batch; a first statement passes silently.
            if (!context.IsFirstStatementInGo)
            {
                StringBuilder sb = new StringBuilder();
                // The label is the first two non-comment terminals joined by one space and
                // upper-cased with the invariant culture, so "create view" becomes "CREATE VIEW".
                // The error is attached to the first terminal, not to the whole token.
                TerminalToken ttoken = token.AsNonterminal.LeftmostTerminalNonComment;
                sb.Append(ttoken.Text.ToUpper(CultureInfo.InvariantCulture));
                sb.Append(" ");
                ttoken = ttoken.NextTerminalNonComment;
                sb.Append(ttoken.Text.ToUpperInvariant());
                context.Highlighter.AddError(
                    new SyntaxError(
                        Resource.ERRORMUSTBEFIRSTSTATEMENT,                        
                        sb.ToString(), token.AsNonterminal.LeftmostTerminalNonComment));
                context.IsFirstStatementInGo = false;
            }
        }
    }
}
