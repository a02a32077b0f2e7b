using System;
using System.Globalization;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.While
{
    /// <summary>
    /// Reports BREAK or CONTINUE when it has no enclosing WHILE loop body.
    /// </summary>
    class BreakContinueStatementChecker : Checker
    {
        /// <summary>
        /// Checks the specified token.
        /// </summary>
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
			
			//If token has parent token while it means that it is under it and if it has no, it means that
			//continue/break statement is not in while loop
			if (token.FindParent(SQLTexlTokens.WHILE_LOOP_CONTENT)==null)
			{
				// The keyword is upper-cased with the invariant culture so that the message does
				// not depend on the user's locale.
				context.Highlighter.AddError(new SyntaxError( Resource.ERRORCONTINUEBREAKSTATEMENTINNOTWHILE, token.Text.ToUpper(CultureInfo.InvariantCulture), token));
			}
        }
    }
}
