using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    /// <summary>
    /// Refactor for a DML trigger: the first full object name is the trigger itself, and every name
    /// after it is a table or view.
    /// </summary>
    internal class QualifyNameDmlTrigger:Refactor
    {
        internal QualifyNameDmlTrigger(Formatting.FormattingLogger logger)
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
            bool first = true;
            for (int index = 0; index < token.AsNonterminal.Tokens.Length; index++)
            {
                Token child = token.AsNonterminal.Tokens[index];
                if (child.Symbol.Index == (int)SqlSymbols.Full_object_name)
                {
                    // For example, in CREATE TRIGGER t ON x, the name t is looked up as a trigger
                    // and x as a view or table.
                    SqlTypes sqlType = first ? SqlTypes.Trigger : SqlTypes.View | SqlTypes.Table;
                    ParsedTreeHelper.QualifyObjectName(child.AsNonterminal, sqlType, refactorContextSettings.MetadataHelper);
                    first = false;
                }
            }
        }
    }
}
