/*
 * Lazily builds one shared SQL grammar under a lock on the first read of Grammar and keeps it
 * until UnloadGrammar clears it, so the next read builds a fresh one.
 */
using SelsaRen.Common.GrammarParser;
using System.Resources;

namespace SelsaRen.Common.Formatting.Helpers 
{
	internal static class GrammarLoader 
	{
		private static Grammar s_grammar = null;
		private static readonly object s_grammarLock = new object();

		internal static Grammar Grammar 
		{
			get 
			{
				lock (s_grammarLock) 
				{
					if (s_grammar == null) 
					{
						s_grammar = new Grammar(GrammarType.Sql, true);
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
