/*
 * Reports an error when the log-file part (2050) of a create-database statement has an option node
 * (2045) but no child 2049.
 */
using System;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.CreateAlterStatements.Database
{
    class CreateDatabaseLogOnChecker : Checker
    {
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
                throw new ArgumentNullException("token");

            if (context == null)
                throw new ArgumentNullException("context");

            Token tokenLogFileSpecification = token.AsNonterminal.FindTokenNonRecursive(2050);
            // The null-conditional makes a missing log-file part skip the check.
            Token tokenCreatedatabaseOption = tokenLogFileSpecification?.AsNonterminal.FindTokenNonRecursive(2045);
            if (tokenCreatedatabaseOption != null && 
                tokenLogFileSpecification.AsNonterminal.FindTokenNonRecursive(2049) == null)
            {
                // The error is placed two non-comment tokens before the option node instead of on
                // the node itself.
                context.Highlighter.AddError(new SyntaxError(Resource.ERRORDATABASENONONLOGONFILES, tokenCreatedatabaseOption.PreviousNonComment(2)));
            }
        }
    }
}
