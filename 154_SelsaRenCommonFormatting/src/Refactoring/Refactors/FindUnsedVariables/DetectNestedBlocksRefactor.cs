using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.FindUnsedVariables
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    /// <summary>
    /// Detect nested statements , because variables usage should be analyzed from different
    /// context.
    /// </summary>
    internal class DetectNestedBlocksRefactor : Refactor
    {
        /// <summary>
        /// Ctor
        /// </summary>
        public DetectNestedBlocksRefactor(FormattingLogger logger): base(logger)
        {
        }

        /// <summary>
        /// <param name="token">The parse tree token for which we are running refactor.</param>
        /// <param name="refactorContextSettings">The refactor formating settings.</param>
        /// <param name="globalRefactorContext">The globalRefactorContext for refactor</param>
        /// </summary>
        protected override void Format(
            Token token, 
            RefactorContext refactorContextSettings, 
            GlobalRefactorContext globalRefactorContext)
        {
            // The helper registers this refactor for many different statement kinds, and all of
            // them are treated the same way as a nested block.
            if (refactorContextSettings is FindUnusedVariableContext context)
            {
                NonterminalToken statement = token.AsNonterminal;
                
                // This closes the current block and opens a new one at the statement's start, so
                // usages inside the statement are analysed apart from those before it. Every
                // Finish is paired with a Start, which keeps the usage stack balanced.
                context.FinishVariableUsages(ParsedTreeHelper.GetBeginLocation(statement));
                context.StartVariableUsages(ParsedTreeHelper.GetBeginLocation(statement));
                
                // This does the same at the statement's end, closing the inner block and starting
                // a fresh one for the code that follows.
                context.FinishVariableUsages(ParsedTreeHelper.GetEndLocation(statement, false));
                context.StartVariableUsages(ParsedTreeHelper.GetEndLocation(statement, false));
            }
        }
    }
}
