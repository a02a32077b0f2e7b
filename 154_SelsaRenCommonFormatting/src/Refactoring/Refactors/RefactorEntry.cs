/*
 * Pairs a token index with the Refactor to run on it; RefactorEntryList.Add files the refactor
 * under TokenIndex.
 */
using System.Globalization;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors
{
    internal class RefactorEntry
    {
        internal RefactorEntry(int tokenIndex, Refactor refactor)
        {
            TokenIndex = tokenIndex;
            Refactor = refactor;
        }

        internal Refactor Refactor { get; }
        internal int TokenIndex { get; }
        public override string ToString()
        {
            // Prints, for example, "[<type name>] applied to token [12]", where the name comes
            // from Refactor.ToString.
            return string.Format(CultureInfo.InvariantCulture, "[{0}] applied to token [{1}]", Refactor, TokenIndex);
        }
    }
}
