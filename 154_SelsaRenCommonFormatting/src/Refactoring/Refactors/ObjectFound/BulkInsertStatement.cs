/*
 * Reports the target of a bulk insert as a found object. It takes the statement's first direct
 * identifier child and lets the lookup match either a view or a table.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    class BulkInsertStatement : AbstractObjectFound
    {
        public BulkInsertStatement(FormattingLogger logger) : base(logger) { }

        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            Token tableName = token.AsNonterminal.FindTokenNonRecursive(ScriptGrammar.IDX_ID);
            // Both flags are given because the target name alone does not say whether it is a
            // table or a view.
            AddObjectFound(token.AsNonterminal, tableName, SqlTypes.View | SqlTypes.Table);
        }
    }
}
