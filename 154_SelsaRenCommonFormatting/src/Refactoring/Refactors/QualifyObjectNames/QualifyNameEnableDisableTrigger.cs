using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    /// <summary>
    /// Refactor for ENABLE/DISABLE TRIGGER: qualifies the target table or view and then each
    /// trigger in the list.
    /// </summary>
    internal class QualifyNameEnableDisableTrigger : Refactor
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="logger">Gets and stores the global logger object</param>
        public QualifyNameEnableDisableTrigger(Formatting.FormattingLogger logger)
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
            // The first full object name found without recursion is taken as the table after ON;
            // with no table, the trigger list is not processed either.
            Token tableToken = ParsedTreeHelper.FindToken(token.AsNonterminal, (int)SqlSymbols.Full_object_name, false);
            if (tableToken != null)
            {
                ParsedTreeHelper.QualifyObjectName(
                    tableToken.AsNonterminal, 
                    SqlTypes.View | SqlTypes.Table, 
                    refactorContextSettings.MetadataHelper);

                // The trigger list can be missing, for example with ALL, and then only the table
                // is qualified.
                NonterminalToken list = ParsedTreeHelper.FindToken(
                    token.AsNonterminal,
                    (int)SqlSymbols.Full_object_name_list,
                    false) as NonterminalToken;

                if (list != null)
                {
                    for (int index = 0; index < list.Tokens.Length; index++)
                    {
                        Token child = list.Tokens[index];
                        // The comma tokens between names are skipped.
                        if (child.Symbol.Index == (int)SqlSymbols.Full_object_name)
                        {
                            ParsedTreeHelper.QualifyObjectName(
                                child.AsNonterminal, 
                                SqlTypes.Trigger, 
                                refactorContextSettings.MetadataHelper);
                        }
                    }
                }
            }
        }
    }
}
