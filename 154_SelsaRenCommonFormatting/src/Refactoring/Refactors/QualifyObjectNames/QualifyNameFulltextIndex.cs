using System.Collections.Generic;

using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    /// <summary>
    /// Refactor for FULLTEXT INDEX: only the first full object name in the statement is qualified,
    /// as the table or view.
    /// </summary>
    internal class QualifyNameFulltextIndex : Refactor
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="logger">Gets and stores the global logger object</param>
        public QualifyNameFulltextIndex(Formatting.FormattingLogger logger)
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
            // The empty stop and skip lists make the search cover the whole subtree; the results
            // come in tree order, so index 0 is the table after ON.
            IList<Token> tableTokens = ParsedTreeHelper.FindTokens(token.AsNonterminal, (int)SqlSymbols.Full_object_name, new List<int>(), new List<int>());
            // With no names at all, the statement is left unchanged.
            if (tableTokens.Count > 0)
            {
                ParsedTreeHelper.QualifyObjectName(
                    tableTokens[0].AsNonterminal,
                    SqlTypes.View | SqlTypes.Table,
                    refactorContextSettings.MetadataHelper);
            }
        }
    }
}
