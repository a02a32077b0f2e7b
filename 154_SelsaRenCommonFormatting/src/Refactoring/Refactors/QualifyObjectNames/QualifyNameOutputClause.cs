using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    /// <summary>
    /// Refactor for OUTPUT ... INTO: qualifies the target table of the output clause.
    /// </summary>
    internal class QualifyNameOutputClause:Refactor
    {
        public QualifyNameOutputClause(Formatting.FormattingLogger logger)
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
            // Without an INTO target, OUTPUT only returns rows and there is nothing to qualify.
            Token outputTargetToken = ParsedTreeHelper.FindToken(token.AsNonterminal, (int)SqlSymbols.output_target);
            if (outputTargetToken != null)
            {
                // The search is limited to the target, so column references elsewhere in the
                // clause are not mistaken for the table.
                Token objectNameToken = ParsedTreeHelper.FindToken(outputTargetToken.AsNonterminal, (int)SqlSymbols.Full_object_name);
                if (objectNameToken != null)
                {
                    // Only table metadata is used for the target.
                    ParsedTreeHelper.QualifyObjectName(
                        objectNameToken.AsNonterminal,
                        SqlTypes.Table,
                        refactorContextSettings.MetadataHelper);
                }
            }
        }
    }
}
