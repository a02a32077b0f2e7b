using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Refactors.FindUnsedVariables;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.FindUnsedVariables
{
    /// <summary>
    /// Detect sql statements inside nested block in begin-end statement
    /// </summary>
    internal class DetectNestedBlocksRefactor : Refactor
    {
        /// <summary>
        /// Called when instance is created
        /// </summary>
        /// <param name="logger">Associated logger</param>
        public DetectNestedBlocksRefactor(FormattingLogger logger)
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
                // The end and start markers come in pairs: the block before is closed and a new
                // scope opened at the nested block's start, and the same is done again at its end.
                variableContext.FinishVariableUsages(ParsedTreeHelper.GetBeginLocation(nonterminal));
                variableContext.StartVariableUsages(ParsedTreeHelper.GetBeginLocation(nonterminal));
                // Closing at the end and reopening right away makes the code after the nested
                // block a fresh scope, so the stack stays balanced.
                variableContext.FinishVariableUsages(ParsedTreeHelper.GetEndLocation(nonterminal, false));
                variableContext.StartVariableUsages(ParsedTreeHelper.GetEndLocation(nonterminal, false));
            }
        }
    }
}
