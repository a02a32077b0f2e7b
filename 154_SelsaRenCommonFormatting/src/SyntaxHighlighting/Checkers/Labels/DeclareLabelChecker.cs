/*
 * Records each declared label in the checker context and reports a label declared twice.
 */
using System;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Labels
{
    internal class DeclareLabelChecker : Checker
    {
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
                throw new ArgumentNullException("token");
            if (context == null)
                throw new ArgumentNullException("context");

            var tokenText = token.Text;
            // Drops the label token's final character, so "retry:" becomes "retry". AddLabel
            // returns false when that name was already recorded.
            var label = tokenText.Remove(tokenText.Length - 1, 1);

            if (context.AddLabel(label) == false)
            {
                context.Highlighter.AddError(new SyntaxError(Resource.ERRORLABELALREADYDECLARED, label, token));
            }
        }
    }
}
