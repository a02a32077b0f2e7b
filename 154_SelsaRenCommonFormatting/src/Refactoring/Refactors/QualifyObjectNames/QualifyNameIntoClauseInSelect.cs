using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    /// <summary>
    /// Refactor for SELECT ... INTO: qualifies the target table or view name.
    /// </summary>
    internal class QualifyNameIntoClauseInSelect:Refactor
    {
        public QualifyNameIntoClauseInSelect(Formatting.FormattingLogger logger)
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
            // The first full object name found is taken, and it is expected to be the INTO target.
            Token fullObjectNameToken = token.AsNonterminal.FindToken((int)SqlSymbols.Full_object_name);
            if (fullObjectNameToken != null)
            {
                ParsedTreeHelper.QualifyObjectName(
                    fullObjectNameToken.AsNonterminal,
                    SqlTypes.View | SqlTypes.Table,
                    refactorContextSettings.MetadataHelper);
            }
        }
    }
}
