using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Refactors.FindUnsedVariables;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.FindUnsedVariables
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    /// <summary>
    /// Detect the begin and end of if blocks
    /// </summary>
    internal class DetectIfBlockRefactor : Refactor
    {
        /// <summary>
        /// Ctor
        /// </summary>
        public DetectIfBlockRefactor(FormattingLogger logger): base(logger)
        {
        }
        
        /// <summary>
        /// Run the refactor for the given token.
        /// </summary>
        /// <param name="token">The parse tree token for which we are running refactor.</param>
        /// <param name="refactorContextSettings">The refactor formating settings.</param>
        /// <param name="globalRefactorContext">The globalRefactorContext for refactor</param>
        protected override void Format(
            Token token, 
            RefactorContext refactorContextSettings, 
            GlobalRefactorContext globalRefactorContext)
        {
            // Only runs for the unused-variable pass; any other context leaves the token
            // untouched. The markers are added in source order, but ProcessTaskResults sorts them
            // by location before use, so their insertion order here does not matter.
            if (refactorContextSettings is FindUnusedVariableContext context)
            {
                // <if_block> ::= "IF" <expr> "BEGIN" <statement_list> "END" 
                //              | "IF" <expr> <statement> 
                //              | "IF" <expr> "BEGIN" <statement_list> "END" "ELSE" "BEGIN" <statement_list> "END" 
                //              | "IF" <expr> "BEGIN" <statement_list> "END" "ELSE" <statement> 
                //              | "IF" <expr> <statement> "ELSE" "BEGIN" <statement_list> "END" 
                //              | "IF" <expr> <statement> "ELSE" <statement> 
                var statements = token.AsNonterminal.FindTokensNonRecursive(new[] { 2478 });
                
                // first statement is the "if", the second "else".
                if (statements.Count > 0)
                {
                    // check statement type before conversion
                    if (statements[0] is NonterminalToken ifStatement)
                    {
                        // BeginIf and BeginThen share the begin location of the first statement,
                        // so both mark the start of the THEN branch. Their relative order after
                        // sorting is decided by VariableUsageComparer.
                        context.AddVariableUsages(new BaseVariableUsage(
                            ParsedTreeHelper.GetBeginLocation(ifStatement),
                            VariableUsageType.BeginIf));
                        context.AddVariableUsages(new BaseVariableUsage(
                            ParsedTreeHelper.GetBeginLocation(ifStatement),
                            VariableUsageType.BeginThen));
                        // EndThen is taken from the THEN statement's own end rather than the whole
                        // IF. This lets a following ELSE branch begin after it.
                        context.AddVariableUsages(new BaseVariableUsage(
                            ParsedTreeHelper.GetEndLocation(ifStatement, false),
                            VariableUsageType.EndThen));
    
                        // There is else statement
                        if (statements.Count > 1)
                        {
                            // check statement type before conversion
                            if (statements[1] is NonterminalToken elseStatement)
                            {
                                // BeginElse and EndElse are only emitted when a second statement
                                // exists, so an IF without ELSE produces just BeginIf, BeginThen,
                                // EndThen and EndIf.
                                context.AddVariableUsages(new BaseVariableUsage(
                                    ParsedTreeHelper.GetBeginLocation(elseStatement),
                                    VariableUsageType.BeginElse));
                                context.AddVariableUsages(new BaseVariableUsage(
                                    ParsedTreeHelper.GetEndLocation(elseStatement, false),
                                    VariableUsageType.EndElse));
                            }
                        }
                        // EndIf uses the end of the whole IF token, which covers the ELSE branch
                        // when one is present. It is added only when the first statement is a
                        // nonterminal, so the BeginIf/EndIf pair is always emitted together.
                        context.AddVariableUsages(new BaseVariableUsage(
                            ParsedTreeHelper.GetEndLocation(token.AsNonterminal, false),
                            VariableUsageType.EndIf));
                    }    
                }
            }
        }
    }
}
