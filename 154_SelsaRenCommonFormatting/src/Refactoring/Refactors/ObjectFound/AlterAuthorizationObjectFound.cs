/*
 * Reports the object named in an authorization-changing statement. It takes the first direct
 * identifier child and passes it through GrantDenyRevokeObjectFound.ExtractNameOfObject. If a name
 * results, it reports that name with a broad set of object-type flags.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    class AlterAuthorizationObjectFound : AbstractObjectFound
    {
        public AlterAuthorizationObjectFound(FormattingLogger logger) : base(logger) { }

        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            Token objectName = token.AsNonterminal.FindTokenNonRecursive(ScriptGrammar.IDX_ID);
            objectName = GrantDenyRevokeObjectFound.ExtractNameOfObject(objectName);
            // The statement is skipped when no name is obtained.
            if (objectName != null)
            {
                // The flags are OR-ed together, so the lookup may match an object of any of these
                // kinds.
                AddObjectFound(token.AsNonterminal, objectName, SqlTypes.FunctionObject | SqlTypes.View | SqlTypes.Table |
                    SqlTypes.Procedure | SqlTypes.Synonym | SqlTypes.Queue | SqlTypes.Aggregate);
            }
        }
    }
}
