/*
 * Rewrites calls inside a constraint expression, using the parenthesised part of the constraint.
 * It runs ChangeParametersListRefactor over each parameter list or scalar expression list there.
 * When something changed, it stores the new text wrapped in parentheses as the context's
 * Expression. The shared Modified flag is saved, cleared for the run and then OR-ed back.
 */
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    internal class ProcessParametersInConstraintExpression : AbstractObjectFound
    {
        internal ProcessParametersInConstraintExpression(FormattingLogger logger)
            : base(logger)
        {
        }

        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            if (!(globalRefactorContext is RefactorParameterContext refactorParameterContext) || !(refactorContextSettings is RefactorParameterInConstraintExpressionContext refactorParametersContext))
                return;

            NonterminalToken currentToken = token.AsNonterminal;
            Token expressionToken = currentToken.FindTokenNonRecursive(SQLGrammarSymbols.rightInParenthesis);
            if (expressionToken == null)
                return;

            List<Token> parameterLists = expressionToken.AsNonterminal.FindTokens(SQLGrammarSymbols.parameterList, SQLGrammarSymbols.scalarExpressionList);

            bool oldModified = refactorParameterContext.Modified;
            refactorParameterContext.Modified = false;
            ChangeParametersListRefactor refactor = new ChangeParametersListRefactor(Logger);
            foreach (Token parameter in parameterLists)
                refactor.RunFormat(parameter, refactorParametersContext, refactorParameterContext);

            if (refactorParameterContext.Modified)
            {
                // Read again after the refactor so the edited text is taken, then parentheses are
                // added around it.
                expressionToken = currentToken.FindTokenNonRecursive(SQLGrammarSymbols.rightInParenthesis);
                refactorParametersContext.Expression = string.Format(CultureInfo.InvariantCulture, "({0})", expressionToken.TextWithGarbage.TrimStart());
            }
            refactorParameterContext.Modified |= oldModified;
        }
    }
}
