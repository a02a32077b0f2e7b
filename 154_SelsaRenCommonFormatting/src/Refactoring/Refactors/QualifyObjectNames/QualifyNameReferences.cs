using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    /// <summary>
    /// Refactor for a REFERENCES clause: qualifies the referenced table.
    /// </summary>
    internal class QualifyNameReferences: Refactor
    {
        public QualifyNameReferences(Formatting.FormattingLogger logger)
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
            // Only the first name found without recursion is taken, which is the referenced table;
            // the column list after it is not touched.
            Token tableToken = ParsedTreeHelper.FindToken(token.AsNonterminal, (int)SqlSymbols.Full_object_name, false);
            if (tableToken != null)
            {
                ParsedTreeHelper.QualifyObjectName(
                    tableToken.AsNonterminal,
                    SqlTypes.Table,
                    refactorContextSettings.MetadataHelper);
            }
        }
    }
}
