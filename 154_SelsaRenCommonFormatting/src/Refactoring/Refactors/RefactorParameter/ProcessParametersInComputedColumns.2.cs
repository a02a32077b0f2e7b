/*
 * For a computed column definition token, runs ChangeParametersListRefactor over every
 * parameter-list node inside the column's expression. If that changed the tree, the column name
 * and the rewritten expression text are recorded in the column context. The shared Modified flag
 * is cleared before the run, so the later check sees only changes made here. Afterwards the flag
 * is ORed back with its earlier value.
 */
using System;

using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    /// <summary>
    /// Process parameters in computed columns.
    /// </summary>
    internal class ProcessParametersInComputedColumns : AbstractObjectFound
    {
        private const int ExpressionSymbol = 1650;
        private const int ComputedColumnNameSymbol = 2398;
        /// <summary>
        /// Symbol indexes of the nodes whose parameter lists are rewritten; the same pair appears
        /// in the constraint and default processors.
        /// </summary>
        private static readonly int[] ParameterListOwnerSymbols = { 2476, 2205 };

        public ProcessParametersInComputedColumns(FormattingLogger logger)
            : base(logger)
        {
        }

        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // Both contexts must be of the expected types, otherwise the token is ignored.
            var context = globalRefactorContext as RefactorParameterContext;
            var refactorParameterInComputedColumnsContext = refactorContextSettings as RefactorParameterInComputedColumnsContext;
            if (context == null || refactorParameterInComputedColumnsContext == null)
            {
                return;
            }

            // COLUMN_NAME property of Computed Column return not quoted name
            var columnNameToken = token.AsNonterminal.FindTokenNonRecursive(ComputedColumnNameSymbol);
            if (columnNameToken == null)
            {
                return;
            }

            var computedColumnExpression = token.AsNonterminal.FindTokenNonRecursive(ExpressionSymbol);
            if (computedColumnExpression == null)
            {
                return;
            }

            var parameterList = computedColumnExpression.AsNonterminal.FindTokens(ParameterListOwnerSymbols);
            // Saved so that an earlier modification is not lost when the flag is cleared below.
            var isModified = context.Modified;

            context.Modified = false;
            var changeParametersListRefactor = new ChangeParametersListRefactor(Logger);
            foreach (var parameters in parameterList)
            {
                changeParametersListRefactor.RunFormat(parameters, refactorParameterInComputedColumnsContext, context);
            }

            if (context.Modified)
            {
                var objectName = ObjectName.GetObjectName(columnNameToken);
                // If the column name cannot be resolved, nothing is recorded and the flag returns
                // to its earlier value, so changes made here are not reported.
                if (objectName == null)
                {
                    context.Modified = isModified;
                    return;
                }

                var computedColumnName = objectName.Name;
                // Looked up again because the refactor may have replaced nodes, leaving the
                // earlier reference pointing at a detached node.
                computedColumnExpression = token.AsNonterminal.FindTokenNonRecursive(ExpressionSymbol);
                // TrimStart drops whitespace carried in front of the expression as preceding
                // garbage.
                refactorParameterInComputedColumnsContext.AddComputedColumnDefinition(computedColumnName,
                    computedColumnExpression.TextWithGarbage.TrimStart());
            }

            context.Modified |= isModified;
        }
    }
}
