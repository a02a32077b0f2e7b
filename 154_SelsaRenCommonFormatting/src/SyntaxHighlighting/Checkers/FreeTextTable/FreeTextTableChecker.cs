/*
 * Flags a variable written directly inside the openDate part of a FREETEXTTABLE-style token. The
 * check runs only when the metadata helper reports a server version of exactly 0.
 */
using System;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.FreeTextTable
{
    internal class FreeTextTableChecker : Checker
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

            // Any other reported version, however high or low, skips the check entirely.
            if (context.MetadataHelper.ServerVersion == 0)
            {
                // Both lookups are non-recursive. The variable must therefore be an immediate
                // child of openDate, which must itself be an immediate child of the token.
                Token openDate = token.AsNonterminal.FindTokenNonRecursive(
                    SqlParserObjectsIds.openDate);
                if (openDate != null && openDate.AsNonterminal.
                    FindTokenNonRecursive(SqlParserObjectsIds.variable) != null)
                {
                    context.Highlighter.AddError(
                        new SyntaxError(
                            Resource.ERRORVARIABLEINFREETEXTTABLE, openDate));
                }
            }
        }
    }
}
