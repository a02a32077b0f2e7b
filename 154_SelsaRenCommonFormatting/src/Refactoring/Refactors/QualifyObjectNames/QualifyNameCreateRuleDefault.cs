using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    /// <summary>
    /// Refactor for CREATE DEFAULT and CREATE RULE; the root symbol decides which metadata type is
    /// used for the lookup.
    /// </summary>
    internal class QualifyNameCreateRuleDefault : Refactor
    {
        public QualifyNameCreateRuleDefault(Formatting.FormattingLogger logger)
            :base(logger)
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
            Token objectNameToken = ParsedTreeHelper.FindToken(
                token.AsNonterminal,
                (int)SqlSymbols.Full_object_name,
                false);
            if (objectNameToken != null)
            {
                // Any other root symbol leaves the type as None, and the type is passed on in that
                // state.
                SqlTypes type = SqlTypes.None;
                switch (token.Symbol.Index)
                {
                    case (int)SqlSymbols.Create_default:
                        type = SqlTypes.Default;
                        break;
                    case (int)SqlSymbols.Create_rule:
                        type = SqlTypes.Rule;
                        break;
                }
                // The same helper handles both statements, and only the type differs between them.
                ParsedTreeHelper.QualifyObjectName(objectNameToken.AsNonterminal, type, refactorContextSettings.MetadataHelper);
            }
        }
    }
}
