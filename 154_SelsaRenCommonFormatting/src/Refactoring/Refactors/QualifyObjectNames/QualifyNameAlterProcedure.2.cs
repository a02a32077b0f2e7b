/*
 * Rewrites the procedure name in an alter-procedure node as its qualified form. Format finds the
 * name child by its grammar symbol index and builds an ObjectName from it. It asks the context's
 * metadata helper to qualify that name as a procedure and writes the result back into the tree.
 * The tree is left untouched when the name child is missing or the helper returns null.
 */
namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    using Common.GrammarParser.Tokens;
    using Common.Refactoring.Enums;
    using Common.Refactoring.Refactors;
    using Formatting;
    using Helpers;
    using Types;
    using ParsedTreeHelper = SelsaRen.Common.Formatting.Helpers.ParsedTreeHelper;

    /// <summary>
    /// Refactor class for alter procedure name qualification
    /// </summary>
    internal class QualifyNameAlterProcedure : Refactor
    {
        /// <summary>
        /// Grammar symbol index of the object-name nonterminal; the sequence refactor looks for the
        /// same index.
        /// </summary>
        private const int ProcedureNameSymbol = 2398;

        internal QualifyNameAlterProcedure(FormattingLogger logger)
            : base(logger)
        {
        }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            Token tokenObjName = token.AsNonterminal.FindTokenNonRecursive(ProcedureNameSymbol);
            if (tokenObjName == null)
            {
                return;
            }

            // The name is read from the tree before qualification, so the metadata helper sees the
            // name exactly as it was parsed.
            ObjectName objName = ObjectName.GetObjectName(tokenObjName);
            objName = refactorContextSettings.MetadataHelper.QualifyName(objName, SqlTypes.Procedure);
            // A null result from QualifyName means no qualified form was produced, so the original
            // name stays in place.
            if (objName != null)
            {
                ParsedTreeHelper.ReplaceName(tokenObjName.AsNonterminal, objName);
            }
        }
    }
}
