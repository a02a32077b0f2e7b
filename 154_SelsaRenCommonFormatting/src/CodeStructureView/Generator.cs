/*
 * Ties statement generators into the shared checker framework: an entry pairs a symbol index with
 * a Generator, the list holds entries, and GeneratorContext carries the one Statement a
 * generator's Check writes back.
 */
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;

using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.CodeStructureView
{
    internal class GeneratorEntry : BaseCheckerEntry<GeneratorContext>
    {
        internal GeneratorEntry(int tokenIndex, Generator generator): base(tokenIndex, generator)
        {
         
        }
    }

    internal class GeneratorEntryList : BaseCheckerEntryList<GeneratorContext>
    {
        
    }

    internal abstract class Generator : BaseChecker<GeneratorContext>
    {
        public override string ToString()
        {
            return GetType().Name;
        }

        protected Generator()
        {
        }
    }

    internal class GeneratorContext
    {
        public Statement Statement { get; set; }
    }
}
