/*
 * Reports the object that an index or statistics statement is defined on. The first non-comment
 * token after the ON keyword is taken, and it is reported only if it is an identifier.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    class CreateAlterIndexObjectFound : AbstractObjectFound
    {
        public CreateAlterIndexObjectFound(FormattingLogger logger) : base(logger) { }

        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            Token objectName = token.AsNonterminal.FindTokenNonRecursive(ScriptGrammar.IDX_KW_ON).NextNonComment();

            // Anything other than an identifier after ON is ignored, so nothing is reported for
            // it.
            if (objectName != null && objectName.Symbol.Index == ScriptGrammar.IDX_ID)
                AddObjectFound(token.AsNonterminal, objectName, GetObjectType(token));
        }

        private static SqlTypes GetObjectType(Token token)
        {
            // Statistics statements restrict the lookup to tables. Every other statement handled
            // here accepts either a view or a table.
            return token.Symbol.Index == ScriptGrammar.IDX_CREATE_STATISTICS_STATEMENT
                ? SqlTypes.Table
                : SqlTypes.View | SqlTypes.Table;
        }
    }
}
