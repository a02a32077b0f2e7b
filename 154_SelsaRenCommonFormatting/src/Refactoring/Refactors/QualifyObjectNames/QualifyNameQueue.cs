using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    /// <summary>
    /// Refactor for queue options: only the name that follows PROCEDURE_NAME in an activation
    /// option is qualified, as a procedure.
    /// </summary>
    internal class QualifyNameQueue:Refactor
    {
        internal QualifyNameQueue(Formatting.FormattingLogger logger)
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
            // Each queue option is handled on its own, so the flag below is reset for every
            // option.
            foreach (NonterminalToken queueOptionToken in token.AsNonterminal.FindTokens(new int[] { (int)SqlSymbols.Queue_option }, null, null))
            {
                bool processName = false;
                for (int index = 0; index < queueOptionToken.Tokens.Length; index++)
                {
                    switch (queueOptionToken.Tokens[index].Symbol.Index)
                    {
                        case (int)SqlSymbols.PROCEDURE_NAME:
                            processName = true;
                            break;
                        case (int)SqlSymbols.Full_object_name:
                            // Object names that come before the PROCEDURE_NAME keyword belong to
                            // other options, and they are left unchanged.
                            if (processName)
                            {
                                ParsedTreeHelper.QualifyObjectName(
                                    queueOptionToken.Tokens[index].AsNonterminal,
                                    SqlTypes.Procedure,
                                    refactorContextSettings.MetadataHelper);
                            }
                            break;
                    }
                }
            }
        }
    }
}
