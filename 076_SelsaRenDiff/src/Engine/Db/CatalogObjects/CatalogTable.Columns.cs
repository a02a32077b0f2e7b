/*
 * Pairs the columns of the two tables being compared and writes the column part of the
 * synchronization script. Compare clears the column pairing and redoes it on every call, through
 * MatchColumns. MatchColumns runs a series of increasingly loose passes and stores each pair, or
 * each leftover single column, in MatchedColumns under its collection key. ScriptSyncColumns then
 * sorts those pairs by the bits in their TypeOfChanging. Drops, replacements by a user type and
 * rowguid drops go to the "before" writer. Renames, alters, adds, rowguid creation and computed
 * columns go to the "after" writer. MatchMembers pairs the remaining table members, such as
 * constraints, indexes and statistics, only once until MatchedMembers is reset.
 */
using System;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.Options;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    public sealed partial class CatalogTable : CatalogObject
    {
        /// <summary>
        /// Optional predicate that MatchColumns tries before any name-based pass; when it returns
        /// true for a destination column not yet matched, the two columns are paired.
        /// </summary>
        public delegate bool DelegateAdditionalColumnsMapping(SqlColumn sqlColumn1, SqlColumn sqlColumn2);

        internal delegate bool DelegateAdditionalDiffCheck(SqlSubObject obj);

        public delegate void DelegateAdditionalTableProcessing(CatalogTable table, CoreProject coreProject);

        /// <summary>
        /// A single match can land in several lists, because each change bit is tested on its own.
        /// For example, a column that is both renamed and altered is written once by the rename
        /// loop and once by the alter loop. Every group is flushed before the next group is
        /// written.
        /// </summary>
        private void ScriptSyncColumns(System.IO.StreamWriter scriptBefore, System.IO.StreamWriter scriptAfter)
        {
            // alterList3 collects columns to drop. alterList4 and alterList9 both receive rowguid
            // changes: alterList9 drives the drop in the before script, and alterList4 drives the
            // re-creation in the after script.
            System.Collections.Generic.List<MatchedColumns> alterList3 = new System.Collections.Generic.List<MatchedColumns>();  // SqlClr
            System.Collections.Generic.List<MatchedColumns> alterList4 = new System.Collections.Generic.List<MatchedColumns>();  // Rowguid
            System.Collections.Generic.List<MatchedColumns> alterList5 = new System.Collections.Generic.List<MatchedColumns>();  // Rename
            System.Collections.Generic.List<MatchedColumns> alterList6 = new System.Collections.Generic.List<MatchedColumns>();  // RenameTwice
            System.Collections.Generic.List<MatchedColumns> alterList7 = new System.Collections.Generic.List<MatchedColumns>();  // Alter normal
            System.Collections.Generic.List<MatchedColumns> alterList8 = new System.Collections.Generic.List<MatchedColumns>();  // Alter replace
            System.Collections.Generic.List<MatchedColumns> alterList9 = new System.Collections.Generic.List<MatchedColumns>();  // Rowguid
            System.Collections.Generic.List<MatchedColumns> alterList10 = new System.Collections.Generic.List<MatchedColumns>(); // Computed
            // Keyed by source ColumnId, so added columns come out in source column order;
            // SortedList.Add throws if two created columns share a ColumnId.
            System.Collections.Generic.SortedList<int, MatchedColumns> addList = new System.Collections.Generic.SortedList<int, MatchedColumns>();

            foreach (MatchedColumns match in MatchedColumns.Values)
            {
                TypeOfChange type = match.TypeOfChanging;

                // Only columns that exist on the destination side can be dropped.
                if (match.InDestination && SqlHelper.CheckBit(type, TypeOfChange.Drop))
                    alterList3.Add(match);

                if (SqlHelper.CheckBit(type, TypeOfChange.Rename))
                    alterList5.Add(match);

                if (SqlHelper.CheckBit(type, TypeOfChange.Alter))
                {
                    ProduceWarningsForAlteringColumn(match);

                    // A column going from a plain type to a user type is altered in the before
                    // script; every other alter goes to the after script.
                    if (!match.ColumnSource.HasUserType && match.ColumnDestination.HasUserType)
                    {
                        alterList8.Add(match);
                    }
                    else
                    {
                        alterList7.Add(match);
                    }
                }

                if (SqlHelper.CheckBit(type, TypeOfChange.RenameTwice))
                    alterList6.Add(match);

                // Computed columns are left out here because they are created separately, after
                // all plain columns (alterList10).
                if (SqlHelper.CheckBit(type, TypeOfChange.Create) && !SqlHelper.CheckBit(match.TypeOfChanging, TypeOfChange.Computed) && match.InSource)
                    addList.Add(match.ColumnSource.ColumnId, match);

                if (SqlHelper.CheckBit(type, TypeOfChange.Rowguid))
                {
                    alterList4.Add(match);
                    alterList9.Add(match);
                }

                if (SqlHelper.CheckBit(type, TypeOfChange.Create) && SqlHelper.CheckBit(match.TypeOfChanging, TypeOfChange.Computed))
                {
                    CurrentProject.Warnings.Add(WarningType.AlteringComputed,
                                                match.ColumnSource.Name, TableDestination.QualifiedName, TableDestination);
                    alterList10.Add(match);
                }
            }

            // OrderBy puts false before true, so computed destination columns are dropped first.
            // The stable sort keeps the other columns in their original order.
            foreach (MatchedColumns match in alterList3.OrderBy(c => !c.ColumnDestination.IsComputed))
            {
                CurrentProject.Warnings.Add(WarningType.ColumnDataLoss, TableDestination.Name, match.ColumnDestination.Name, TableDestination);
                scriptBefore.Write(ColumnsAlterHelper.SyncScriptDrop(TableDestination, match.ColumnDestination));
            }
            scriptBefore.Flush();

            foreach (MatchedColumns match in alterList8)
            {
                scriptBefore.Write(ColumnsAlterHelper.SyncScriptAlterColumn(this, TableDestination, match.ColumnSource, match.ColumnDestination));

                // This loop only leaves summary holding the last entry of
                // CurrentProject.Summaries, or null when the list is empty.
                Summary summary = null;

                foreach (object summaryTmp in CurrentProject.Summaries)
                {
                    summary = (Summary) summaryTmp;
                }

                // If that last summary is an Alter of this source column, its positive orders are
                // negated: a TopOrder of 5 becomes -5. Zero or negative values are left as they
                // are.
                if (summary != null &&
                    summary.ActionType == ScriptActionType.Alter &&
                    summary.SubObject == match.ColumnSource)
                {
                    if (summary.TopOrder > 0)
                    {
                        summary.TopOrder *= -1;
                    }

                    if (summary.SubOrder > 0)
                    {
                        summary.SubOrder *= -1;
                    }
                }
            }
            scriptBefore.Flush();

            // Rowguid drops go to the before script; the matching re-creation happens near the end
            // of the after script.
            foreach (MatchedColumns match in alterList9)
            {
                scriptBefore.Write(ColumnsAlterHelper.SyncScriptDropRowguid(TableDestination, match.ColumnSource, match.ColumnDestination));
            }
            scriptBefore.Flush();

            foreach (MatchedColumns match in alterList5)
            {
                scriptAfter.Write(ColumnsAlterHelper.SyncScriptRenameColumn(TableDestination, match.ColumnSource, match.ColumnDestination));
            }
            scriptAfter.Flush();

            foreach (MatchedColumns match in alterList6)
            {
                scriptAfter.Write(ColumnsAlterHelper.SyncScriptRenameColumnTwice(TableDestination, match.ColumnSource, match.ColumnDestination));
            }
            scriptAfter.Flush();

            foreach (MatchedColumns match in alterList7)
            {
                // Unlike the user-type alters in alterList8, normal alters pass the
                // ProcessDatasourcesAsNotEmpty option.
                scriptAfter.Write(ColumnsAlterHelper.SyncScriptAlterColumn(this, TableDestination, match.ColumnSource, match.ColumnDestination, CurrentProject.Options.ProcessDatasourcesAsNotEmpty));
            }
            scriptAfter.Flush();

            // SortedList keys come out ascending. Created columns with ids 7, 3 and 5 are
            // therefore added in the order 3, 5, 7.
            foreach (int columnId in addList.Keys)
            {
                scriptAfter.Write(ColumnsAlterHelper.SyncScriptAdd(TableDestination, addList[columnId].ColumnSource, this));
            }
            scriptAfter.Flush();

            // Under the Sql2008R2 compatibility level the rowguid is dropped but not recreated
            // here; the flush below runs in either case.
            if (CurrentProject.SynchronizeCompatibilityLevel != ScriptCompatibilityLevel.Sql2008R2)
            {
                foreach (MatchedColumns match in alterList4)
                {
                    scriptAfter.Write(ColumnsAlterHelper.SyncScriptCreateRowguid(TableDestination, match.ColumnSource));
                }
            }
            scriptAfter.Flush();

            foreach (MatchedColumns match in alterList10)
            {
                scriptAfter.Write(ColumnsAlterHelper.SyncScriptAdd(TableDestination, match.ColumnSource, this));
            }
            scriptAfter.Flush();
        }

        /// <summary>
        /// Table1 and Table2 are fixed to master and target. TableSource and TableDestination swap
        /// with the comparison direction. Each cast throws if the wrapped object is not a SqlTable.
        /// </summary>
        public  SqlTable Table1 => (SqlTable) SqlObject1;
        public SqlTable Table2 => (SqlTable) SqlObject2;
        public SqlTable TableSource => (SqlTable) SqlObjectSource;
        public SqlTable TableDestination => (SqlTable) SqlObjectDestination;

        /// <summary>
        /// Clears the base members, then each table-specific match collection, so that MatchMembers
        /// can rebuild them from nothing.
        /// </summary>
        internal override void FreeMatchedMembers()
        {
            base.FreeMatchedMembers();

            MatchedUniques.Clear();
            MatchedForeignKeys.Clear();
            MatchedReferences.Clear();
            MatchedChecks.Clear();
            MatchedDefaults.Clear();
            MatchedIndexes.Clear();
            MatchedBoundRules.Clear();
            MatchedBoundDefaults.Clear();
            MatchedXmlIndexes.Clear();
            MatchedStatistics.Clear();
            MatchedExProperties.Clear();
        }

        /// <summary>
        /// Guarded by MatchedMembers, so repeated calls reuse earlier results. Each member kind is
        /// paired with its own display label and equality predicate, after the base members.
        /// </summary>
        internal override void MatchMembers()
        {
            if (!MatchedMembers)
            {
                base.FreeMatchedMembers();
                FreeMatchedMembers();

                base.MatchMembers();

                MatchTablesMembers(MatchedUniques, "Unique", SelsaRen.Diff.Engine.Helper.ComparisonHelper.IsUniquesEqual);
                MatchTablesMembers(MatchedForeignKeys, "Foreign Key", SelsaRen.Diff.Engine.Helper.ComparisonHelper.IsForeignKeysEqual);
                MatchTablesMembers(MatchedReferences, "Reference", SelsaRen.Diff.Engine.Helper.ComparisonHelper.IsReferencesEqual);
                MatchTablesMembers(MatchedChecks, "Check Constraint", SelsaRen.Diff.Engine.Helper.ComparisonHelper.IsCheckConstraintsEqual);
                MatchTablesMembers(MatchedDefaults, "Default Constraint", SelsaRen.Diff.Engine.Helper.ComparisonHelper.IsDefaultConstraintsEqual);
                MatchTablesMembers(MatchedIndexes, "Index", SelsaRen.Diff.Engine.Helper.ComparisonHelper.IsIndexesEqual);
                MatchTablesMembers(MatchedBoundRules, "Bound Rule", SelsaRen.Diff.Engine.Helper.ComparisonHelper.IsBoundRulesEqual);
                MatchTablesMembers(MatchedBoundDefaults, "Bound Default", SelsaRen.Diff.Engine.Helper.ComparisonHelper.IsBoundDefaultsEqual);
                MatchTablesMembers(MatchedXmlIndexes, "Xml Index", SelsaRen.Diff.Engine.Helper.ComparisonHelper.Is2005XmlIndexesEqual);
                MatchTablesMembers(MatchedStatistics, "Statistics", SelsaRen.Diff.Engine.Helper.ComparisonHelper.IsStatisticsEqual);
                MatchTablesMembers(MatchedExProperties, "Extended Property", SelsaRen.Diff.Engine.Helper.ComparisonHelper.IsExPropertiesEqual);
                MatchedMembers = true;
            }
        }

        public CatalogTable.DelegateAdditionalColumnsMapping AdditionalColumnsMapping
        {
            get { return additionalColumnsMapping; }
            set { additionalColumnsMapping = value; }
        }

        public CatalogTable.DelegateAdditionalTableProcessing AdditionalTableProcessing
        {
            get { return additionalTableProcessing; }
            set { additionalTableProcessing = value; }
        }

        /// <summary>
        /// Removes all column pairs and resets the Matched flag on each side that exists, so that
        /// MatchColumns starts with every column free.
        /// </summary>
        private void FreeMatchedColumns()
        {
            MatchedColumns.Clear();

            if (InMaster)
                foreach (SqlColumn col in Table1.Columns)
                    col.Matched = false;
            if (InTarget)
                foreach (SqlColumn col in Table2.Columns)
                    col.Matched = false;
        }

        /// <summary>
        /// Each pass skips columns whose Matched flag is already set, and each break stops at the
        /// first partner found. The earlier, stricter passes therefore take priority over the
        /// later, looser ones.
        /// </summary>
        private void MatchColumns()
        {
            // With either side missing, nothing is added at all, not even single-sided column
            // entries.
            if (SourceObject == null || DestinationObject == null)
                return;


            if (additionalColumnsMapping != null)
                foreach (SqlColumn c1 in Table1.Columns)
                    foreach (SqlColumn c2 in Table2.Columns)
                        if (!c2.Matched && additionalColumnsMapping(c1, c2))
                        {
                            CreateInstanceOfMatchedColumn(c1, c2);
                            break;
                        }

            // Exact name match, using the project's case-sensitivity setting.
            foreach (SqlColumn c1 in Table1.Columns)
                foreach (SqlColumn c2 in Table2.Columns)
                    if (!c2.Matched && CurrentProject.CaseOptedEqualNames(c1.Name, c2.Name))
                    {
                        CreateInstanceOfMatchedColumn(c1, c2);
                        break;
                    }

            // Similar name and identical type definition.
            foreach (SqlColumn c1 in Table1.Columns)
                if (!c1.Matched)
                    foreach (SqlColumn c2 in Table2.Columns)
                        if (!c2.Matched && NamesAreSimilar(c1.Name, c2.Name)
                                        && SelsaRen.Diff.Engine.Helper.ComparisonHelper.IsTypeDefsEqual(c1, c2))
                        {
                            CreateInstanceOfMatchedColumn(c1, c2);
                            break;
                        }

            // Looser than the previous pass: similar name and only compatible types.
            foreach (SqlColumn c1 in Table1.Columns)
                if (!c1.Matched)
                    foreach (SqlColumn c2 in Table2.Columns)
                        if (!c2.Matched && NamesAreSimilar(c1.Name, c2.Name)
                                        && SqlColumn.AreTypesCompatible(c1, c2, false))
                        {
                            CreateInstanceOfMatchedColumn(c1, c2);
                            break;
                        }


            // Falls back to position: same ColumnId and identical type definition, whatever the
            // names.
            foreach (SqlColumn c1 in Table1.Columns)
                if (!c1.Matched)
                    foreach (SqlColumn c2 in Table2.Columns)
                        if (!c2.Matched && (c1.ColumnId == c2.ColumnId)
                                        && SelsaRen.Diff.Engine.Helper.ComparisonHelper.IsTypeDefsEqual(c1, c2))
                        {
                            CreateInstanceOfMatchedColumn(c1, c2);
                            break;
                        }

            // ignore case...
            if (!CurrentProject.Options.IgnoreCaseInNames)
            {
                // The option is switched on only for this pass and switched back off afterwards.
                // The pass runs only when case was being respected, so it retries similar names
                // while ignoring case.
                CurrentProject.Options.IgnoreCaseInNames = true;

                foreach (SqlColumn c1 in Table1.Columns)
                    if (!c1.Matched)
                        foreach (SqlColumn c2 in Table2.Columns)
                            if (!c2.Matched && NamesAreSimilar(c1.Name, c2.Name)
                                            && SelsaRen.Diff.Engine.Helper.ComparisonHelper.IsTypeDefsEqual(c1, c2))
                            {
                                CreateInstanceOfMatchedColumn(c1, c2);
                                break;
                            }

                CurrentProject.Options.IgnoreCaseInNames = false;
            }

            // Leftover columns become single-sided entries, with null as the missing partner.
            foreach (SqlColumn c in Table1.Columns)
                if (!c.Matched)
                    CreateInstanceOfMatchedColumn(c, null);

            foreach (SqlColumn c in Table2.Columns)
                if (!c.Matched)
                    CreateInstanceOfMatchedColumn(null, c);

            // Ends up true only if every two-sided pair has names that are equal ordinally.
            // Pairing "Id" with "ID", for example, makes it false.
            columnsMatchedByDefault = true;
            foreach (MatchedColumns matchedColumns in MatchedColumns.Values)
                if (matchedColumns.InBoth && string.Compare(matchedColumns.Column1.Name, matchedColumns.Column2.Name, StringComparison.Ordinal) != 0)
                {
                    columnsMatchedByDefault = false;
                    break;
                }
        }

        /// <summary>
        /// Re-pairs the columns before the base comparison. After that, a Columns difference is
        /// cleared when every pair reports SimilarColumns and column order is ignored: with 4
        /// pairs, all 4 must be similar.
        /// </summary>
        public override bool Compare()
        {
            FreeMatchedColumns();
            MatchColumns();

            if (!base.Compare())
                return false;

            Compared = true;
            different = false;

            if (InBoth)
            {
                if (Diff.Get(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.Columns))
                {
                    int count = 0;

                    foreach (MatchedColumns match in MatchedColumns.Values)
                        if (match.SimilarColumns)
                            count++;

                    if (count == MatchedColumns.Count && CurrentProject.Options.IgnoreColumnOrders)
                        Diff.Set(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.Columns, false);
                }

                different = Diff.HasDifferences;
            }

            /*			--- no special differences for tables ---				*/

            return true;
        }

        /// <summary>
        /// When a pair with the same collection key is already stored, the new one is dropped and
        /// the earlier pair wins.
        /// </summary>
        private void CreateInstanceOfMatchedColumn(SqlColumn col1, SqlColumn col2)
        {
            MatchedColumns match = new MatchedColumns(this, col1, col2, CurrentProject);
            if (!MatchedColumns.ContainsKey(match.CollectionKey))
                MatchedColumns.Add(match.CollectionKey, match);
        }

        /// <summary>
        /// With AssociateSimilar on, the score from IndistinctMatching must reach
        /// DegreeOfSimilarity (the threshold counts as a match). Otherwise names must be equal
        /// under the project's case rules.
        /// </summary>
        private bool NamesAreSimilar(string name1, string name2)
        {
            if (CurrentProject.Options.AssociateSimilar)
            {
                int similarity = SimilarStrings.IndistinctMatching(name1, name2);
                return similarity >= CurrentProject.Options.DegreeOfSimilarity;
            }

            return CurrentProject.CaseOptedEqualNames(name1, name2);
        }
    }
}
