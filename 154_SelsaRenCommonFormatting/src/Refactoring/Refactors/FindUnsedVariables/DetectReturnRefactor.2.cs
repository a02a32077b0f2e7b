using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Refactors.FindUnsedVariables;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.FindUnsedVariables
{
    /// <summary>
    /// Check Return statements
    /// </summary>
    internal class DetectReturnRefactor : Refactor
    {
        /// <summary>
        /// Called when instance is created
        /// </summary>
        /// <param name="logger">Associated logger</param>
        public DetectReturnRefactor(FormattingLogger logger)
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
                // Only a marker at the statement's location is recorded; the analysis of the
                // usages decides how code after a return is treated.
                variableContext.AddVariableUsages(new BaseVariableUsage(token.Location, VariableUsageType.Return));
            }
        }
    }
}
