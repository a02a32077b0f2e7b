/*
 * Reports misplaced NEXT VALUE FOR calls and queues an existence check for the sequence they name.
 * Check first walks every ancestor of the token up to the root. An ancestor whose grammar symbol
 * is in a fixed set adds a call-placement error, and symbol 2569 adds a statement-usage error.
 * Symbol 2486 with a 2674 ancestor adds an error and ends the method. If the walk finishes, the
 * direct child with symbol 2398 is taken as the object name. When that child lies under symbol
 * 2387, it is qualified as a sequence and a deferred metadata check is registered that reports it
 * if the sequence does not exist.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.AllExpression
{
    using System;
    using SelsaRen.Common.Formatting.Helpers;
    using SelsaRen.Common.Formatting.Properties;
    using SelsaRen.Common.Formatting.Refactoring.Types;
    using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
    using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
    using SelsaRen.Common.GrammarParser.Tokens;
    using SelsaRen.Common.Refactoring.Enums;

    internal class NextValueForFunctionChecker : Checker
    {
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

            // The walk starts at the parent, so the token's own symbol is never matched. It
            // continues after an error, so several matching ancestors each add one error for the
            // same token.
            NonterminalToken currentToken = token.Parent;
            while (currentToken != null)
            {
                switch (currentToken.Symbol.Index)
                {
                    case 1695:
                    case 1743:
                    case 1887:
                    case 1895:
                    case 1907:
                    case 1941:
                    case 1957:
                    case 1982:
                    case 2005:
                        context.Highlighter.AddError(new SyntaxError(Resource.ERROR_NEXT_VALUE_FOR_FUNCTION_CALL, token));
                        break;
                    case 2486:
                        // This is the only case that returns early, so the sequence name then gets
                        // neither qualification nor an existence check.
                        if (currentToken.FindParent(2674) != null)
                        {
                            context.Highlighter.AddError(new SyntaxError(Resource.ERROR_NEXT_VALUE_FOR_FUNCTION_CALL, token));
                            return;
                        }
                        break;
                    case 2569:
                        context.Highlighter.AddError(new SyntaxError(Resource.ERROR_NEXT_VALUE_FOR_STATEMENT_USAGE, token));
                        break;
                }
                currentToken = currentToken.Parent;
            }

            // FindTokenNonRecursive looks only among the token's direct children for symbol 2398.
            Token qualifiedToken = token.AsNonterminal.FindTokenNonRecursive(new[] { 2398 });
            // The name is read before QualifyObjectName runs on the same token below.
            ObjectName qualifiedTokenName = ObjectName.GetObjectName(qualifiedToken);

            if (qualifiedToken.FindParent(2387) != null)
            {
                ParsedTreeHelper.QualifyObjectName(qualifiedToken.AsNonterminal, SqlTypes.Sequence, context.Highlighter.MetadataHelper);

                // The check is not run here but handed to the highlighter's metadata pass. It
                // carries the change tracker's base location, and its error text names the
                // Sequence type and the token's text.
                context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(
                    new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
                    SqlTypes.Sequence.ToString(), qualifiedToken.Text, qualifiedToken),
                    context.Highlighter.ChangesTracker.BaseLocation,
                    qualifiedTokenName,
                    SqlTypes.Sequence));
            }
        }
    }
}
