using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Refactors.FindUnsedVariables;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.FindUnsedVariables
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    /// <summary>
    /// Detect RETURN statements
    /// </summary>
    internal class DetectReturnRefactor : Refactor
    {
        /// <summary>
        /// Ctor
        /// </summary>
        public DetectReturnRefactor(FormattingLogger logger): base(logger)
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
            // A Return marker carries no variable. It is recorded at the RETURN token's own
            // location, so after sorting it falls between the usages before and after it.
            if (refactorContextSettings is FindUnusedVariableContext context)
            {
                // This marker goes into the enclosing block's usages, where AnalyzeUsages can take
                // it into account.
                context.AddVariableUsages(new BaseVariableUsage(
                    token.Location,
                    VariableUsageType.Return));
            }
        }
    }
}
