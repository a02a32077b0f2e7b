/*
 * Reports invalid unit-type tokens inside expressions, starting only from tokens whose parent
 * symbol is listed in s_checkingStatements. Check hands such a token to ProcessAllExpression,
 * which gathers 1636 tokens and the 2207 tokens inside them. ProcessExpression walks each one's
 * direct children, recursing back into ProcessAllExpression for nested 1650 children and into
 * ProcessExpressionParameter for the parameters of 1747 children. That method recurses into 1650
 * children or passes 2323 children to ProcessIndexList. Errors go to context.Highlighter, and the
 * only shared state is the three static lookup collections.
 */
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.AllExpression
{
    /// <summary>
    /// Checker to check unit types in allexpression.
    /// </summary>
    internal class AllExpressionUnitsTypesChecker : Checker
    {
        /// <summary>
        /// Checks the token.
        /// </summary>
        /// <param name="token">Token to check</param>
        /// <param name="context">Current context</param>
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

            // Array.IndexOf returns -1 unless the parent's symbol is one of the three entries, so
            // a parent with 2651 is processed and every other token is ignored without error.
            if (Array.IndexOf(s_checkingStatements, token.Parent.Symbol.Index) >= 0)
            {
                ProcessAllExpression(token, context);
            }
        }

        /// <summary>
        /// Gets and process allexpression tokens.
        /// </summary>
        /// <param name="token">Current token.</param>
        /// <param name="context">Checker context.</param> 
        private static void ProcessAllExpression(Token token, CheckerContext context)
        {
            // Two searches run in sequence: first for 1636 tokens below this node, then inside
            // each of them for 2207 tokens, and each token from the second search goes through
            // ProcessExpression.
            var assignments = token.AsNonterminal
                .FindTokens(new [] { 1636 }, null, new [] { 1636 });

            foreach (var assignment in assignments)
            {
                foreach (var expression in assignment.AsNonterminal.FindTokens(new[] { 2207 }, null, new[] { 1650 }))
                {
                    ProcessExpression(expression, context);
                }
            }
        }

        /// <summary>
        /// Gets and process expression.
        /// </summary>
        /// <param name="token">Current token.</param>
        /// <param name="context">Checker context.</param>        
        private static void ProcessExpression(Token token, CheckerContext context)
        {
            // Only direct children are examined here; deeper levels are reached only through the
            // recursive calls in the 1650 and 1747 cases, and children with other symbols are
            // skipped.
            var tokens = token.AsNonterminal.Tokens;
            for (var index = 0; index < tokens.Length; index++)
            {
                var t = tokens[index];
                switch (t.Symbol.Index)
                {
                    case 1650:
                        ProcessAllExpression(t, context);
                        break;
                    case 1747:
                        {
                            // Each 2209 token under the 1747 child is handled as a parameter.
                            var parameters = t.AsNonterminal.FindTokens(new[] { 2209 }, null, 
                                new[] { 1650 });
                            foreach (var parameter in parameters)
                            {
                                ProcessExpressionParameter(parameter, context);
                            }

                            break;
                        }

                    case 2398:
                        // A 2398 child is first compared with the 2398 names in the 2641 part,
                        // found through the 2674 part of the enclosing 2370 statement; a name with
                        // exactly the same text accepts the token.
                        var statement = ParsedTreeHelper.FindParent(token, 2370);
                        if (statement != null)
                        {
                            var statementPart = ParsedTreeHelper.FindToken(statement.AsNonterminal, 2674);
                            if (statementPart != null)
                            {
                                var namePart = ParsedTreeHelper.FindToken(statementPart.AsNonterminal, 2641);
                                if (namePart != null)
                                {
                                    var nameSymbols = new List<int> { 2398 };
                                    foreach (var name in ParsedTreeHelper.FindTokens(namePart.AsNonterminal, nameSymbols, null, nameSymbols))
                                    {
                                        if (t.Text == name.Text)
                                        {
                                            // This is return, not break: a match ends the whole
                                            // loop, so the remaining children of this expression
                                            // are not examined in this call.
                                            return;
                                        }
                                    }
                                }
                            }
                        }

                        var idStatement = ParsedTreeHelper.FindParent(token, 1747);
                        if (idStatement != null)
                        {
                            var functionName = idStatement.AsNonterminal
                                .FindToken(new [] { 2476 }).AsNonterminal
                                .FindToken(new[] { 2398 });
                            // Names listed in s_existingFunctions (DATEADD) take unit-style
                            // arguments, so no error is raised inside them.
                            if (s_existingFunctions.Contains(functionName.Text))
                            {
                                // break only leaves the switch; the for loop goes on with the next
                                // child, and no error is raised for this one.
                                break;
                            }
                        }
                        // The error is skipped only when both hold: the expression token has a
                        // 2330 ancestor and its own text is exactly an entry of
                        // s_allowedConstants. With no 2330 ancestor, for example, the child is
                        // always reported, named from the child itself.
                        if (ParsedTreeHelper.FindParent(token, 2330) == null ||
                            !s_allowedConstants.Contains(token.Text))
                        {
                            context.Highlighter.AddError(new SyntaxError(Resource.ERRORINVALIDUNITTYPEINEXPRESSION, ObjectName.GetObjectName(t).Name, t));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Gets and process expressionparameter's tokens.
        /// </summary>
        /// <param name="token">Current token.</param>
        /// <param name="context">Checker context.</param>
        private static void ProcessExpressionParameter(Token token, CheckerContext context)
        {
            // Both tests run for each direct child, so a 1650 child restarts the expression search
            // and a 2323 child goes to ProcessIndexList.
            for (var i = 0; i < token.AsNonterminal.Tokens.Length; i++)
            {
                var child = token.AsNonterminal.Tokens[i];

                if (child.Symbol.Index == 1650)
                    ProcessAllExpression(child, context);

                if (child.Symbol.Index == 2323)
                    ProcessIndexList(child, context);
            }
        }

        /// <summary>
        /// Gets and process indexlist's tokens.
        /// </summary>
        /// <param name="token">Current token.</param>
        /// <param name="context">Checker context.</param>
        private static void ProcessIndexList(Token token, CheckerContext context)
        {
            for (var i = 0; i < token.AsNonterminal.Tokens.Length; i++)
            {
                var child = token.AsNonterminal.Tokens[i];

                // Every direct 2399 child of the index list is reported; no exemption list is
                // consulted here.
                if (child.Symbol.Index == 2399)
                {
                    context.Highlighter.AddError(new SyntaxError(Resource.ERRORINVALIDUNITTYPEINEXPRESSION, ObjectName.GetObjectName(child).Name, child));
                }
            }
        }

        private static readonly int[] s_checkingStatements =
            {
                1856,
                2651,
                2333
            };

        /// <summary>
        /// OrdinalIgnoreCase means "dateadd" and "DateAdd" match as well.
        /// </summary>
        private static readonly HashSet<string> s_existingFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "DATEADD"
        };

        /// <summary>
        /// List&lt;string&gt;.Contains uses ordinal, case-sensitive equality, so only the exact
        /// upper-case "CURRENT_TIMESTAMP" matches and "current_timestamp" does not.
        /// </summary>
        private static readonly List<string> s_allowedConstants = new List<string>
        {
            "CURRENT_TIMESTAMP"
        };
    }
}
