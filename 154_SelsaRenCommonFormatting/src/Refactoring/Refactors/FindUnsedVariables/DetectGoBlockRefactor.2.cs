using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Refactors.FindUnsedVariables;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.FindUnsedVariables
{
    /// <summary>
    /// Detect GO batch
    /// </summary>
    internal class DetectGoBlockRefactor : Refactor
    {
        /// <summary>
        /// Called when instance is created
        /// </summary>
        /// <param name="logger">Associated logger</param>
        public DetectGoBlockRefactor(FormattingLogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// Refactors parse tree
        /// </summary>
        /// <param name="token">Token to be refactored</param>
        /// <param name="refactorContextSettings">Associated refactor context</param>
        /// <param name="globalRefactorContext">Associated global refactor context</param>
        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            FindUnusedVariableContext variableContext = refactorContextSettings as FindUnusedVariableContext;
            if (variableContext != null)
            {
                NonterminalToken nonterminal = token.AsNonterminal;
                // A GO ends the current batch, so the open block is closed at the separator's
                // first terminal and variables declared before it are analysed on their own.
                variableContext.FinishVariableUsages((nonterminal.LeftmostTerminal as Token).Location);
                TerminalToken rightMost = nonterminal.RightmostTerminal;
                // Copy the location so that advancing it past the separator text does not move the
                // token's own location.
                Location location = new Location(rightMost.Location);
                // Advance past the separator text, including trailing garbage, so the new block
                // begins after the whole GO token.
                location.ProcessText(rightMost.TextWithGarbage);
                variableContext.StartVariableUsages(location);
            }
        }
    }
}
