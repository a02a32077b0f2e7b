/*
 * Handles default definitions: only tokens whose first non-comment token is DEFAULT are processed.
 * Parameter lists in the default expression are rewritten with ChangeParametersListRefactor. On
 * change, the expression text is stored without parentheses in the same context type that
 * constraints use. The Modified flag is cleared for the run and then ORed with its saved value.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    /// <summary>
    /// Process parameters in default expression
    /// </summary>
    internal class ProcessParametersInDefaultExpression : AbstractObjectFound
    {
        private const int DefaultSymbol = 547;
        private const int ExpressionSymbol = 1650;
        private static readonly int[] ParameterListOwnerSymbols = { 2476, 2205 };

        internal ProcessParametersInDefaultExpression(FormattingLogger logger)
                : base(logger)
        {
        }

        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            var context = globalRefactorContext as RefactorParameterContext;
            var refactorParameterInConstraintExpressionContext = refactorContextSettings as RefactorParameterInConstraintExpressionContext;
            if (context == null || refactorParameterInConstraintExpressionContext == null)
            {
                return;
            }

            var tokenNonterminal = token.AsNonterminal;
            var firstToken = tokenNonterminal.FirstTokenNonComment;
            // Any other token is ignored, so the context's Expression stays as it was.
            if (firstToken == null || firstToken.Symbol.Index != DefaultSymbol)
            {
                return;
            }

            var defaultExpression = tokenNonterminal.FindTokenNonRecursive(ExpressionSymbol);
            if (defaultExpression == null)
            {
                return;
            }

            var parameterList = defaultExpression.AsNonterminal.FindTokens(ParameterListOwnerSymbols);
            // Saved so that an earlier modification survives the reset below.
            var isModified = context.Modified;

            context.Modified = false;
            var changeParametersListRefactor = new ChangeParametersListRefactor(Logger);
            foreach (var parameters in parameterList)
            {
                changeParametersListRefactor.RunFormat(parameters, refactorParameterInConstraintExpressionContext, context);
            }

            if (context.Modified)
            {
                // Looked up again because the refactor may have replaced the old expression node;
                // leading whitespace is trimmed from the text.
                defaultExpression = tokenNonterminal.FindTokenNonRecursive(ExpressionSymbol);
                refactorParameterInConstraintExpressionContext.Expression = defaultExpression.TextWithGarbage.TrimStart();
            }

            context.Modified |= isModified;
        }
    }
}
