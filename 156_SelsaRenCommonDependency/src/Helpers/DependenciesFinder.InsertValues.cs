/*
 * Collects the objects that an INSERT statement's parse tree reads and writes, finding each
 * sub-node by grammar symbol index through ParsedTreeHelper. FindDependencyInInsert goes through
 * the target object, the TOP clause, the column list, the values source and an OUTPUT clause found
 * inside that source, in that order. The column and OUTPUT steps need the target found in the
 * first step. FindDependencyInInsertValues is the smaller helper that the MERGE finder calls for
 * its insert branch.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Dependency.Internal;

namespace SelsaRen.Common.Dependency.Helpers
{
    internal partial class DependenciesFinder
    {
        DependencyArray FindDependencyInInsert(
            NonterminalToken insertStatement)
        {
            DependencyArray result = new DependencyArray();
            // Holds the target object so the column list and OUTPUT steps can attach to it; it
            // stays null when no select-typed object is found under symbol 2328.
            Dependency insertDependency = null;

            NonterminalToken insertTableNameStatement =
                (NonterminalToken)ParsedTreeHelper.FindToken(
                    insertStatement,
                    2328,
                    false);
            if (insertTableNameStatement != null)
            {
                foreach (Dependency item in FindAllObjectName(insertTableNameStatement))
                {
                    // Only names that FindAllObjectName reports as select are retyped to insert
                    // and added. If there are several, all of them go into result, but
                    // insertDependency keeps the last one.
                    if (item.DependencyType == DependencyType.select)
                    {
                        item.DependencyType = DependencyType.insert;
                        result.Add(item);
                        insertDependency = item;
                    }
                }
            }

            // The TOP clause's dependencies are added as they are, with no arranging.
            NonterminalToken insertTop =
                (NonterminalToken)ParsedTreeHelper.FindToken(
                    insertStatement,
                    2327,
                    false);
            if (insertTop != null)
            {
                foreach (Dependency item in FindDependencyInTop(insertTop))
                {
                    result.Add(item);
                }
            }

            // Symbols 2331 and 1877 go to FindTokens with the 2402 search. Each match's object
            // names become columns of the target.
            List<int> notStoppedIn = new List<int>();
            notStoppedIn.Add(2331);
            notStoppedIn.Add(1877);
            foreach (NonterminalToken item in ParsedTreeHelper.FindTokens(
                insertStatement,
                2402,
                notStoppedIn,
                null))
            {
                foreach (Dependency dependency in FindAllObjectName(item))
                {
                    // Without a target, the column names found here are dropped.
                    if (insertDependency != null)
                    {
                        insertDependency.Columns.Add(
                            dbInfo.CreateColumnDependency(dependency));
                    }
                }
            }
            // An empty column list is recorded as a single "*" column. For example, "insert into T
            // values (1)" yields T with Columns = ["*"].
            if (insertDependency != null &&
                insertDependency.Columns.Count == 0)
            {
                insertDependency.Columns.Add(
                    dbInfo.CreateColumnDependency("*"));
            }

            NonterminalToken insertValuesObject =
                (NonterminalToken)ParsedTreeHelper.FindToken(
                    insertStatement,
                    2331,
                    false);
            if (insertValuesObject != null)
            {
                result.AddRange(
                    FindDependencyInValues(insertValuesObject));
            }

            // OUTPUT is only searched inside the 2331 node, so it is skipped when that node is
            // absent.
            if (insertValuesObject != null)
            {
                NonterminalToken outputClause =
                    (NonterminalToken)ParsedTreeHelper.FindToken(
                        insertValuesObject,
                        2435,
                        false);
                if (outputClause != null)
                {
                    // insertDependency goes by ref, so CopyDependencyWithArrange may replace the
                    // target reference while it merges the OUTPUT dependencies.
                    dataSourceCollector.CopyDependencyWithArrange(
                        ref result,
                        FindDependencyInOutput(
                            outputClause,
                            insertDependency),
                        ref insertDependency);
                }
            }

            return result;
        }

        /// <summary>
        /// Appends to the caller's result in place. Each 1650 node found with containIndexes is run
        /// through FindDependencyInExpression with true and merged by CopyDependencyWithOutUnknown.
        /// </summary>
        private void FindDependencyInInsertValues(
            NonterminalToken insertValuesObject,
            ref DependencyArray result)
        {
            List<int> containIndexes = new List<int>();
            containIndexes.Add(2335);
            containIndexes.Add(2334);
            containIndexes.Add(2333);

            foreach (NonterminalToken item in ParsedTreeHelper.FindTokens(
                insertValuesObject,
                1650,
                containIndexes,
                null))
            {
                dataSourceCollector.CopyDependencyWithOutUnknown(
                    ref result,
                    (FindDependencyInExpression(
                        item,
                        true)));
            }
        }
    }
}
