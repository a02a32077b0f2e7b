/*
 * Qualifies the first direct identifier child of a set-type statement as a table name through the
 * metadata helper. When no identifier is present, nothing changes.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    class QualifyNameSetStatement : Refactor
    {
        public QualifyNameSetStatement(FormattingLogger logger) : base(logger) { }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            Token toQualifyName = token.AsNonterminal.FindTokenNonRecursive(ScriptGrammar.IDX_ID);
            if (toQualifyName == null)
                return;

            // The qualification resolves the name against the current metadata and writes it into
            // the identifier node.
            ParsedTreeHelper.QualifyObjectName(toQualifyName.AsNonterminal, SqlTypes.Table, refactorContextSettings.MetadataHelper);
        }
    }
}
