using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    /// <summary>
    /// Refactor for CREATE STATISTICS: the first full object name is the statistics name and is
    /// skipped, and the second one, the table or view, is qualified.
    /// </summary>
    internal class QualifyNameCreateStatistics:Refactor
    {
        internal QualifyNameCreateStatistics(Formatting.FormattingLogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// This method is called after the AST (parse tree) for the SQL command has been generated and is
        /// used to begin the actual formatting and any other transformations that are to be done on the SQL command
        /// </summary>
        /// <param name="token">
        /// Root token
        /// </param>
        /// <param name="refactorContextSettings">
        /// Context
        /// </param>
        /// <param name="globalRefactorContext">
        /// The object that holds information that is shared between the various transformations sometimes
        /// </param>
        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // This flag is true while the statistics name has not yet been passed.
            bool statisticsName = true;
            for (int index = 0; index < token.AsNonterminal.Tokens.Length; index++)
            {
                Token child = token.AsNonterminal.Tokens[index];

                if (child.Symbol.Index != (int)SqlSymbols.Full_object_name)
                {
                    continue;
                }

                if (statisticsName)
                {
                    statisticsName = false;
                    continue;
                }

                ParsedTreeHelper.QualifyObjectName(child.AsNonterminal, SqlTypes.View | SqlTypes.Table, refactorContextSettings.MetadataHelper);
                // Only one target exists, so the scan stops once it has been qualified.
                break;
            }
        }
    }
}
