/*
 * Reports an error for each simple assignment in the SELECT that feeds an INSERT when its left
 * side is a single variable, as in SELECT @a = col. The SELECT is searched under InsertComponents
 * and InsertClause. CheckSelectOnAssignColumns then visits every SelectExpressionSimpleAssign and
 * asks IsVariable about its first expression.
 */
using System;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.GrammarParser.Tokens;
using SymbolType = SelsaRen.Common.Formatting.GrammarSymbols.SymbolType;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.InsertStatement
{
    /// <summary>
    /// Checker for Transact-SQL query and provide for the SELECT statement in INSERT statemen with SELECT+=
    /// </summary>
    internal class SelectInInsertChecker : Checker
    {
        /// <summary>
        /// Runs the check
        /// </summary>
        /// <param name="token">The token for check</param>
        /// <param name="context">The check context</param>
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
                throw new ArgumentNullException("token");
            if (context == null)
                throw new ArgumentNullException("context");
            var selectStatementToken = token.AsNonterminal.FindToken(new[] {(int)SymbolType.SelectStatement},
                new[] {(int)SymbolType.InsertComponents,
                (int)SymbolType.InsertClause}, null);
            if (selectStatementToken != null)
            {
                CheckSelectOnAssignColumns(selectStatementToken, context);
            }
        }
        private static void CheckSelectOnAssignColumns(Token selectStatement, CheckerContext context)
        {
            var selectExpressionSimpleAssigns = selectStatement.AsNonterminal.FindTokens((int)SymbolType.SelectExpressionSimpleAssign);
            foreach (var selectExpressionSimpleAssign in selectExpressionSimpleAssigns)
            {
                var expressionTokens = selectExpressionSimpleAssign.AsNonterminal.FindTokensNonRecursive((int)SymbolType.Expression);
                // Only assignments with at least two direct Expression children are checked, and
                // the first of them is the left-hand side tested for being a lone variable.
                if (expressionTokens.Count <= 1 || !IsVariable(expressionTokens[0].AsNonterminal))
                    continue;
                context.Highlighter.AddError(new SyntaxError(Resource.ERRORINSERTWITHASSIGNMENTSELECT, expressionTokens[0]));
            }
        }
        private static bool IsVariable(NonterminalToken expression)
        {
            var currentTerminal = expression.LeftmostTerminal;
            var endTerminal = expression.RightmostTerminal;
            var foundVariable = false;
            while (true)
            {
                if (!(currentTerminal is CommentToken))
                {
                    if (currentTerminal.Symbol.Index == (int)SymbolType.Variable)
                    {
                        if (foundVariable)
                            return false;
                        foundVariable = true;
                    }
                    else
                        return false;
                }
                // The end test comes after the comment skip, so a trailing comment still ends the
                // loop.
                if (currentTerminal == endTerminal)
                    break;
                currentTerminal = currentTerminal.NextTerminal;
            }
            return foundVariable;
        }
    }
}
