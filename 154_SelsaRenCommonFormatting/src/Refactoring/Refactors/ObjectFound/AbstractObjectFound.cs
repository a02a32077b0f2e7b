/*
 * Reports object and column names found in a statement to a shared text-object context. Format is
 * sealed: it reads the global context as a RefactorTextObjectGlobalContext, stores it and its
 * Helper in properties, and only then calls the subclass's InternalFormat. Subclasses call
 * AddObjectFound or AddColumnFound from InternalFormat. These pass the name to the helper and fold
 * its result into CurrentContext.Modified.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
    abstract class AbstractObjectFound : Refactor
    {
        /// <summary>
        /// Called only from Format, and only after CurrentContext and Helper have been set for the
        /// current call.
        /// </summary>
        protected abstract void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext);

        /// <summary>
        /// Reassigned on every Format call. It keeps the previous value between calls, so it is
        /// only meaningful during InternalFormat.
        /// </summary>
        protected internal RefactorTextObjectGlobalContext CurrentContext { get; set; }
        protected internal RefactorTextObjectHelper Helper { get; set; }

        protected AbstractObjectFound(FormattingLogger logger) : base(logger) { }

        protected void AddColumnFound(NonterminalToken statement, Token columnName, SqlTypes objectType, string defaultSchema)
        {
            Token token = columnName;
            // The OR-assignment makes Modified sticky: once any helper call returns true, a later
            // false result cannot clear it.
            CurrentContext.Modified |=
                Helper.ProcessColumnFound(CurrentContext, statement, token, objectType, defaultSchema);
        }

        protected void AddObjectFound(NonterminalToken statement, Token objectName, SqlTypes objectType)
        {
            CurrentContext.Modified |=
                Helper.ProcessObjectFound(CurrentContext, statement, objectName, objectType);
        }

        protected sealed override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            CurrentContext = globalRefactorContext as RefactorTextObjectGlobalContext;
            // If the global context is of any other type, the cast yields null and the subclass
            // never runs.
            if (CurrentContext != null)
            {
                Helper = CurrentContext.Helper;
                InternalFormat(token, refactorContextSettings, globalRefactorContext);
            }
        }
    }
}
