/*
 * When the refactor context is a FindUnusedVariableContext, closes the current variable-usage span
 * at the location of the batch's leftmost terminal. It then opens a new span at a new Location
 * built from the batch's rightmost terminal and passed through ProcessText with that terminal's
 * text including garbage. Any other context type makes the call a no-op.
 */
using SelsaRen.Common.Formatting.Formatting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.FindUnsedVariables
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    internal class DetectGoBlockRefactor : Refactor
    {
        public DetectGoBlockRefactor(FormattingLogger logger) : base(logger)
        {
        }

        protected override void Format(GrammarParser.Tokens.Token token, RefactorContext refactorContextSettings,
                                       SelsaRen.Common.Refactoring.Refactors.GlobalRefactorContext globalRefactorContext)
        {
            var findContext = refactorContextSettings as FindUnusedVariableContext;
            if (findContext != null)
            {
                var batch = token.AsNonterminal;
                findContext.FinishVariableUsages(((GrammarParser.Tokens.Token)batch.LeftmostTerminal).Location);
                var go = batch.RightmostTerminal;
                var location = new GrammarParser.Location(((GrammarParser.Tokens.Token)go).Location);
                location.ProcessText(((GrammarParser.Tokens.Token)go).TextWithGarbage);
                findContext.StartVariableUsages(location);
            }
        }
    }
}
