/*
 * Rewrites parameter lists inside a constraint's expression with ChangeParametersListRefactor.
 * When anything changed, the new expression text is stored in the context wrapped in parentheses:
 * an expression reading " @a > 0" is stored as "(@a > 0)". The Modified flag is cleared for the
 * run and then ORed with its saved value, so only changes made here decide whether text is stored.
 */
using System.Globalization;

using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    /// <summary>
    /// Process parameters in constraint expression
    /// </summary>
    internal class ProcessParametersInConstraintExpression : AbstractObjectFound
    {
        private const int ConstraintExpressionSymbol = 1655;
        /// <summary>
        /// Symbol indexes of the nodes whose parameter lists are rewritten.
        /// </summary>
        private static readonly int[] ParameterListOwnerSymbols = { 2476, 2205 };

        internal ProcessParametersInConstraintExpression(FormattingLogger logger)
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
            var constraintExpression = tokenNonterminal.FindTokenNonRecursive(ConstraintExpressionSymbol);
            if (constraintExpression == null)
            {
                return;
            }

            var parameterList = constraintExpression.AsNonterminal.FindTokens(ParameterListOwnerSymbols);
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
                // Looked up again because the refactor may have replaced the old expression node.
                constraintExpression = tokenNonterminal.FindTokenNonRecursive(ConstraintExpressionSymbol);
                refactorParameterInConstraintExpressionContext.Expression = string.Format(CultureInfo.InvariantCulture, "({0})",
                    constraintExpression.TextWithGarbage.TrimStart());
            }

            // Restores any modification recorded before this token while keeping the one from this
            // run.
            context.Modified |= isModified;
        }
    }
}
