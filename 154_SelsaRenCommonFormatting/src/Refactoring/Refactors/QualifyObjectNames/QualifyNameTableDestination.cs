/*
 * Qualifies the destination table of a statement, as a table or view. The identifier is located
 * with ParsedTreeHelper.FindToken, and nothing changes when none is found.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    class QualifyNameTableDestination : Refactor
    {
        public QualifyNameTableDestination(FormattingLogger logger)
            : base(logger)
        {
        }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            Token tableName = ParsedTreeHelper.FindToken(token.AsNonterminal, ScriptGrammar.IDX_ID, true);
            if (tableName != null)
                ParsedTreeHelper.QualifyObjectName(tableName.AsNonterminal, SqlTypes.Table | SqlTypes.View, refactorContextSettings.MetadataHelper);
        }
    }
}
