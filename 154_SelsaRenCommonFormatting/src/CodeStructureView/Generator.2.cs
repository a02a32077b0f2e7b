/*
 * Generator adds to BaseChecker only a ToString that returns the concrete class name.
 * GeneratorContext carries the Statement that a generator produces, and GeneratorEntry binds a
 * token index to a generator for GeneratorEntryList.
 */
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;

namespace SelsaRen.Common.Formatting.CodeStructureView
{
    /// <summary>
    /// Class for generating statement
    /// </summary>
    internal abstract class Generator : BaseChecker<GeneratorContext>
    {
        public override string ToString()
        {
            return GetType().Name;
        }
    }


    /// <summary>
    /// Generator context
    /// </summary>
    internal class GeneratorContext
    {
        /// <summary>
        /// Stays null until a generator assigns it; DropStatementGenerator sets it in every path
        /// that does not throw.
        /// </summary>
        public Statement Statement
        {
            get;
            set;
        }
    }

    internal class GeneratorEntry : BaseCheckerEntry<GeneratorContext>
    {
        internal GeneratorEntry(int tokenIndex, Generator generator)
            : base(tokenIndex, generator)
        {
        }
    }

    internal class GeneratorEntryList : BaseCheckerEntryList<GeneratorContext>
    {
    }
}
