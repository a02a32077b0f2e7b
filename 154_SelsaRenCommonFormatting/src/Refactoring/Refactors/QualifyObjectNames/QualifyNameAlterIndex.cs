using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    /// <summary>
    /// Refactor for ALTER INDEX: qualifies the table or view that the index belongs to.
    /// </summary>
    internal class QualifyNameAlterIndex:Refactor
    {
        internal QualifyNameAlterIndex(Formatting.FormattingLogger logger)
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
            // The search is non-recursive, so only a name that is a direct child of the statement
            // is considered, and names nested deeper in the options are ignored.
            Token fullObjectNameToken = token.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.Full_object_name);
            if (fullObjectNameToken != null)
            {
                // Both view and table are allowed, since an index can be defined on either of
                // them.
                ParsedTreeHelper.QualifyObjectName(
                    fullObjectNameToken.AsNonterminal,
                    SqlTypes.View | SqlTypes.Table,
                    refactorContextSettings.MetadataHelper);
            }
        }
    }
}
