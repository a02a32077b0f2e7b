/*
 * Appends IF control-flow markers to the unused-variable context for later replay. From the IF
 * nonterminal it collects the tokens that FindTokensNonRecursive returns for rule id 2478. The
 * first is treated as the THEN branch and an optional second as the ELSE branch. Markers are
 * appended in a fixed order: BeginIf, BeginThen, EndThen, then BeginElse and EndElse if there is
 * an ELSE branch, then EndIf. FindUnusedVariableHelper later sorts them.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Enumerations;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Refactors.FindUnsedVariables;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.FindUnsedVariables
{
    /// <summary>
    /// Detect sql statements inside IF block
    /// </summary>
    internal class DetectIfBlockRefactor : Refactor
    {
        /// <summary>
        /// Called when instance is created
        /// </summary>
        /// <param name="logger">Associated logger</param>
        public DetectIfBlockRefactor(FormattingLogger logger)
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
            // Any other context type makes this refactor do nothing.
            FindUnusedVariableContext variableContext = refactorContextSettings as FindUnusedVariableContext;
            if (variableContext != null)
            {
                //mark tokens
                List<Token> foundTokens = token.AsNonterminal.FindTokensNonRecursive(new int[] { 2478 });
                //IF BLOCK {InsideText }
                if (foundTokens.Count > 0)
                {
                    // If the first match is not a nonterminal, nothing at all is recorded, not
                    // even the ELSE or EndIf markers.
                    NonterminalToken token1 = foundTokens[0] as NonterminalToken;
                    if (token1 != null)
                    {
                        NonterminalToken statementIf = token1;
                        // BeginIf is placed at the start of the THEN branch, not at the start of
                        // the IF token.
                        variableContext.AddVariableUsages(new BaseVariableUsage(ParsedTreeHelper.GetBeginLocation(statementIf),
                            VariableUsageType.BeginIf));
                        // BeginIf and BeginThen get the same begin location, so the comparer used
                        // in the later sort decides which of them comes first.
                        variableContext.AddVariableUsages(new BaseVariableUsage(ParsedTreeHelper.GetBeginLocation(statementIf),
                            VariableUsageType.BeginThen));
                        // EndThen marks where the first branch ends, so usages between it and
                        // BeginElse fall outside both branches.
                        variableContext.AddVariableUsages(new BaseVariableUsage(ParsedTreeHelper.GetEndLocation(statementIf, false),
                            VariableUsageType.EndThen));
                        //ELSE {Inside text}
                        if (foundTokens.Count > 1)
                        {
                            // Only a second match is used as ELSE. A third or later match is
                            // ignored.
                            statementIf = foundTokens[1] as NonterminalToken;
                            // If the second match is not a nonterminal, the ELSE markers are
                            // skipped, but EndIf is still added below.
                            if (statementIf != null)
                            {
                                variableContext.AddVariableUsages(new BaseVariableUsage(ParsedTreeHelper.GetBeginLocation(statementIf),
                                    VariableUsageType.BeginElse));
                                variableContext.AddVariableUsages(new BaseVariableUsage(ParsedTreeHelper.GetEndLocation(statementIf, false),
                                    VariableUsageType.EndElse));
                            }
                        }
                        // EndIf uses the end of the whole IF token rather than the end of a
                        // branch, so it also encloses the ELSE branch.
                        variableContext.AddVariableUsages(new BaseVariableUsage(ParsedTreeHelper.GetEndLocation(token.AsNonterminal, false),
                            VariableUsageType.EndIf));
                    }
                }
            }
        }
    }
}
