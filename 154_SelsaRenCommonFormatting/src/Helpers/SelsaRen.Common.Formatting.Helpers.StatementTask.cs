/*
 * Carries one parsed statement's root token and its sequence number from the dispatching thread to
 * a worker.
 */
using Tokens = SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Helpers
{
    internal class StatementTask
    {
        public StatementTask(int index, Tokens.NonterminalToken root)
        {
            Index = index;
            Root = root;
        }

        internal int Index { get; }

        internal Tokens.NonterminalToken Root { get; }
    }
}
