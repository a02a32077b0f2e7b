/*
 * Detects unused, unassigned and never-read variables and parameters by building a flow graph of
 * usages for each variable. Callers add usages in any order. Named usages are grouped
 * case-insensitively by name. Usages without a name are kept under an empty key and merged into
 * every variable's list, where the analysis treats them as IF, THEN, ELSE and WHILE block markers.
 * AnalyzeUsages sorts each merged list by location, links every usage to the usages that can
 * precede and follow it, and then judges each Declare, Set and Get from those links, producing
 * SyntaxError entries whose messages come from resources.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Common.Refactoring.Refactors.FindUnsedVariables
{
    internal class VariablesUsageDefinition
    {
        /// <summary>
        /// Keyed case-insensitively, so A and a share one list; the empty key holds the nameless
        /// usages.
        /// </summary>
        private readonly Dictionary<string, List<BaseVariableUsage>> variables;

        internal VariablesUsageDefinition()
        {
            variables = new Dictionary<string, List<BaseVariableUsage>>(StringComparer.OrdinalIgnoreCase);
        }

        internal void AddUsage(BaseVariableUsage variable)
        {
            // Usages that are not VariableUsage have no name and are stored under the empty key.
            var name = string.Empty;
            if (variable is VariableUsage usagevariable)
            {
                name = usagevariable.Name;
            }

            AddVariableUsage(name, variable);
        }

        internal List<SyntaxError> AnalyzeUsages()
        {
            var issues = new List<SyntaxError>();
            foreach (var keyValuePair in variables)
            {
                // All analysis state is rebuilt for each variable. nextPrevDict holds each usage's
                // links. oldUsagesAfterEndThen is the set of usages that can reach the current
                // point. The two stacks save that set at the start of IF and WHILE blocks and
                // collect the ends of the branches.
                var nextPrevDict = new Dictionary<BaseVariableUsage, PreviousNext>();
                var oldUsagesAfterEndThen = new List<BaseVariableUsage>();
                var oldUsagesAfterBegins = new Stack<List<BaseVariableUsage>>();
                var oldUsagesAfterEnds = new Stack<List<BaseVariableUsage>>();
                BaseVariableUsage lastDeclareUsage = null;
                
                // The empty key holds only the nameless markers and is not analysed on its own.
                if (!(string.IsNullOrEmpty(keyValuePair.Key)))
                {
                    var variableUsages = GetVariableUsages(keyValuePair.Key);
                    foreach (var variable in variableUsages)
                    {
                        switch (variable.UsageType)
                        {
                            case VariableUsageType.Declare:
                                AddUsageToDict(variable, nextPrevDict, oldUsagesAfterEndThen);
                                lastDeclareUsage = variable;
                                break;
                            case VariableUsageType.Set:
                                AddUsageToDict(variable, nextPrevDict, oldUsagesAfterEndThen);
                                break;
                            case VariableUsageType.Get:
                                AddUsageToDict(variable, nextPrevDict, oldUsagesAfterEndThen);
                                break;
                            case VariableUsageType.Return:
                                // A Return is linked only when the last declaration seen so far is
                                // an output one, so later checks can treat it as a read.
                                if (lastDeclareUsage?.IsOutput == true)
                                {
                                    AddUsageToDict(variable, nextPrevDict, oldUsagesAfterEndThen);
                                }
                                break;
                            case VariableUsageType.GetSetOrGet:
                                AddUsageToDict(variable, nextPrevDict, oldUsagesAfterEndThen);
                                break;
                            case VariableUsageType.BeginThen:
                            case VariableUsageType.BeginElse:
                                // ReSharper disable once UseObjectOrCollectionInitializer
                                oldUsagesAfterEndThen = new List<BaseVariableUsage>();
                                foreach (var variableUsage in oldUsagesAfterBegins.Peek())
                                {
                                    oldUsagesAfterEndThen.Add(variableUsage);
                                }

                                break;
                            case VariableUsageType.EndThen:
                                // The end of a THEN branch is collected for the join at EndIf,
                                // without duplicates.
                                foreach (var variableUsage in oldUsagesAfterEndThen)
                                {
                                    if (!oldUsagesAfterEnds.Peek().Contains(variableUsage))
                                    {
                                        oldUsagesAfterEnds.Peek().Add(variableUsage);
                                    }
                                }
                                break;
                            case VariableUsageType.EndElse:
                                foreach (var variableUsage in oldUsagesAfterEndThen)
                                {
                                    if (!oldUsagesAfterEnds.Peek().Contains(variableUsage))
                                    {
                                        oldUsagesAfterEnds.Peek().Add(variableUsage);
                                    }
                                }

                                // With an ELSE present, the saved pre-IF set is emptied, so only
                                // the branch ends flow past EndIf.
                                oldUsagesAfterBegins.Peek().Clear();
                                break;
                            case VariableUsageType.BeginWhile:
                                // Saves a copy of the loop-entry set for the back edge built at
                                // EndWhile.
                                oldUsagesAfterBegins.Push(new List<BaseVariableUsage>());
                                foreach (var variableUsage in oldUsagesAfterEndThen)
                                {
                                    oldUsagesAfterBegins.Peek().Add(variableUsage);
                                }

                                break;
                            case VariableUsageType.EndWhile:
                                // Back edge: the successors of the loop-entry usages, which are
                                // the first usages in the body, also become successors of the
                                // body's last usages. The entry usages then rejoin the current
                                // set, so paths that skip the body are kept. Only nextUsage is
                                // touched here.
                                foreach (var baseVariableUsage in oldUsagesAfterBegins.Pop())
                                {
                                    if (nextPrevDict.TryGetValue(baseVariableUsage, out var value))
                                    {
                                        foreach (var nextVariableUsage in value.nextUsage)
                                        {
                                            foreach (var oldUsageAfterEndThen in oldUsagesAfterEndThen)
                                            {
                                                if (nextPrevDict.TryGetValue(oldUsageAfterEndThen, out var value2) &&
                                                    !value2.nextUsage.Contains(nextVariableUsage))
                                                {
                                                    value2.nextUsage.Add(nextVariableUsage);
                                                }
                                            }
                                        }
                                    }

                                    if (!oldUsagesAfterEndThen.Contains(baseVariableUsage))
                                    {
                                        oldUsagesAfterEndThen.Add(baseVariableUsage);
                                    }
                                }
                                break;
                            case VariableUsageType.BeginIf:
                                // Pushes the live set rather than a copy. Usages in the condition
                                // are recorded before BeginThen replaces the set, so they become
                                // part of the saved state.
                                oldUsagesAfterBegins.Push(oldUsagesAfterEndThen);
                                oldUsagesAfterEnds.Push(new List<BaseVariableUsage>());
                                break;
                            case VariableUsageType.EndIf:
                                // Join: the saved set, emptied by EndElse when there was an ELSE,
                                // plus every branch end. For example, with a Set s1 before the IF,
                                // no usage in the condition and a Set s2 in THEN only, the set
                                // after EndIf is {s1, s2}, so a later Get links to both.
                                oldUsagesAfterEndThen = oldUsagesAfterBegins.Pop();
                                foreach (var variableUsage in oldUsagesAfterEnds.Pop())
                                {
                                    if (!oldUsagesAfterEndThen.Contains(variableUsage))
                                    {
                                        oldUsagesAfterEndThen.Add(variableUsage);
                                    }
                                }
                                break;
                        }
                    }

                    // Second pass: each usage is judged from its links. lastDeclareUsage here is
                    // the last Declare in sorted order from the first pass, not the nearest
                    // preceding one.
                    foreach (var variable in variableUsages)
                    {
                        switch (variable.UsageType)
                        {
                            case VariableUsageType.Declare:
                                // isNextUsageGet turns false when a direct successor of a local
                                // declaration is a Get, meaning the value is read before any
                                // assignment. Parameters never take this branch.
                                var isNextUsageGet = true;
                                if (!(variable.IsParameter))
                                {
                                    if (nextPrevDict.TryGetValue(variable, out var pn))
                                    {
                                        foreach (var next in pn.nextUsage)
                                        {
                                            if (next.UsageType == VariableUsageType.Get)
                                            {
                                                isNextUsageGet = false;
                                                break;
                                            }
                                        }
                                    }
                                }

                                if (!isNextUsageGet)
                                {
                                    var errorMsg = Resource.DECLARED_USED_BEFORE_ASSIGNED;

                                    issues.Add(CreateError(errorMsg, keyValuePair.Key, variable.VariableLocation));
                                }
                                else
                                {
                                    // nextIsUnused stays true unless a suitable assignment follows
                                    // the declaration.
                                    var nextIsUnused = true;

                                    if (!(variable.IsParameter))
                                    {
                                        if (nextPrevDict.TryGetValue(variable, out var pn))
                                        {
                                            foreach (var next in pn.nextUsage)
                                            {
                                                // For a local, a following Set or GetSetOrGet counts
                                                // as use of the declaration. The declaration is then
                                                // reported only if no read is reachable after it.
                                                if (next.UsageType == VariableUsageType.Set ||
                                                    next.UsageType == VariableUsageType.GetSetOrGet)
                                                {
                                                    nextIsUnused = false;
                                                    isNextUsageGet = FindNextGet(variable, nextPrevDict);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else if (!(variable.IsOutput))
                                    {
                                        // An input parameter counts as used only when a Set
                                        // follows its declaration and a read is reachable from the
                                        // declaration.
                                        if (nextPrevDict.TryGetValue(variable, out var pn))
                                        {
                                            foreach (var next in pn.nextUsage)
                                            {
                                                if (next.UsageType == VariableUsageType.Set)
                                                {
                                                    nextIsUnused = !(FindNextGet(variable, nextPrevDict));
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // An output parameter counts as used when the Set
                                        // following its declaration has any successor, such as a
                                        // Return linked in the first pass.
                                        if (nextPrevDict.TryGetValue(variable, out var pn))
                                        {
                                            foreach (var next in pn.nextUsage)
                                            {
                                                if (next.UsageType == VariableUsageType.Set)
                                                {
                                                    if (nextPrevDict.TryGetValue(next, out var next2))
                                                    {
                                                        nextIsUnused = next2.nextUsage.Count == 0;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Assigned-but-never-read takes priority over the unused
                                    // report.
                                    if (!isNextUsageGet)
                                    {
                                        var errorMsg = Resource.THIS_ASSIGNED_BUT_NEVER_USED;

                                        issues.Add(CreateError(errorMsg, keyValuePair.Key, variable.VariableLocation));
                                    }
                                    else if (nextIsUnused)
                                    {
                                        var errorMsg = variable.IsParameter
                                            ? Resource.PARAMETER_NOT_USED
                                            : Resource.VARIABLE_NOT_USED;

                                        issues.Add(CreateError(errorMsg, keyValuePair.Key, variable.VariableLocation));
                                    }
                                }

                                break;
                            case VariableUsageType.Set:

                                // A Set at the same location as the last declaration, when that
                                // declaration is a parameter, is not judged.
                                if (!(lastDeclareUsage?.IsParameter == true &&
                                      lastDeclareUsage.Location.CompareTo(variable.Location) == 0))
                                {
                                    var prevIsUsed = false;
                                    // Only direct successors are checked. A Get or GetSetOrGet
                                    // reads the value. For an output declaration, a following
                                    // Return, or the absence of any successor, also counts as use.
                                    if (nextPrevDict.TryGetValue(variable, out var pn))
                                    {
                                        foreach (var next in pn.nextUsage)
                                        {
                                            if (next.UsageType == VariableUsageType.Get ||
                                                next.UsageType == VariableUsageType.GetSetOrGet)
                                            {
                                                prevIsUsed = true;
                                                break;
                                            }
                                            if (lastDeclareUsage?.IsOutput == true &&
                                                next.UsageType == VariableUsageType.Return)
                                            {
                                                prevIsUsed = true;
                                                break;
                                            }
                                        }

                                        if (lastDeclareUsage?.IsOutput == true && pn.nextUsage.Count == 0)
                                        {
                                            prevIsUsed = true;
                                        }
                                    }

                                    if (!prevIsUsed)
                                    {
                                        var errorMsg = lastDeclareUsage?.IsParameter == true
                                            ? Resource.PARAMETER_VALUE_NEVER_USED
                                            : Resource.VARIABLE_VALUE_NEVER_USED;

                                        issues.Add(CreateError(errorMsg, keyValuePair.Key, variable.VariableLocation));
                                    }
                                }

                                break;
                            case VariableUsageType.Get:
                                // Reads are checked only for variables that have a declaration in
                                // the list; FindSet walks back from the read looking for an
                                // assignment.
                                if (lastDeclareUsage != null)
                                {
                                    if (!FindSet(variable, nextPrevDict))
                                    {
                                        var errorMsg = lastDeclareUsage.IsParameter
                                            ? Resource.PARAMETER_IS_NOT_ASSIGNED
                                            : Resource.VARIABLE_IS_NOT_ASSIGNED;

                                        issues.Add(CreateError(errorMsg, keyValuePair.Key, variable.VariableLocation));
                                    }
                                }

                                break;
                        }
                    }
                }
            }

            return issues;
        }

        /// <summary>
        /// Links usage after every member of the current set, then makes it the only member. For
        /// example, with the set {a, b} and a Get g, g gets a and b as previous, a and b get g as
        /// next, and the set becomes {g}. The set is cleared in place, which also updates a list
        /// saved by BeginIf when it is the same object.
        /// </summary>
        private static void AddUsageToDict(BaseVariableUsage usage, Dictionary<BaseVariableUsage, PreviousNext> dict,
            List<BaseVariableUsage> oldUsagesAfterEndThen)
        {
            if (dict.TryGetValue(usage, out var pn))
            {
                if (oldUsagesAfterEndThen.Count != 0)
                {
                    foreach (var oldUsage in oldUsagesAfterEndThen)
                    {
                        pn.AddPrevious(oldUsage);
                        if (dict.TryGetValue(oldUsage, out var prev))
                        {
                            prev.nextUsage.Add(usage);
                        }
                    }
                }
            }
            else
            {
                pn = new PreviousNext();
                if (oldUsagesAfterEndThen.Count != 0)
                {
                    foreach (var oldUsage in oldUsagesAfterEndThen)
                    {
                        pn.AddPrevious(oldUsage);
                        if (dict.TryGetValue(oldUsage, out var prev))
                        {
                            prev.nextUsage.Add(usage);
                        }
                    }
                }

                dict.Add(usage, pn);
            }

            oldUsagesAfterEndThen.Clear();
            oldUsagesAfterEndThen.Add(usage);
        }

        private void AddVariableUsage(string variableName, BaseVariableUsage variable)
        {
            // Appends in call order; sorting happens later in GetVariableUsages.
            if (variables.TryGetValue(variableName, out var uses))
            {
                uses.Add(variable);
            }
            else
            {
                uses = new List<BaseVariableUsage>();
                uses.Add(variable);
                variables.Add(variableName, uses);
            }
        }

        private static SyntaxError CreateError(string error, string variableName, Location location)
        {
            // The error spans the variable name. For example, a 4-character name at column 10 and
            // position 100 ends at column 14 and position 104. The name also fills the {0}
            // placeholder of the resource message.
            var endLocation = new Location(location);
            endLocation.Position += variableName.Length;
            endLocation.Column += variableName.Length;
            return new SyntaxError(
                string.Format(CultureInfo.InvariantCulture, error, variableName),
                new Location(location), endLocation);
        }

        /// <summary>
        /// The walk follows every successor at each step. The visited list prevents endless
        /// recursion through loop back edges.
        /// </summary>
        private static bool FindNextGet(BaseVariableUsage usage, Dictionary<BaseVariableUsage, PreviousNext> dict)
        {
            // The start usage is marked visited first, so a back edge returning to it is not
            // followed. A usage without links gives false.
            List<BaseVariableUsage> list = new List<BaseVariableUsage> { usage };
            return dict.TryGetValue(usage, out var pn) ? FindNextGet(list, pn, dict) : false;
        }

        private static bool FindNextGet(List<BaseVariableUsage> list, PreviousNext oldPn,
            Dictionary<BaseVariableUsage, PreviousNext> dict)
        {
            foreach (var next in oldPn.nextUsage)
            {
                if (list.Contains(next))
                {
                    continue;
                }

                // Any Get or GetSetOrGet reached on any path counts; Set, Declare and Return nodes
                // are walked through.
                if (next.UsageType == VariableUsageType.Get ||
                    next.UsageType == VariableUsageType.GetSetOrGet)
                {
                    return true;
                }

                list.Add(next);
                if (dict.TryGetValue(next, out var next2) && FindNextGet(list, next2, dict))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool FindSet(BaseVariableUsage usage, Dictionary<BaseVariableUsage, PreviousNext> dict)
        {
            return dict.TryGetValue(usage, out var pn) ? FindSet(pn, dict) : false;
        }

        /// <summary>
        /// Walks backwards through only the first predecessor at each step and succeeds at the
        /// first Set or GetSetOrGet. Previous links always point to earlier usages, because back
        /// edges only touch nextUsage, so the walk ends without a visited list. It returns false at
        /// a usage with no predecessors.
        /// </summary>
        private static bool FindSet(PreviousNext oldPn, Dictionary<BaseVariableUsage, PreviousNext> dict)
        {
            foreach (var prev in oldPn.previousUsage)
            {
                if (prev.UsageType == VariableUsageType.Set ||
                    prev.UsageType == VariableUsageType.GetSetOrGet)
                {
                    return true;
                }

                return dict.TryGetValue(prev, out var prev2) ? FindSet(prev2, dict) : false;
            }

            return false;
        }

        private IEnumerable<BaseVariableUsage> GetVariableUsages(string name)
        {
            // The nameless markers are appended to the stored list itself, which is then sorted in
            // place, placing the markers among this variable's usages by location.
            if (variables.TryGetValue(name, out var variablesList))
            {
                if (variables.TryGetValue(string.Empty, out var emptyVariablesList))
                {
                    variablesList.AddRange(emptyVariablesList);
                }

                // The first pass depends on this order putting each block marker between the right
                // usages.
                variablesList.Sort(new VariableUsageComparer());
                return variablesList;
            }

            return new List<BaseVariableUsage>();
        }

        /// <summary>
        /// Flow links of one usage: the usages of the same variable that can come directly before
        /// and after it.
        /// </summary>
        private class PreviousNext
        {
            public readonly List<BaseVariableUsage> nextUsage;
            public readonly List<BaseVariableUsage> previousUsage;

            public PreviousNext()
            {
                previousUsage = new List<BaseVariableUsage>();
                nextUsage = new List<BaseVariableUsage>();
            }

            public void AddPrevious(BaseVariableUsage usage)
            {
                previousUsage.Add(usage);
            }
        }
    }

    [ExcludeFromCodeCoverage]
    internal class VariableUsageComparer : IComparer<BaseVariableUsage>
    {
        /// <summary>
        /// Ties on Location fall back to the enum order of UsageType, which decides, for example,
        /// whether a Declare precedes a Set at the same location, and finally to VariableLocation.
        /// </summary>
        public int Compare(BaseVariableUsage x, BaseVariableUsage y)
        {
            if (x == null) throw new ArgumentNullException(nameof(x));
            if (y == null) throw new ArgumentNullException(nameof(y));
            var compareResult = x.Location.CompareTo(y.Location);
            if (compareResult == 0)
            {
                compareResult = x.UsageType.CompareTo(y.UsageType);
                if (compareResult == 0)
                {
                    compareResult = x.VariableLocation.CompareTo(y.VariableLocation);
                }
            }

            return compareResult;
        }
    }
}
