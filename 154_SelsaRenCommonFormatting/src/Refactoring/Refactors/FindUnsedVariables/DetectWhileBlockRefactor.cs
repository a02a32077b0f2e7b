using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Refactors.FindUnsedVariables;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.FindUnsedVariables
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    /// <summary>
    /// Detect the begin and end of while blocks
    /// </summary>
    internal class DetectWhileBlockRefactor : Refactor
    {
        /// <summary>
        /// Ctor
        /// </summary>
        public DetectWhileBlockRefactor(FormattingLogger logger): base(logger)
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
            // WHILE has exactly one body statement, so only the first statement child is
            // inspected.
            if (refactorContextSettings is FindUnusedVariableContext context)
            {
                // <while_stmt> ::= "WHILE" <search_cond> <statement> 
                var statements = token.AsNonterminal.FindTokensNonRecursive(new[] { 2478 });
                
                // first statement is while
                if (statements.Count > 0)
                {
                    // check statement type before conversion
                    if (statements[0] is NonterminalToken whileStatement)
                    {
                        // BeginWhile marks the start of the loop body. EndWhile uses the end of
                        // the whole WHILE token, and the two markers are always emitted together.
                        context.AddVariableUsages(new BaseVariableUsage(
                            ParsedTreeHelper.GetBeginLocation(whileStatement),
                            VariableUsageType.BeginWhile));
                        context.AddVariableUsages(new BaseVariableUsage(
                            ParsedTreeHelper.GetEndLocation(token.AsNonterminal, false),
                            VariableUsageType.EndWhile));
                    }
                }
            }
        }
    }
}
