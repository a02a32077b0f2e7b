/*
 * Qualifies the first direct identifier child of an update-statistics statement as a table or view
 * name. Without an identifier, nothing changes.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    class QualifyNameUpdateStatistics : Refactor
    {
        internal QualifyNameUpdateStatistics(FormattingLogger logger) : base(logger) { }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            Token objectName = token.AsNonterminal.FindTokenNonRecursive(ScriptGrammar.IDX_ID);
            // Both flags are passed, so statistics on views are qualified too.
            if (objectName != null)
                ParsedTreeHelper.QualifyObjectName(objectName.AsNonterminal, SqlTypes.Table | SqlTypes.View, refactorContextSettings.MetadataHelper);
        }
    }
}
