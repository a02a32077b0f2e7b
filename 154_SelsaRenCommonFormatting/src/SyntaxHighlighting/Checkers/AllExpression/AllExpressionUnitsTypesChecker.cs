/*
 * Checks the unit-type arguments inside All expressions. Check does any work only when the token's
 * parent has one of the symbol indexes in s_checkingStatements. From there, ProcessAllExpression,
 * ProcessExpression, ProcessExpressionParameter and ProcessIndexList walk the tree by symbol
 * index. A nested 1650 node sends the walk back into ProcessAllExpression, so nesting of any depth
 * is covered. Each offending node is added to the highlighter as its own
 * ERRORINVALIDUNITTYPEINEXPRESSION error, so one statement can produce several errors.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Types;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.AllExpression
{
    /// <summary>
    /// Checker which checks all used units types in All expressions.
    /// </summary>
    /// MSDN: Transact-SQL
    /// https://msdn.microsoft.com/en-us/library/bb510592.aspx
    internal class AllExpressionUnitsTypesChecker : Checker
    {
        /// <summary>
        /// Matched with List.Contains, which compares case-sensitively. It is checked against the
        /// text of the whole expression token, not the text of the child.
        /// </summary>
        private static readonly List<string> s_allowedConstants = new List<string> { "CURRENT_TIMESTAMP" };

        /// <summary>
        /// The parent symbol indexes that switch the check on. Any other parent makes Check return
        /// without walking the tree.
        /// </summary>
        private static readonly int[] s_checkingStatements =
        {
            1856,
            2651,
            2333
        };

        /// <summary>
        /// Function names compared case-insensitively. A 2398 child inside a call to one of these
        /// functions is skipped, not reported.
        /// </summary>
        private static readonly HashSet<string> s_existingFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "DATEADD" };
        
        /// <summary>
        /// Checks the specified token.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="context">The context.</param>
        /// <exception cref="ArgumentNullException">token</exception>
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // Array.IndexOf returns -1 when the index is not in the list, so only the listed
            // parent kinds are processed.
            if (Array.IndexOf(s_checkingStatements, token.Parent.Symbol.Index) >= 0)
            {
                ProcessAllExpression(token, context);
            }
        }

        /// <summary>
        /// Processes the all expression.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="context">The context.</param>
        private static void ProcessAllExpression(Token token, CheckerContext context)
        {
            NonterminalToken nonterminal = token.AsNonterminal;
            // Visits every 1636 node under the token, then every 2207 expression under each of
            // those. Each expression goes to ProcessExpression, which may call back into this
            // method.
            foreach (Token crossRef in nonterminal.FindTokens(new[] { 1636 }, null, new[] { 1636 }))
            {
                foreach (Token expression in crossRef.AsNonterminal.FindTokens(new[] { 2207 },
                    null, new[] { 1650 }))
                {
                    ProcessExpression(expression, context);
                }
            }
        }

        /// <summary>
        /// Processes the expression.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="context">The context.</param>
        private static void ProcessExpression(Token token, CheckerContext context)
        {
            SimpleArray<Token> children = token.AsNonterminal.Tokens;
            for (int i = 0; i < children.Length; i++)
            {
                Token t = children[i];
                int symbolIndex = t.Symbol.Index;
                // Only the direct children of the expression are examined here. Deeper nodes are
                // reached through the recursive calls.
                if (symbolIndex == 1650)
                {
                    ProcessAllExpression(t, context);
                }
                else
                {
                    if (symbolIndex == 1747)
                    {
                        foreach (Token node in t.AsNonterminal.FindTokens(new[] { 2209 }, null, new[] { 1650 }))
                        {
                            ProcessExpressionParameter(node, context);
                        }
                    }
                    else if (symbolIndex == 2398)
                    {
                        // If an enclosing 2370 node has a 2674 part with a 2641 list, and a 2398
                        // in that list has the same text as this child, the method returns. That
                        // ends the processing of all remaining children of this expression, not
                        // just this one.
                        Token parameterExpression = ParsedTreeHelper.FindParent(token, 2370);
                        if (parameterExpression != null)
                        {
                            Token additionalParameter = ParsedTreeHelper.FindToken(parameterExpression.AsNonterminal, 2674);
                            if (additionalParameter != null)
                            {
                                Token schemaOrColumnParameter =
                                    ParsedTreeHelper.FindToken(additionalParameter.AsNonterminal, 2641);
                                if (schemaOrColumnParameter != null)
                                {
                                    List<int> indexes = new List<int> {2398};
                                    foreach (Token column in ParsedTreeHelper.FindTokens(schemaOrColumnParameter.AsNonterminal, indexes, null, indexes))
                                    {
                                        if (t.Text == column.Text)
                                        {
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                        // A child inside a 1747 call is skipped with continue when the 2398 name
                        // under the call's 2476 part is in s_existingFunctions. For example, a
                        // call named dateadd is skipped because the set ignores case.
                        Token fnElementToken = ParsedTreeHelper.FindParent(token, 1747);
                        if (fnElementToken != null)
                        {
                            Token element =
                                fnElementToken.AsNonterminal.FindToken(2476).AsNonterminal
                                    .FindToken(2398);
                            if (s_existingFunctions.Contains(element.Text))
                            {
                                continue;
                            }
                        }
                        // The error is left out only when both of these hold: the expression has a
                        // 2330 ancestor, and its full text is exactly CURRENT_TIMESTAMP. If either
                        // fails, the error is reported, with the child's object name in the
                        // message.
                        if (ParsedTreeHelper.FindParent(token, 2330) == null
                            || !s_allowedConstants.Contains(token.Text))
                        {
                            context.Highlighter.AddError(new SyntaxError(Resource.ERRORINVALIDUNITTYPEINEXPRESSION,
                                                             ObjectName.GetObjectName(t).Name, t));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Processes the expression parameter.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="context">The context.</param>
        private static void ProcessExpressionParameter(Token token, CheckerContext context)
        {
            // Looks only at the direct children of the parameter. A 1650 child goes back into
            // ProcessAllExpression and a 2323 child goes to ProcessIndexList, while other children
            // are ignored.
            for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
            {
                Token child = token.AsNonterminal.Tokens[i];
                int symbolIndex = child.Symbol.Index;
                if (symbolIndex == 1650)
                {
                    ProcessAllExpression(child, context);
                }
                else if (symbolIndex == 2323)
                {
                    ProcessIndexList(child, context);
                }
            }
        }

        /// <summary>
        /// Processes the index list.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="context">The context.</param>
        private static void ProcessIndexList(Token token, CheckerContext context)
        {
            for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
            {
                Token t = token.AsNonterminal.Tokens[i];
                int symbolIndex = t.Symbol.Index;
                // Every 2399 child of the index list gets its own error. Nothing is exempted here,
                // unlike the 2398 path in ProcessExpression.
                if (symbolIndex == 2399)
                {
                    context.Highlighter.AddError(new SyntaxError(Resource.ERRORINVALIDUNITTYPEINEXPRESSION,
                                         ObjectName.GetObjectName(t).Name, t));
                }
            }
        }
    }
}
