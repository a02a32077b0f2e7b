/*
 * Qualifies every direct identifier child of a truncate-type statement as a table. Each identifier
 * whose qualification succeeds is replaced in place.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    class QualifyNameTruncate : Refactor
    {
        public QualifyNameTruncate(FormattingLogger logger) : base(logger) { }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // Only direct children are examined, and any child that is not an identifier is
            // skipped.
            for (int i = 0; i < token.AsNonterminal.Tokens.Length; i ++)
            {
                Token toQualifyName = token.AsNonterminal.Tokens[i];
                if (toQualifyName.Symbol.Index != ScriptGrammar.IDX_ID)
                    continue;

                ObjectName name = ObjectName.GetObjectName(toQualifyName);
                name = refactorContextSettings.MetadataHelper.QualifyName(name, SqlTypes.Table);

                // When QualifyName returns null, that identifier keeps its original text and the
                // loop moves on.
                if (name != null)
                    ParsedTreeHelper.ReplaceName(token.AsNonterminal.Tokens[i].AsNonterminal, name);
            }
        }
    }
}
