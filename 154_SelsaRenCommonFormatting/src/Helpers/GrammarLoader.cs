/*
 * Builds one shared MsSql Grammar on first access, under a lock so concurrent callers get the same
 * instance; UnloadGrammar drops it so the next access builds a new one.
 */
using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Formatting.Helpers
{
    internal static class GrammarLoader
    {
        private static readonly object s_grammarLock = new object();
        private static Grammar s_grammar;
        internal static Grammar Grammar
        {
            get
            {
                lock (s_grammarLock)
                {
                    if (s_grammar == null)
                    {
                        s_grammar = new Grammar(GrammarType.MsSql, true);
                    }
                }

                return s_grammar;
            }
        }

        internal static void UnloadGrammar()
        {
            s_grammar = null;
        }
    }
}
