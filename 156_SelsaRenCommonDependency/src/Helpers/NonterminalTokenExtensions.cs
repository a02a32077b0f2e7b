using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Dependency.Helpers
{
    /// <summary>
    /// The forms of the token search that the DependenciesFinder and ScriptTools files call on a nonterminal:
    /// the second list names the nonterminals that the search does not enter.
    /// </summary>
    internal static class NonterminalTokenExtensions
    {
        internal static List<Token> FindTokens(this NonterminalToken root, int symbolId, List<int> notEnterIds)
        {
            return root.FindTokens(new[] { symbolId }, null, notEnterIds != null ? notEnterIds.ToArray() : null);
        }

        internal static List<Token> FindTokens(this NonterminalToken root, List<int> symbolIds, List<int> notEnterIds)
        {
            return root.FindTokens(symbolIds.ToArray(), null, notEnterIds != null ? notEnterIds.ToArray() : null);
        }

        internal static List<Token> FindTokens(this NonterminalToken root, List<int> symbolIds, List<int> enterIds, List<int> notEnterIds)
        {
            return root.FindTokens(symbolIds.ToArray(), enterIds != null ? enterIds.ToArray() : null, notEnterIds != null ? notEnterIds.ToArray() : null);
        }

        internal static List<Token> FindTokens(this NonterminalToken root, int[] symbolIds, bool recursive)
        {
            return recursive ? root.FindTokens(symbolIds) : root.FindTokensNonRecursive(symbolIds);
        }

        internal static List<Token> FindTokens(this NonterminalToken root, BitSet symbolIds)
        {
            return root.FindTokens(symbolIds.GetCheckedValues().ToArray());
        }

        internal static List<Token> FindTokens(this NonterminalToken root, int[] symbolIds, int[] notEnterIds)
        {
            return root.FindTokens(symbolIds, null, notEnterIds);
        }

        internal static Token FindToken(this NonterminalToken root, int[] symbolIds, int[] notEnterIds)
        {
            return root.FindToken(symbolIds, null, notEnterIds);
        }
    }
}
