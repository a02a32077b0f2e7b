/*
 * Qualifies an object name inside a parsed statement by looking it up in metadata and rewriting
 * the name tokens in place. Format reads the direct OBJECT_NAME child and lets ParsedTreeHelper
 * split it into an ObjectName plus the count of qualifier tokens. It then asks the MetadataHelper
 * from the refactor context for a qualified form, and writes that back only when one is found.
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

    internal class QualifyNameAddSignature : Refactor
    {
        private const int OBJECT_NAME = 2398;

        internal QualifyNameAddSignature(FormattingLogger logger)
            : base(logger)
        {
        }
        
        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            Token objectNameToken = token.AsNonterminal.FindTokenNonRecursive(OBJECT_NAME);
            if (objectNameToken == null)
            {
                return;
            }

            SqlTypes sqlType;
            int qualifyTokensCount;
            ObjectName objectName = ParsedTreeHelper.ParseObject(
                objectNameToken.AsNonterminal, out sqlType, out qualifyTokensCount);

            if (sqlType == SqlTypes.Assembly)
            {
                return;
            }

            // The parsed kind is replaced here, so the lookup is given all four routine kinds at
            // once and the name resolves if it matches any of them.
            sqlType = SqlTypes.FunctionObject | SqlTypes.Procedure | SqlTypes.Trigger | SqlTypes.Aggregate;
            objectName = refactorContextSettings.MetadataHelper.QualifyName(objectName, sqlType);
            if (objectName != null)
            {
                ParsedTreeHelper.ReplaceName(objectNameToken.AsNonterminal, objectName, qualifyTokensCount);
            }
        }        
    }
}
