/*
 * Thin static wrappers over the search methods of NonterminalToken, plus two small token
 * utilities. They convert List<int> arguments to arrays, keeping null as null, and pick recursive
 * or non-recursive lookup from a flag.
 */
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;

namespace SelsaRen.Common.Dependency.Helpers
{
    internal class ParsedTreeHelper
    {
        internal static List<TerminalToken> FindAllTerminals(NonterminalToken root)
        {
            return root.FindTerminals();
        }

        internal static Token FindToken(NonterminalToken root, int tokenId)
        {
            return root.FindToken(tokenId);
        }

        internal static Token FindToken(NonterminalToken root, int tokenId, bool recursive)
        {
            if (recursive)
            {
                return root.FindToken(tokenId);
            }
            else
            {
                return root.FindTokenNonRecursive(tokenId);
            }
        }

        /// <summary>
        /// Unlike the two-argument FindToken, this overload searches non-recursively.
        /// </summary>
        internal static List<Token> FindTokens(NonterminalToken root, int name)
        {
            return root.FindTokensNonRecursive(name);
        }

        internal static List<Token> FindTokens(NonterminalToken root, int name, bool includeSubItems)
        {
            return ParsedTreeHelper.FindTokens(root, new List<int>(new int[] { name }), includeSubItems);
        }

        /// <summary>
        /// With includeSubItems false, the searched ids also fill the last argument position, the
        /// one the other overloads fill from notEnter.
        /// </summary>
        internal static List<Token> FindTokens(NonterminalToken root, List<int> names, bool includeSubItems)
        {
            int[] values = null;
            if (names != null)
            {
                values = names.ToArray();
            }
            return includeSubItems ? root.FindTokens(values) : root.FindTokens(values, null, values);
        }

        internal static List<Token> FindTokens(NonterminalToken root, int name, List<int> notEnter)
        {
            return root.FindTokens(name, notEnter);
        }

        internal static List<Token> FindTokens(NonterminalToken root, List<int> names, List<int> notEnter)
        {
            return root.FindTokens(names, notEnter);
        }

        internal static List<Token> FindTokens(NonterminalToken root, int name, List<int> enter, List<int> notEnter)
        {
            return root.FindTokens(new int[] { name }, enter != null ? enter.ToArray() : null, notEnter != null ? notEnter.ToArray() : null);
        }

        internal static List<Token> FindTokens(NonterminalToken root, List<int> names, List<int> enter, List<int> notEnter)
        {
            return root.FindTokens(
                names != null ? names.ToArray() : null,
                enter != null ? enter.ToArray() : null,
                notEnter != null ? notEnter.ToArray() : null);
        }

        internal static List<Token> FindTokens(NonterminalToken root, int[] names, int[] enter, int[] notEnter)
        {
            return root.FindTokens(names, enter, notEnter);
        }

        /// <summary>
        /// A nonterminal's location is that of its leftmost terminal.
        /// </summary>
        internal static Location GetLocation(Token token)
        {
            NonterminalToken nToken = token as NonterminalToken;
            if (nToken != null)
            {
                return nToken.LeftmostTerminal.Location;
            }
            return token.Location;
        }

        /// <summary>
        /// Comment tokens give an empty string; any other token gives its Text.
        /// </summary>
        internal static string GetTextWithoutCommentAndGarbage(Token token)
        {
            return token is CommentToken ? string.Empty : token.Text;
        }
    }
}
