/*
 * Sorts each variable token into usage records (declare, set, get or the combined GetSetOrGet) by
 * where it sits in the parse tree, and hands them to a FindUnusedVariableContext. Format receives
 * the token and settings and passes the token to GetUsageVariable, which branches on the symbol
 * index of the token's parent and sometimes checks the grandparent, nearby tokens or a run of
 * ancestors. Some branches wrap their records in BeginComplexStatement and EndComplexStatement
 * markers placed at the start and end of the enclosing node. When a branch adds no get, set or
 * declare record, a plain Get is appended; the early returns skip this and give back an empty
 * list. GetParent climbs through chains of listed symbols to find the node that decides the case.
 */
using System;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Refactors.FindUnsedVariables;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.FindUnsedVariables
{
    /// <summary>
    /// Provides the logic for finding context of all variables.
    /// </summary>
    internal class VariableUsageRefactor : Refactor
    {
        public VariableUsageRefactor(FormattingLogger logger)
            :base(logger)
        {
        }

        /// <summary>
        /// Resolves Variable usage context from token
        /// </summary>
        /// <param name="token">Token to resolve</param>
        /// <param name="refactorContextSettings">Refactor settings</param>
        /// <param name="globalRefactorContext">Global refactor context</param>
        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // The as cast gives null for any other kind of context, and then nothing is recorded
            // for the token.
            FindUnusedVariableContext variableContext = refactorContextSettings as FindUnusedVariableContext;
            if (variableContext != null)
            {
                foreach (var tokens in GetUsageVariable(token))
                {
                    // Records are added in list order, so a begin marker comes before the set or
                    // get records it wraps and the end marker comes after them.
                    variableContext.AddVariableUsages(tokens);
                }
            }
        }

        /// <summary>
        /// Gets variable Usages from the token
        /// </summary>
        /// <param name="token">Token containing variables</param>
        /// <returns>Context changed by variable usage - declare, set, get</returns>
        private static System.Collections.Generic.IEnumerable<BaseVariableUsage> GetUsageVariable(Token token)
        {
            // Every branch fills this list; the early returns give it back empty, which records
            // nothing at all for the token, not even the fallback Get.
            System.Collections.Generic.List<BaseVariableUsage> changedContexts = new System.Collections.Generic.List<BaseVariableUsage>();

            //usage of global variable - don't check
            if (token.Text.StartsWith("@@", StringComparison.Ordinal))
            {
                // Returning here skips the fallback Get below, so the token leaves no usage
                // record.
                return changedContexts;
            }

            bool addGetVariable;

            // Cases that break without adding a record still reach the fallback check, so they end
            // up with a single Get.
            switch (token.Parent.Symbol.Index)
            {
                case 2726:
                    // A Set is recorded only when the grandparent is 2232; with any other or no
                    // grandparent the list stays empty and the token becomes a Get.
                    var grandParent = token.Parent.Parent;
                    if (grandParent != null &&
                        grandParent.Symbol.Index == 2232)
                    {
                        changedContexts.Add(new VariableUsage(token, VariableUsageType.Set));
                    }
                    break;
                case 2270:
                    changedContexts.Add(new VariableUsage(token, VariableUsageType.Declare));
                    changedContexts.Add(new VariableUsage(token, VariableUsageType.Set));
                    break;
                case 2201:
                    // If the next non-comment token is symbol 36 the token is skipped; otherwise
                    // the empty list leads to the fallback Get.
                    var keyword = token.NextNonComment();
                    if (keyword != null
                        && keyword.Symbol.Index == 36)
                    {
                        return changedContexts;
                    }
                    break;
                case 2125:
                    changedContexts.Add(new VariableUsage(token, VariableUsageType.Declare));

                    // The Declare is always recorded here; the Set is added only when symbol 36 or
                    // 1470 is found under the parent.
                    if (token.Parent.FindTokenNonRecursive(new[] { 36, 1470 }) != null)
                    {
                        changedContexts.Add(new VariableUsage(token, VariableUsageType.Set));
                    }
                    break;
                case 2268:
                case 2462:
                    // Both arms record Declare then Set with the third argument true; the fourth
                    // argument true is passed only when symbol 1115 is found under the parent.
                    if (token.Parent.FindToken(new[] { 1115 }) != null)
                    {
                        changedContexts.Add(new VariableUsage(token, VariableUsageType.Declare, true, true));
                        changedContexts.Add(new VariableUsage(token, VariableUsageType.Set, true, true));
                    }
                    else
                    {
                        changedContexts.Add(new VariableUsage(token, VariableUsageType.Declare, true));
                        changedContexts.Add(new VariableUsage(token, VariableUsageType.Set, true));
                    }
                    break;
                case 2595:

                    changedContexts.Add(new BaseVariableUsage(ParsedTreeHelper.GetBeginLocation(token.Parent), VariableUsageType.BeginComplexStatement));

                    // When symbol 2473 is present only the two markers are added, and because
                    // markers don't count in the check below, a fallback Get follows the end
                    // marker. For example, with 1757 present and 2473 absent the list is Begin,
                    // Get, Set, End.
                    if (token.Parent.FindTokenNonRecursive(new[] { 2473 }) == null)
                    {
                        if (token.Parent.FindTokenNonRecursive(new[] { 36 }) != null)
                        {
                            changedContexts.Add(new VariableUsage(token, VariableUsageType.Set));
                        }
                        else if (token.Parent.FindTokenNonRecursive(new[] { 1757 }) != null)
                        {
                            changedContexts.Add(new VariableUsage(token, VariableUsageType.Get));
                            changedContexts.Add(new VariableUsage(token, VariableUsageType.Set));
                        }
                    }

                    changedContexts.Add(new BaseVariableUsage(ParsedTreeHelper.GetEndLocation(token.Parent, false), VariableUsageType.EndComplexStatement));
                    break;

                case 2403:
                    // Here the grandparent decides: markers and usages are added only when it is
                    // 2711, otherwise the empty list gives a Get.
                    var parent = ((Token)token.Parent).Parent;
                    if (parent != null &&
                        parent.Symbol.Index == 2711)
                    {
                        changedContexts.Add(new BaseVariableUsage(ParsedTreeHelper.GetBeginLocation(token.Parent), VariableUsageType.BeginComplexStatement));
                        // Symbols 36 and 1602 are checked before 1757, so when both kinds are
                        // present the token is a Set and not a Get plus Set.
                        if (parent.FindTokenNonRecursive(new [] { 36, 1602 }) != null)
                        {
                            changedContexts.Add(new VariableUsage(token, VariableUsageType.Set));
                        }
                        else if (parent.FindTokenNonRecursive(new[] { 1757 }) != null)
                        {
                            changedContexts.Add(new VariableUsage(token, VariableUsageType.Get));
                            changedContexts.Add(new VariableUsage(token, VariableUsageType.Set));
                        }
                        changedContexts.Add(new BaseVariableUsage(ParsedTreeHelper.GetEndLocation(token.Parent, false), VariableUsageType.EndComplexStatement));
                    }
                    break;
                // select @variable = ....
                case 2205:
                    var equal = token.Parent.FindTokenNonRecursive(new[] { 36 });
                    // Positions are compared: a token before symbol 36 is a Set, one after it is a
                    // Get, and with no symbol 36 found the token is also a Get.
                    if (equal != null &&
                        token.Location.Position < equal.Location.Position)
                    {
                        changedContexts.Add(new VariableUsage(token, VariableUsageType.Set));
                    }
                    else
                    {
                        changedContexts.Add(new VariableUsage(token, VariableUsageType.Get));
                    }
                    break;
                default:
                    // A token anywhere beneath a 1982 node is skipped and gets no records.
                    if (token.FindParent(1982) != null)
                    {
                        return changedContexts;
                    }

                    System.Collections.Generic.List<int> firstParentIds = new System.Collections.Generic.List<int>();
                    firstParentIds.Add(1650);
                    firstParentIds.Add(1636);
                    firstParentIds.Add(2382);
                    firstParentIds.Add(2207);
                    // Climbs through a run of 1650, 1636, 2382 or 2207 nodes to the first ancestor
                    // outside that run; null if the direct parent isn't one of them.
                    NonterminalToken firstParent = GetParent(token, firstParentIds);
                    if (firstParent != null
                        && firstParent.Parent != null
                        && firstParent.Symbol.Index == 2567)
                    {
                        // The condition above already fixes the index to 2567, so this switch has
                        // just that one case.
                        switch (firstParent.Symbol.Index)
                        {
                            case 2567:
                                changedContexts.Add(new BaseVariableUsage(ParsedTreeHelper.GetBeginLocation(firstParent), VariableUsageType.BeginComplexStatement));

                                // Whichever of symbols 36 or 1757 is found decides the kind. A
                                // token before it is a Set for 36 or a Get plus Set for 1757; a
                                // token at or after it is a Get. With neither found only the
                                // markers are added, so the fallback Get follows.
                                Token assignToken = firstParent.FindTokenNonRecursive(new[] { 36, 1757 });
                                if (assignToken != null)
                                {
                                    if (token.Location.Position < assignToken.Location.Position)
                                    {
                                        if (assignToken.Symbol.Index == 36)
                                        {
                                            changedContexts.Add(new VariableUsage(token, VariableUsageType.Set));
                                        }
                                        else
                                        {
                                            changedContexts.Add(new VariableUsage(token, VariableUsageType.Get));
                                            changedContexts.Add(new VariableUsage(token, VariableUsageType.Set));
                                        }
                                    }
                                    else
                                    {
                                        changedContexts.Add(new VariableUsage(token, VariableUsageType.Get));
                                    }
                                }
                                changedContexts.Add(new BaseVariableUsage(ParsedTreeHelper.GetEndLocation(firstParent, false), VariableUsageType.EndComplexStatement));
                                break;
                        }
                    }
                    else
                    {
                        // Otherwise a second climb runs through 1651, 1637, 2383 or 2208 nodes;
                        // the combined kind is used only when it ends at a 2201 node holding
                        // symbol 1112 or 1115, and in every other case the token falls back to
                        // Get.
                        System.Collections.Generic.List<int> secondParentIds = new System.Collections.Generic.List<int>();
                        secondParentIds.Add(1651);
                        secondParentIds.Add(1637);
                        secondParentIds.Add(2383);
                        secondParentIds.Add(2208);
                        NonterminalToken secondParent = GetParent(token, secondParentIds);

                        if (secondParent != null
                            && secondParent.Symbol.Index == 2201
                            && secondParent.FindTokenNonRecursive(new[] { 1112, 1115 }) != null)
                        {
                            changedContexts.Add(new VariableUsage(token, VariableUsageType.GetSetOrGet));
                        }
                    }
                    break;
            }

            addGetVariable = true;
            // Only the four usage kinds stop the fallback; BeginComplexStatement and
            // EndComplexStatement markers are ignored here.
            foreach (BaseVariableUsage ctx in changedContexts)
            {
                if (ctx.UsageType == VariableUsageType.Get
                    || ctx.UsageType == VariableUsageType.Set
                    || ctx.UsageType == VariableUsageType.Declare
                    || ctx.UsageType == VariableUsageType.GetSetOrGet)
                {
                    addGetVariable = false;
                    break;
                }
            }

            if (addGetVariable)
            {
                // The fallback Get goes last, after any end marker already in the list.
                changedContexts.Add(new VariableUsage(token, VariableUsageType.Get));
            }

            return changedContexts;
        }

        /// <summary>
        /// Walks up the token tree through the parents specified with any of the definitions listed in the list
        /// </summary>
        /// <param name="token">Token to find in the tree</param>
        /// <param name="tokenIds">List of definitions to walk through</param>
        /// <returns>The first parent above the listed definitions, or null if the direct parent is not one of them</returns>
        private static NonterminalToken GetParent(Token token, System.Collections.Generic.IList<int> tokenIds)
        {
            // The direct parent must be one of the listed symbols, or no climb happens.
            if (token.Parent == null
                || tokenIds.IndexOf(token.Parent.Symbol.Index) < 0)
            {
                return null;
            }
            NonterminalToken parent = token.Parent;
            // Trace: the parent is 1650, its parent is 2382 and that one's parent is 2567; 2567 is
            // not listed, so the loop stops and returns it. If the climb reaches a node with no
            // parent, the loop stops there and returns it even when its symbol is listed.
            while (parent != null)
            {
                if ((parent.Parent == null)
                    || (tokenIds.IndexOf(parent.Symbol.Index) < 0))
                {
                    break;
                }
                parent = parent.Parent;
            }

            return parent;
        }
    }
}
