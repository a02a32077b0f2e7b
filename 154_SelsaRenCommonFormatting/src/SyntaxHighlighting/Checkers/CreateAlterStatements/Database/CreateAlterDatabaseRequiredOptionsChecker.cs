/*
 * Checks the file specifications of two database statement forms (symbols 1939 and 1679) for
 * required and misplaced options. Check first asks HasRequiredOptions whether the checks apply,
 * chooses the file-spec symbol, and runs the NAME and FILENAME checks on each specification found.
 * For 1679 it also checks for a NEWNAME option. Errors point at the token after the specification.
 */
using System;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;


namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.CreateAlterStatements.Database
{
    class CreateAlterDatabaseRequiredOptionsChecker : Checker
    {
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
                throw new ArgumentNullException("token");

            if (context == null)
                throw new ArgumentNullException("context");

            if (!HasRequiredOptions(token))
                return;

            // Symbol 1939 keeps its file specs under 2037; every other symbol uses 2035.
            int tokenNameFile = token.Symbol.Index == 1939
                                    ? 2037
                                    : 2035;

            // FindTokens searches the whole subtree, so nested specifications are checked too;
            // each one can produce its own errors.
            foreach (Token tokenFileSpec in token.AsNonterminal.FindTokens(tokenNameFile))
            {
                CheckNameOption(tokenFileSpec, context);
                CheckFileNameOption(tokenFileSpec, context);
                if (token.Symbol.Index == 1679)
                    CheckNewNameOption(tokenFileSpec, context);
            }
        }

        private static void CheckFileNameOption(Token token, CheckerContext context)
        {
            if (token.AsNonterminal.FindTokenNonRecursive(2026) == null)
            {
                context.Highlighter.AddError(new SyntaxError(Resource.ERRORDATABASEREQUIREDOPTIONS, "FILENAME", token.NextNonComment()));
            }
        }

        private static void CheckNameOption(Token token, CheckerContext context)
        {
            // NAME is demanded only when the server version's numeric value is at least 2.
            if ((int)context.MetadataHelper.ServerVersion >= 2 &&
                token.AsNonterminal.FindTokenNonRecursive(2029) == null)
            {
                context.Highlighter.AddError(new SyntaxError(Resource.ERRORDATABASEREQUIREDOPTIONS, "NAME", token.NextNonComment()));
            }
        }

        private static void CheckNewNameOption(Token token, CheckerContext context)
        {
            Token tokenNewNameOption = token.AsNonterminal.FindTokenNonRecursive(2030);
            if (tokenNewNameOption != null)
            {
                context.Highlighter.AddError(new SyntaxError(Resource.ERRORNEWNAMEOPTIONPLACEMENT, tokenNewNameOption));
            }
        }

        /// <summary>
        /// Returns true when the statement should have its file specs checked.
        /// </summary>
        private static bool HasRequiredOptions(Token token)
        {
            if (token.Symbol.Index == 1939)
                return true;

            // For other symbols, the checks are skipped only when child 1008 of child 1675 is
            // present and immediately followed, ignoring comments, by symbol 726.
            Token tokenFilegroupOption = token.AsNonterminal.FindTokenNonRecursive(1675).AsNonterminal.FindTokenNonRecursive(1008);
            return (tokenFilegroupOption == null || tokenFilegroupOption.NextNonComment().Symbol.Index != 726);
        }
    }
}
