/*
 * Base class for one formatting step: it keeps the logger passed to its constructor, and callers
 * run the step through RunFormat, which hands the token and both contexts to the subclass's Format
 * override.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Formatting.Formatting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors
{
    abstract class Refactor
    {
        internal FormattingLogger Logger
        {
            get;
            set;
        }

        protected Refactor(FormattingLogger logger)
        {
            this.Logger = logger;
        }

        protected abstract void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext);

        public override string ToString()
        {
            return this.GetType().Name;
        }

        /// <summary>
        /// Internal entry point, so code outside the class hierarchy can trigger the protected
        /// Format override.
        /// </summary>
        internal void RunFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            this.Format(token, refactorContextSettings, globalRefactorContext);
        }

    }
}
