using System;
using System.Globalization;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.While
{
    /// <summary>
    /// Reports BREAK or CONTINUE when the statement has no enclosing WHILE.
    /// </summary>
    internal class BreakContinueStatementChecker : Checker
    {
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
                throw new ArgumentNullException("token");
            if (context == null)
                throw new ArgumentNullException("context");

            /*
             When the <break_statement> is executed, the statements after the END keyword that terminates the loop are executed. --  http://technet.microsoft.com/en-us/library/ms174182.aspx
             */

            /*
      Parent is  <statement> if we have just break or continue with semicolon
      Parent is <semicolon_statement> if we have break or continue with semicolon and something more
      Parent is <break_statement> if we have break or continue whithout semicolon and something more
             * */

            /*<continue_statement> ::= 
                 | drop terminal: continue*/
            /*
             < break_statement > :: =
             | drop terminal: break
             */

            //is there a while statement
            if (token.FindParent(2731/*<while_statement>*/) == null)
            {
                // The keyword is upper-cased with invariant culture so the message reads the same
                // in every locale.
                context.Highlighter.AddError(new SyntaxError(SelsaRen.Common.Formatting.Properties.Resource.ERRORCONTINUEBREAKSTATEMENTINNOTWHILE, token.Text.ToUpper(CultureInfo.InvariantCulture), token));
            }
        }

    }
}
