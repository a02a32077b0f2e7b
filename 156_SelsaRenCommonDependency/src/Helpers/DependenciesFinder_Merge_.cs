/*
 * Collects the dependencies of a MERGE statement inside its own nesting level: selectLevel is
 * incremented and dataSourceCollector gets a new level, and both are undone just before returning.
 * The target table is resolved first, from its name or from its alias, then stored in result and
 * registered as a data source. After that come the USING source, TOP, the ON condition, each WHEN
 * branch and OUTPUT. The update and insert branches and OUTPUT all receive the target so they can
 * attach columns to it.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Dependency.Internal;

namespace SelsaRen.Common.Dependency.Helpers
{
    internal partial class DependenciesFinder
    {
        DependencyArray FindDependencyInMerge(
            NonterminalToken root)
        {
            DependencyArray result = new DependencyArray();
            // The pre-increment gives this statement a depth one deeper than the caller's. level
            // is stamped on the target so it can be told apart from same-named objects at other
            // depths.
            long level = ++selectLevel;
            dataSourceCollector.AddLevel();

            Dependency insertDependency = null;

            NonterminalToken targetTablePart =
                (NonterminalToken)ParsedTreeHelper.FindToken(
            root,
            2371,
            false);
            if (targetTablePart != null)
            {
                Token targetTable =
                    ParsedTreeHelper.FindToken(
                        targetTablePart,
                        2403,
                        false);
                if (targetTable != null)
                {
                    // The target is first created as a select-type dependency from the 2403
                    // token's text.
                    insertDependency =
                        CreateDependency(
                            targetTable.Text,
                            DependencyType.select);
                    insertDependency.Level = level;
                }

                NonterminalToken mergeAlias =
                    (NonterminalToken)ParsedTreeHelper.FindToken(
                        targetTablePart,
                        2641,
                        false);
                if (mergeAlias != null)
                {
                    string insertAlias = GetAliasString(
                        mergeAlias);
                    // Only when no 2403 token gave a name is the target looked up from the alias
                    // node. The alias is then added in either case.
                    if (insertDependency == null)
                    {
                        insertDependency = 
                            GetInternalDependencyByAlias(mergeAlias);
                        insertDependency.Level = level;
                    }
                    insertDependency.AddAlias(insertAlias);
                }
                // insertDependency is reassigned to whatever result.Add returns, so later column
                // additions go to the instance held by result.
                insertDependency = result.Add(insertDependency);
                dataSourceCollector.AddDataSource(insertDependency);
            }

            NonterminalToken usingClause =
                (NonterminalToken)ParsedTreeHelper.FindToken(
                root,
                2674,
                false);
            // The USING source is appended directly, while the later clauses are merged through
            // CopyDependencyWithArrange.
            result.AddRange(
                FindDependencyInTableSource(
                usingClause));

            NonterminalToken top =
                (NonterminalToken)ParsedTreeHelper.FindToken(
                    root,
                    2327,
                    false);
            if (top != null)
            {
                dataSourceCollector.CopyDependencyWithArrange(
                    ref result,
                    FindDependencyInTop(top));
            }

            NonterminalToken condition =
                (NonterminalToken)ParsedTreeHelper.FindToken(
                    root,
                    1655,
                    false);
            if (condition != null)
            {
                dataSourceCollector.CopyDependencyWithArrange(
                    ref result,
                    FindDependencyInSearchCondition(
                        condition));
            }

            NonterminalToken when =
                (NonterminalToken)ParsedTreeHelper.FindToken(
                root,
                2373,
                false);
            if (when != null)
            {
                // 2372 nodes are searched under the 2373 node, with 2373 passed as FindTokens'
                // third argument.
                List<int> containIndex = new List<int>();
                containIndex.Add(2372);
                List<int> notStoppedIn = new List<int>();
                notStoppedIn.Add(2373);
                foreach (NonterminalToken item in ParsedTreeHelper.FindTokens(
                    when,
                    containIndex,
                    notStoppedIn,
                    null))
                {
                    // Each child of a match is handled by its symbol index: 1655 as a search
                    // condition, 2368 as an update set list for the target, and 2369 as insert
                    // columns plus values. Other children are ignored.
                    for (int i = 0; i < item.Tokens.Length; i++)
                    {
                        Token itemToken = item.Tokens[i];
                        switch (item.Tokens[i].Symbol.Index)
                        {
                            case 1655:
                                dataSourceCollector.CopyDependencyWithArrange(
                                    ref result,
                                    FindDependencyInSearchCondition(
                                        (NonterminalToken)itemToken));
                                break;
                            case 2368:
                                NonterminalToken setList =
                                    (NonterminalToken)ParsedTreeHelper.FindToken(
                                        (NonterminalToken)itemToken,
                                        2712,
                                        false);
                                if (setList != null)
                                {
                                    dataSourceCollector.CopyDependencyWithArrange(
                                        ref result,
                                        FindDependecyInUpdateSetList(
                                            setList,
                                            insertDependency));
                                }
                                break;
                            case 2369:
                                Token insertColumns =
                                    ParsedTreeHelper.FindToken(
                                        (NonterminalToken)itemToken,
                                        2402,
                                        false);
                                // Listed insert columns are attached only when a target exists;
                                // otherwise they are not recorded.
                                if (insertColumns != null &&
                                    insertDependency != null)
                                {
                                    foreach (Dependency dsName in FindAllObjectName((NonterminalToken)insertColumns))
                                    {
                                        insertDependency.Columns.Add(
                                            dbInfo.CreateColumnDependency(
                                                dsName));
                                    }
                                }
                                NonterminalToken insertValue =
                                    (NonterminalToken)ParsedTreeHelper.FindToken(
                                        (NonterminalToken)itemToken,
                                        2334,
                                        false);
                                if (insertValue != null)
                                {
                                    // The values expressions are appended through the same helper
                                    // used by the INSERT finder, which writes straight into
                                    // result.
                                    FindDependencyInInsertValues(
                                        insertValue,
                                        ref result);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            NonterminalToken outputClause =
                (NonterminalToken)ParsedTreeHelper.FindToken(
                    root,
                    2435,
                    false);
            if (outputClause != null)
            {
                // The target is passed so that OUTPUT can relate its columns to the merged table.
                dataSourceCollector.CopyDependencyWithArrange(
                    ref result,
                    FindDependencyInOutput(outputClause, insertDependency));
            }

            // Undoes the level opened at the start, so later statements see the same depth and
            // data-source scope as before this call.
            selectLevel--;
            dataSourceCollector.RemoveLevel();

            return result;
        }
    }
}
