/*
 * Collects each parameter's name and default-value text into a DefaultValueGlobalContext
 * dictionary. Format does nothing when the global context is of another type. Otherwise it
 * dispatches on the token's symbol index to a procedure reader or a function reader, because the
 * two grammars place the default differently. The procedure reader takes the trimmed text of one
 * value-option child. The function reader gathers tokens after the default token. Parameters
 * without a local-variable child are skipped.
 */
namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter.DefaultValues
{
    using System;
    using Common.GrammarParser;
    using Common.GrammarParser.Tokens;
    using Common.Refactoring.Refactors;
    using Formatting;
    using Helpers;

    internal class DefaultValueLoadingRefactor : Refactor
    {
        /// <summary>
        /// Exposed so the loading helper registers this refactor for exactly these two symbols.
        /// </summary>
        internal const int ProcedureParameterSymbol = 2462;
        internal const int FunctionParameterSymbol = 2268;
        private const int LocalVariableSymbol = 1570;
        private const int ParameterValueOptionSymbol = 2463;
        private const int DefaultSymbol = 36;
        private const int RightParenthesesSymbol = 1222;

        public DefaultValueLoadingRefactor(FormattingLogger logger)
            : base(logger)
        {
        }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            DefaultValueGlobalContext context = globalRefactorContext as DefaultValueGlobalContext;
            if (context == null)
            {
                return;
            }

            // Tokens with any other symbol index fall through and are ignored.
            switch (token.Symbol.Index)
            {
                case ProcedureParameterSymbol:
                    ProcessProcedureParameter(token.AsNonterminal, context);
                    break;
                case FunctionParameterSymbol:
                    ProcessFunctionParameter(token.AsNonterminal, context);
                    break;
            }
        }

        private static void ProcessProcedureParameter(NonterminalToken token, DefaultValueGlobalContext context)
        {
            Token parameterToken = token.FindTokenNonRecursive(LocalVariableSymbol);
            if (parameterToken == null)
            {
                return;
            }

            // The key is the variable token's text as written, with no case or prefix changes.
            string parameter = parameterToken.Text;
            Token parameterValueOptionToken = token.FindTokenNonRecursive(ParameterValueOptionSymbol);
            // Null marks a parameter with no value option; otherwise the whole option child's
            // text, trimmed at both ends, becomes the value.
            string parameterValue = (parameterValueOptionToken == null)
                ? null : parameterValueOptionToken.TextWithGarbageNonComment.Trim();

            // Add throws on a parameter name that is already present, which aborts Load for the
            // object.
            context.DefaultValues.Add(parameter, parameterValue);
        }

        /// <summary>
        /// Joins the text of every non-comment token after the default token, up to the first comma or
        /// unmatched right parenthesis or the end of the chain, then trims it. The value is null when
        /// there is no default token.
        /// </summary>
        private static void ProcessFunctionParameter(NonterminalToken token, DefaultValueGlobalContext context)
        {
            Token parameterToken = token.FindTokenNonRecursive(LocalVariableSymbol);
            if (parameterToken == null)
            {
                return;
            }

            string parameter = parameterToken.Text;
            string parameterValue = null;
            Token defaultToken = token.FindTokenNonRecursive(DefaultSymbol);
            if (defaultToken != null)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Counts unclosed opening parentheses so that commas and closing parentheses
                // inside the value do not end it. For tokens ISNULL ( 1 , 2 ) , the comma inside
                // the parentheses is kept at depth 1, the ")" brings depth back to 0, and the next
                // comma stops the loop, giving ISNULL(1,2) plus any attached whitespace before
                // trimming.
                int depth = 0;
                // The walk follows the token chain, not the parameter node's children, so an
                // unmatched ")" closing the parameter list also ends the value.
                for (Token defVal = defaultToken.NextNonComment();
                    defVal != null && (depth > 0 || (defVal.Symbol.Index != RightParenthesesSymbol && defVal.Text != ","));
                    defVal = defVal.NextNonComment())
                {
                    // Opening parentheses are recognised by text and closing ones by symbol index;
                    // a change to either check must keep the two in step, or the depth count
                    // drifts.
                    if (defVal.Text == "(")
                    {
                        depth++;
                    }
                    else if (defVal.Symbol.Index == RightParenthesesSymbol)
                    {
                        depth--;
                    }

                    sb.Append(defVal.TextWithGarbageNonComment);
                }
                // Trimming removes the whitespace carried with the first and last tokens; with no
                // tokens before the stop, the value is an empty string, not null.
                parameterValue = sb.ToString().Trim();
            }

            context.DefaultValues.Add(parameter, parameterValue);
        }
    }
}
