using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    /// <summary>
    /// The class that handles the formatting of the CREATE INDEX statement
    /// </summary>
    internal class QualifyNameCreateIndex:Refactor
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="logger">Gets and stores the global logger object</param>
        internal QualifyNameCreateIndex(Formatting.FormattingLogger logger)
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
            // An XML index statement has no index-name slot ahead of the table, so the skip flag
            // starts off for it; every other form skips its first name, which is the index name.
            bool firstOne = token.Symbol.Index != (int)SqlSymbols.Xml_index_definition;
            // Only direct children are scanned, in source order, so the table is the second full
            // object name, or the first one for an XML index.
            for (int index = 0; index < token.AsNonterminal.Tokens.Length; index++)
            {
                Token child = token.AsNonterminal.Tokens[index];

                if (child.Symbol.Index != (int)SqlSymbols.Full_object_name)
                {
                    continue;
                }

                if (firstOne)
                {
                    firstOne = false;
                    continue;
                }

                ParsedTreeHelper.QualifyObjectName(
                    child.AsNonterminal,
                    SqlTypes.View | SqlTypes.Table,
                    refactorContextSettings.MetadataHelper);
                // Only the table or view is qualified; any later names, such as the ones in
                // options, are left as they are.
                break;
            }
        }
    }
}
