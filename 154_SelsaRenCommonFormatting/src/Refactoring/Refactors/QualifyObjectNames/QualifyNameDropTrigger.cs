using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Refactoring;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    /// <summary>
    /// Refactor for DROP TRIGGER: only DML triggers, which have no ON clause, are schema-scoped and
    /// get qualified.
    /// </summary>
    internal class QualifyNameDropTrigger:Refactor
    {
        public QualifyNameDropTrigger(Formatting.FormattingLogger logger) 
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
            // This lookup must find a list, because the loop below reads it without a null check.
            Token triggerList = ParsedTreeHelper.FindToken(token.AsNonterminal, (int)SqlSymbols.Full_object_name_list);
            // DROP TRIGGER with ON DATABASE or ON ALL SERVER names database or server triggers,
            // which are not schema-scoped, so the whole statement is skipped.
            if (ParsedTreeHelper.FindToken(token.AsNonterminal, (int)SqlSymbols.ON, false) != null)
            {
                return;
            }

            // The separators in the list are skipped, and only the name nodes are qualified.
            for (int index = 0; index < triggerList.AsNonterminal.Tokens.Length; index++)
            {
                Token trigger = triggerList.AsNonterminal.Tokens[index];
                if (trigger.Symbol.Index != (int)SqlSymbols.Full_object_name)
                {
                    continue;
                }

                ParsedTreeHelper.QualifyObjectName(
                    trigger.AsNonterminal,
                    SqlTypes.Trigger,
                    refactorContextSettings.MetadataHelper);
            }
        }
    }
}
