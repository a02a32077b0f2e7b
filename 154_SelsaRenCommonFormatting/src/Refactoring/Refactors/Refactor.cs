/*
 * Base for one formatting step applied to a token. Subclasses implement Format, and callers go
 * through RunFormat. ToString yields the concrete type name, which RefactorEntry and
 * RefactorEntryList print in their diagnostics.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    internal abstract class Refactor
    {
        internal FormattingLogger Logger { get; set; }

        protected Refactor(FormattingLogger logger)
        {
            Logger = logger;
        }

        protected abstract void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext);

        public override string ToString()
        {
            return GetType().Name;
        }

        /// <summary>
        /// Internal entry point that passes its arguments unchanged to the subclass's Format.
        /// </summary>
        internal void RunFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            Format(token, refactorContextSettings, globalRefactorContext);
        }
    }
}
