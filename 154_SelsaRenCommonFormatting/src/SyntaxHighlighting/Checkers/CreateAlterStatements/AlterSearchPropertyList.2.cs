/*
 * Reports a value given to the first element of a search property list, but only for tokens that
 * have a direct 51 child and whose direct 40 child is a terminal token. The first 2563 element
 * under the 2564 child is searched for a 1181 token, and if one is found an error is raised on it,
 * labelled with the element's first non-comment text.
 */
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;
using System;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.CreateAlterStatements
{
    /// <summary>
    /// Checker to check alter fulltext search property list 
    /// </summary>
    internal class AlterSearchPropertyList : Checker
    {
        /// <summary>
        /// Checks the token.
        /// </summary>
        /// <param name="token">Token to check</param>
        /// <param name="context">Current context</param>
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

            var alterSearch = token.AsNonterminal;
            // A missing 51 child, or a 40 child that is absent or nonterminal, ends the check
            // without an error.
            if (null == alterSearch.FindTokenNonRecursive(51))
            {
                return;
            }
            if (!(alterSearch.FindTokenNonRecursive(40) is TerminalToken))
            {
                return;
            }

            var searchPropertyList = alterSearch.FindTokenNonRecursive(2564) as NonterminalToken;
            if (searchPropertyList == null)
            {
                return;
            }
            // Only the first 2563 element is inspected; later elements of the list are not
            // searched.
            var searchPropertyListElement = searchPropertyList.FindTokensNonRecursive(2563)[0].AsNonterminal;
            var searchPropertyValue = searchPropertyListElement.FindToken(1181);
            if (searchPropertyValue != null)
            {
                context.Highlighter.AddError(new SyntaxError(Resource.INCORRECT_SYNTAX_SEARCH_PROPERT_LIST, searchPropertyListElement.FirstTokenNonComment.Text, searchPropertyValue));
            }
        }
    }
}
