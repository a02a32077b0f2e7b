/*
 * Records how each variable token is used (declared, set or read), for unused-variable detection.
 * Format acts only when the context is a FindUnusedVariableContext and adds each usage that
 * GetUsageVariable returns. GetUsageVariable chooses usages from the kind of the token's parent
 * node. Some cases wrap their usages in BeginComplexStatement and EndComplexStatement markers
 * placed at the enclosing node's bounds. GetParent climbs through runs of listed node kinds for
 * the default case. When no Get, Set, Declare or GetSetOrGet usage is produced, a single Get is
 * added as a fallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Metadata.Binary;
using SelsaRen.Common.Metadata.Helpers;
using SelsaRen.Common.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Refactors.FindUnsedVariables;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.FindUnsedVariables
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    internal class VariableUsageRefactor : Refactor
    {
        public VariableUsageRefactor(FormattingLogger logger)
            : base(logger)
        {
        }

        protected override void Format(Token token, RefactorContext refactorContextSettings,
            GlobalRefactorContext globalRefactorContext)
        {
            // Any other context type is ignored without error.
            if (refactorContextSettings is FindUnusedVariableContext context)
            {
                foreach (var usage in GetUsageVariable(token))
                {
                    context.AddVariableUsages(usage);
                }
            }
        }

        /// <summary>
        /// Returns null unless the token's direct parent is one of tokenIds. Otherwise it climbs
        /// while the current node is listed and has a parent, and returns the first unlisted node,
        /// or the root. For example, token → SelectedColumn → ColumnExpression →
        /// SelectExpressionPart returns SelectExpressionPart.
        /// </summary>
        static NonterminalToken GetParent(Token token, IList<int> tokenIds)
        {
            if (token.Parent == null || tokenIds.IndexOf(((Token)token.Parent).Symbol.Index) < 0)
            {
                return null;
            }

            NonterminalToken result = token.Parent;

            for (; result != null; result = result.Parent)
            {
                if (result.Parent == null || tokenIds.IndexOf(result.Symbol.Index) < 0)
                {
                    break;
                }
            }

            return result;
        }

        static IEnumerable<BaseVariableUsage> GetUsageVariable(Token token)
        {
            List<BaseVariableUsage> result = new List<BaseVariableUsage>();

            // Names starting with @@ are T-SQL system variables. They return an empty list and so
            // also skip the fallback Get.
            if (token.Text.StartsWith("@@", StringComparison.Ordinal))
            {
                return result;
            }

            // The token must have a parent; the kind of that parent chooses the case.
            int tokenId = ((Token)token.Parent).Symbol.Index;
            switch (tokenId)
            {
                // Under a TryCatchStatement this counts as a Set. Otherwise nothing is added here,
                // so the fallback Get applies.
                case (int)BnfTerm.IdBnfTerm.DeclareStatement:
                    Token parent1 = ((Token)token.Parent).Parent;
                    if (parent1 != null && parent1.Symbol.Index == (int)BnfTerm.IdBnfTerm.TryCatchStatement)
                    {
                        result.Add(new VariableUsage(token, VariableUsageType.Set));
                    }

                    break;
                case (int)BnfTerm.IdBnfTerm.DeclareStatementBody:
                    result.Add(new VariableUsage(token, VariableUsageType.Declare));
                    result.Add(new VariableUsage(token, VariableUsageType.Set));
                    break;
                case (int)BnfTerm.IdBnfTerm.SetVariableCommand:
                    // When the next non-comment token is a MemberAccessOperator, nothing at all is
                    // recorded and the fallback is bypassed. Otherwise the empty result receives
                    // the fallback Get.
                    Token afterToken = token.NextNonComment();
                    if (afterToken?.Symbol.Index == (int)BnfTerm.IdBnfTerm.MemberAccessOperator)
                    {
                        return result;
                    }
                    break;
                case (int)BnfTerm.IdBnfTerm.CursorWithUpdate:
                    // Declare is always added; Set is added only when the parent directly holds a
                    // MemberAccessOperator or Expression node, as searched with those ids.
                    result.Add(new VariableUsage(token, VariableUsageType.Declare));
                    if (token.Parent.FindTokenNonRecursive((int)BnfTerm.IdBnfTerm.MemberAccessOperator, (int)BnfTerm.IdBnfTerm.Expression) != null)
                    {
                        result.Add(new VariableUsage(token, VariableUsageType.Set));
                    }
                    break;
                case (int)BnfTerm.IdBnfTerm.ProcedureParameterDeclaration:
                case (int)BnfTerm.IdBnfTerm.AssignableParameterDeclaration:
                    // Both parameter kinds get Declare and Set with the flag true. With
                    // ParameterModifiers present, a second true flag is also passed.
                    if (token.Parent.FindToken((int)BnfTerm.IdBnfTerm.ParameterModifiers) != null)
                    {
                        result.Add(new VariableUsage(token, VariableUsageType.Declare, true, true));
                        result.Add(new VariableUsage(token, VariableUsageType.Set, true, true));
                    }
                    else
                    {
                        result.Add(new VariableUsage(token, VariableUsageType.Declare, true));
                        result.Add(new VariableUsage(token, VariableUsageType.Set, true));
                    }

                    break;
                // The Begin and End markers span the parent node. Only when the parent has no
                // direct Statement child is a Set (operator) or a Get plus Set (fetch) added. With
                // neither, only the markers remain, and since markers are not counted, the
                // fallback Get is added.
                case (int)BnfTerm.IdBnfTerm.CursorForLoop:
                    result.Add(new BaseVariableUsage(ParsedTreeHelper.GetBeginLocation(token.Parent),
                        VariableUsageType.BeginComplexStatement));
                    if (token.Parent.FindTokenNonRecursive((int)BnfTerm.IdBnfTerm.Statement) == null)
                    {
                        if (token.Parent.FindTokenNonRecursive((int)BnfTerm.IdBnfTerm.MemberAccessOperator) != null)
                        {
                            result.Add(new VariableUsage(token, VariableUsageType.Set));
                        }
                        else if (token.Parent.FindTokenNonRecursive((int)BnfTerm.IdBnfTerm.FetchClause) != null)
                        {
                            result.Add(new VariableUsage(token, VariableUsageType.Get));
                            result.Add(new VariableUsage(token, VariableUsageType.Set));
                        }
                    }
                    result.Add(new BaseVariableUsage(token.Parent.GetEndLocation(false), VariableUsageType.EndComplexStatement));
                    break;
                case (int)BnfTerm.IdBnfTerm.CursorDeclaration:
                    // This case acts only when the grandparent is a DeclareVariableValueStatement,
                    // and its operator and fetch checks run on that grandparent rather than on the
                    // direct parent.
                    NonterminalToken parent2 = ((Token)token.Parent).Parent;
                    if (parent2 != null && parent2.Symbol.Index == (int)BnfTerm.IdBnfTerm.DeclareVariableValueStatement)
                    {
                        result.Add(new BaseVariableUsage(ParsedTreeHelper.GetBeginLocation(token.Parent), VariableUsageType.BeginComplexStatement));
                        if (parent2.FindTokenNonRecursive((int)BnfTerm.IdBnfTerm.MemberAccessOperator, (int)BnfTerm.IdBnfTerm.CursorKeyword) != null)
                        {
                            result.Add(new VariableUsage(token, VariableUsageType.Set));
                        }
                        else if (parent2.FindTokenNonRecursive((int)BnfTerm.IdBnfTerm.FetchClause) != null)
                        {
                            result.Add(new VariableUsage(token, VariableUsageType.Get));
                            result.Add(new VariableUsage(token, VariableUsageType.Set));
                        }

                        result.Add(new BaseVariableUsage(token.Parent.GetEndLocation(false), VariableUsageType.EndComplexStatement));
                    }
                    break;
                case (int)BnfTerm.IdBnfTerm.SetVariableValueDeclaration:
                    Token assignToken = token.Parent.FindTokenNonRecursive((int)BnfTerm.IdBnfTerm.MemberAccessOperator);
                    // Position decides the role: a token at 10 with the operator at 15 is a Set,
                    // while a token after the operator, or with no operator, is a Get.
                    if (assignToken != null && token.Location.Position < assignToken.Location.Position)
                    {
                        result.Add(new VariableUsage(token, VariableUsageType.Set));
                    }
                    else
                    {
                        result.Add(new VariableUsage(token, VariableUsageType.Get));
                    }
                    break;
                default:
                    // Variables inside CASE WHEN skip the rest of this case and get the fallback
                    // get.
                    if (token.FindParent((int)BnfTerm.IdBnfTerm.CaseWhenClause) != null)
                    {
                        break;
                    }

                    // The first climb goes through select-column nodes, and only a climb that ends
                    // at a SelectExpressionPart with a parent takes this branch.
                    List<int> idTokens = new List<int>
                    {
                        (int)BnfTerm.IdBnfTerm.SelectedColumn,
                        (int)BnfTerm.IdBnfTerm.ColumnExpression,
                        (int)BnfTerm.IdBnfTerm.FunctionCall,
                        (int)BnfTerm.IdBnfTerm.VariableValue
                    };
                    NonterminalToken selectedColumn = GetParent(token, idTokens);
                    if (selectedColumn != null && selectedColumn.Parent != null &&
                        ((Token)selectedColumn).Symbol.Index == (int)BnfTerm.IdBnfTerm.SelectExpressionPart)
                    {
                        if (((Token)selectedColumn).Symbol.Index == (int)BnfTerm.IdBnfTerm.SelectExpressionPart)
                        {
                            result.Add(new BaseVariableUsage(ParsedTreeHelper.GetBeginLocation(selectedColumn),
                                VariableUsageType.BeginComplexStatement));
                            // The first MemberAccessOperator or FetchClause in the part decides
                            // the role. Before it, the token is a Set (operator) or a Get plus Set
                            // (fetch); after it, a Get. If neither is found, only the markers are
                            // added and the fallback Get follows.
                            Token assign =
                                selectedColumn.FindTokenNonRecursive((int)BnfTerm.IdBnfTerm.MemberAccessOperator,
                                    (int)BnfTerm.IdBnfTerm.FetchClause);
                            if (assign != null)
                            {
                                if (token.Location.Position < assign.Location.Position)
                                {
                                    if (assign.Symbol.Index == (int)BnfTerm.IdBnfTerm.MemberAccessOperator)
                                    {
                                        result.Add(new VariableUsage(token, VariableUsageType.Set));
                                    }
                                    else
                                    {
                                        result.Add(new VariableUsage(token, VariableUsageType.Get));
                                        result.Add(new VariableUsage(token, VariableUsageType.Set));
                                    }
                                }
                                else
                                {
                                    result.Add(new VariableUsage(token, VariableUsageType.Get));
                                }
                            }
                            result.Add(new BaseVariableUsage(ParsedTreeHelper.GetEndLocation(selectedColumn, false),
                                VariableUsageType.EndComplexStatement));
                        }
                    }
                    else
                    {
                        // The second climb goes through function parameter and where nodes. Only
                        // when it ends at a SetVariableCommand holding KwIsNull or
                        // ParameterModifiers is GetSetOrGet recorded; otherwise the fallback
                        // applies.
                        idTokens = new List<int>
                        {
                            (int)BnfTerm.IdBnfTerm.FunctionParameter,
                            (int)BnfTerm.IdBnfTerm.WhereClause,
                            (int)BnfTerm.IdBnfTerm.ExtraFunctionParameter,
                            (int)BnfTerm.IdBnfTerm.SelectWhereClause
                        };
                        NonterminalToken binaryFunctionExpression = GetParent(token, idTokens);
                        if (binaryFunctionExpression != null && ((Token)binaryFunctionExpression).Symbol.Index == (int)BnfTerm.IdBnfTerm.SetVariableCommand)
                        {
                            Token isNull = binaryFunctionExpression.FindTokenNonRecursive(
                                (int)BnfTerm.IdBnfTerm.KwIsNull, (int)BnfTerm.IdBnfTerm.ParameterModifiers);
                            if (isNull != null)
                            {
                                result.Add(new VariableUsage(token, VariableUsageType.GetSetOrGet));
                            }
                        }
                    }
                    break;
            }


            // Begin and End markers alone do not block the fallback; only Get, Set, Declare or
            // GetSetOrGet usages do.
            bool add = true;
            foreach (BaseVariableUsage usage in result)
            {
                if (usage.UsageType == VariableUsageType.Get ||
                    usage.UsageType == VariableUsageType.Set ||
                    usage.UsageType == VariableUsageType.Declare ||
                    usage.UsageType == VariableUsageType.GetSetOrGet)
                {
                    add = false;
                    break;
                }
            }

            if (add)
            {
                result.Add(new VariableUsage(token, VariableUsageType.Get));
            }
            return result;
        }
    }
}
