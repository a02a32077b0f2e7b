/*
 * Rewrites calls inside a DEFAULT expression. The token is handled only if its first non-comment
 * token is the DEFAULT keyword. ChangeParametersListRefactor runs over every parameter list or
 * scalar expression list in the expression. When that modifies something, the new text is stored,
 * without surrounding parentheses, as the Expression of the constraint-expression context.
 * Modified is saved, cleared and OR-ed back as in the sibling processors.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    internal class ProcessParametersInDefaultExpression : AbstractObjectFound
    {
        internal ProcessParametersInDefaultExpression(FormattingLogger logger)
            : base(logger)
        {
        }

        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            if (!(globalRefactorContext is RefactorParameterContext refactorParameterContext) || !(refactorContextSettings is RefactorParameterInConstraintExpressionContext refactorParametersContext))
                return;

            NonterminalToken currentToken = token.AsNonterminal;
            Token temp = currentToken.FirstTokenNonComment;
            // A missing first token or one other than DEFAULT means the token is not a default
            // definition, so nothing is done.
            if (temp == null || temp.Symbol.Index != SQLGrammarSymbols.kw_default)
                return;

            Token expressionToken = currentToken.FindTokenNonRecursive(SQLGrammarSymbols.computeIdentifier);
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
                expressionToken = currentToken.FindTokenNonRecursive(SQLGrammarSymbols.computeIdentifier);
                refactorParametersContext.Expression = expressionToken.TextWithGarbage.TrimStart();
            }
            refactorParameterContext.Modified |= oldModified;
        }
    }
}
