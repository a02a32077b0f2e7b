using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors.FindUnsedVariables;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.FindUnsedVariables
{
    /// <summary>
    /// Detect sql statements inside WHILE block
    /// </summary>
    internal class DetectWhileBlockRefactor : Refactor
    {
        /// <summary>
        /// Called when instance is created
        /// </summary>
        /// <param name="logger">Associated logger</param>
        public DetectWhileBlockRefactor(FormattingLogger logger)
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
                //mark tokens
                List<Token> foundTokens = token.AsNonterminal.FindTokensNonRecursive(new int[] { 2478 });
                //WHILE BLOCK {InsideText }
                if (foundTokens.Count > 0)
                {
                    NonterminalToken token1 = foundTokens[0] as NonterminalToken;
                    if (token1 != null)
                    {
                        NonterminalToken statementWhile = token1;
                        // BeginWhile marks the start of the body, not of the WHILE keyword, while
                        // EndWhile uses the end of the whole statement.
                        variableContext.AddVariableUsages(new BaseVariableUsage(ParsedTreeHelper.GetBeginLocation(statementWhile),
                            VariableUsageType.BeginWhile));

                        variableContext.AddVariableUsages(new BaseVariableUsage(ParsedTreeHelper.GetEndLocation(token.AsNonterminal,
                            false), VariableUsageType.EndWhile));
                    }
                }
            }
        }
    }
}
