/*
 * Reports the name of an altered table, view, procedure or function as a found object. The first
 * direct identifier child is the name, and the expected type is chosen from the statement's
 * grammar symbol.
 */
using System;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    class AlterObjectFound : AbstractObjectFound
    {
        public AlterObjectFound(FormattingLogger logger) : base(logger) { }

        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            Token objectName = token.AsNonterminal.FindTokenNonRecursive(ScriptGrammar.IDX_ID);
            AddObjectFound(token.AsNonterminal, objectName, GetObjectType(token));
        }

        /// <summary>
        /// Maps the statement symbol to exactly one type. For example, a token whose symbol is the
        /// create-or-alter view statement yields SqlTypes.View, so only views are matched.
        /// </summary>
        private static SqlTypes GetObjectType(Token token)
        {
            switch (token.Symbol.Index)
            {
                case ScriptGrammar.IDX_ALTER_TABLE_STATEMENT:
                    return SqlTypes.Table;
                case ScriptGrammar.IDX_CREATE_ALTER_VIEW_STATEMENT:
                    return SqlTypes.View;
                case ScriptGrammar.IDX_CREATE_ALTER_PROCEDURE_STATEMENT:
                    return SqlTypes.Procedure;
                case ScriptGrammar.IDX_CREATE_ALTER_FUNCTION_STATEMENT:
                    return SqlTypes.Function;
                // Any other statement symbol throws ArgumentException with the resource message.
                // This refactor can therefore only be run on the four symbols listed above.
                default:
                    throw new ArgumentException(Properties.Resource.CANNOTFORMATALTERSTATEMENT, "token");
            }
        }
    }
}
