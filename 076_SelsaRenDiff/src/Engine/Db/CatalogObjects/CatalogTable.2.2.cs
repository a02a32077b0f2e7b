/*
 * Decides, for one table pair, which members must be dropped, created or re-enabled during
 * synchronization, and produces the script text or queued actions for them. MatchMembers pairs the
 * source and destination sub-objects of each kind into per-kind hashtables of matched entries,
 * which the lookup helpers search. Full-text index and primary key decisions write into a
 * StreamWriter or an in-memory buffer. Constraints, references, foreign keys, checks and extended
 * properties are added as actions to a ScriptActionsList instead. Created and Droped flags on
 * matched entries record what has already been scripted, and CreateTablesMember skips entries
 * flagged Created.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.Diagnostics;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.Comments;
using System.Linq;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    /// <summary>
    /// Represents the table with all it's members (columns, constraints, triggers ...)
    /// and supports comparison and syncronization to another table
    /// </summary>
    public sealed partial class CatalogTable : CatalogObject
    {
        /// <summary>
        /// Builds the create script for the source table's full-text index into after. forceCreate
        /// is set when the table needs a full recreate, when DiffFulltextIndexes is set, or when
        /// checkIndexedConstraint returns true for the source index. It is also set when the table
        /// exists only in the source or is equal. The index is scripted when forceCreate or
        /// enforceCreate is set, or when the destination table has no full-text index.
        /// </summary>
        internal void CreateFulltextIndexes(out string after, bool enforceCreate)
        {
            // after is assigned before the early return so the out parameter always has a value;
            // an empty string means nothing is to be run.
            after = string.Empty;
            if (CurrentProject.Options.IgnoreFullTextIndexes)
                return;

            // The script is buffered in memory and turned into a string once writing is finished.
            MemoryStream fulltextIndexesScript = new MemoryStream();
            StreamWriter streamFulltextIndexesScript = new StreamWriter(fulltextIndexesScript);
            bool forceCreate = false;
            // The as casts give null for tables that are not Sql2005Table instances, and the code
            // below then never scripts a full-text index for them.
            Sql2005Table tableDestination = this.InDestination ? this.TableDestination as Sql2005Table : null;
            Sql2005Table tableSource = this.InSource ? this.TableSource as Sql2005Table : null;
            if (this.Different)
            {
                if (this.NeedFullRecreate)
                    forceCreate = true;
                else if ((tableSource != null) && (tableSource.FulltextIndex != null))
                {
                    // Only reached for a Different table that does not need a full recreate and
                    // whose source has a full-text index.
                    forceCreate = (this.DiffFulltextIndexes) || (checkIndexedConstraint(tableSource.FulltextIndex));
                }
            }
            else if (this.InSourceOnly || this.Equal)
            {
                // An equal or source-only table with a source full-text index therefore always
                // gets its create script.
                forceCreate = true;
            }

            if ((tableSource != null) && (tableSource.FulltextIndex != null))
            {
                // Example: a Different table with no full-text diff, checkIndexedConstraint false,
                // a destination index present and enforceCreate false leaves every condition
                // false, so nothing is written and after stays empty.
                if ((((tableDestination != null) && (tableDestination.FulltextIndex == null)) || forceCreate) || enforceCreate)
                {
                    // enforceCreate=true is set only when Fulltext Index must be recreated because it's dependent by recreated tables
                    // in that case we need to specify DestinationDatabase.ServerVersion
                    if (CurrentProject.SynchronizeCompatibilityLevel == ScriptCompatibilityLevel.SQLAzure2)
                    {
                        // cannot rebuild FTIndex if table is in Azure
                        CurrentProject.Warnings.Add(WarningType.CannotSyncFulltextIndexToAzure, tableSource.FulltextIndex.Name, tableSource.QualifiedName, tableSource);
                    }
                    else
                    {
                        // The compatibility level lives on the index's formatter options, so it is
                        // saved here and restored in finally. Otherwise the downgraded level would
                        // stay in effect for later scripts using the same options, even if
                        // ScriptCreate throws.
                        ScriptCompatibilityLevel prev = tableSource.FulltextIndex.Formater.Options.ScriptCompatibility;
                        try
                        {
                            // A destination server at version 100 or later hosting a database with
                            // DbVersion below 100 gets the older dialect. DbVersion 90 maps to
                            // Sql2005, and any other value below 100, such as 80, maps to Sql2000.
                            if ((CurrentProject.DestinationDatabase.ServerVersion >= 100) && (CurrentProject.DestinationDatabase.DbVersion<100))
                            {
                                tableSource.FulltextIndex.Formater.Options.ScriptCompatibility = 
                                    CurrentProject.DestinationDatabase.DbVersion == 90 ? 
                                    ScriptCompatibilityLevel.Sql2005 : ScriptCompatibilityLevel.Sql2000;
                            }
                            tableSource.FulltextIndex.ScriptCreate(streamFulltextIndexesScript);
                        }
                        finally
                        {
                            tableSource.FulltextIndex.Formater.Options.ScriptCompatibility = prev;
                        }
                    }
                }
            }

            // The writer must be flushed before rewinding, or text still held in its buffer would
            // be missing from the string.
            streamFulltextIndexesScript.Flush();
            fulltextIndexesScript.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(fulltextIndexesScript, out after);
            // Closing the writer also closes the underlying MemoryStream, which is no longer
            // needed once the string is extracted.
            streamFulltextIndexesScript.Close();
        }

        /// <summary>
        /// Mirror of CreateFulltextIndexes for the destination side: it scripts a drop of the
        /// destination full-text index into before. Here forceCreate means "force the drop". It is
        /// set for full recreates, for full-text diffs, or when checkIndexedConstraint returns true
        /// for the destination index. It is also set for equal or destination-only tables. Unlike
        /// the create path there is no Azure check and no compatibility switch.
        /// </summary>
        internal void DropFulltextIndexes(out string before, bool EnforceDrop)
        {
            before = string.Empty;
            if (CurrentProject.Options.IgnoreFullTextIndexes)
                return;

            MemoryStream fulltextIndexesScript = new MemoryStream();
            StreamWriter streamFulltextIndexesScript = new StreamWriter(fulltextIndexesScript);
            bool forceCreate = false;
            Sql2005Table tableDestination = this.InDestination ? this.TableDestination as Sql2005Table : null;
            Sql2005Table tableSource = this.InSource ? this.TableSource as Sql2005Table : null;
            if (this.Different)
            {
                if (this.NeedFullRecreate)
                    forceCreate = true;
                else if ((tableDestination != null) && (tableDestination.FulltextIndex != null))
                {
                    forceCreate = (this.DiffFulltextIndexes) || (checkIndexedConstraint(tableDestination.FulltextIndex));
                }
            }
            else if (this.InDestinationOnly || this.Equal)
            {
                forceCreate = true;
            }

            if ((tableDestination != null) && (tableDestination.FulltextIndex != null))
            {
                // Example: a table present only in the destination has a null tableSource, but
                // forceCreate is true, so its index is dropped.
                if ((((tableSource != null) && (tableSource.FulltextIndex == null)) || forceCreate) || EnforceDrop)
                {
                    tableDestination.FulltextIndex.ScriptDrop(streamFulltextIndexesScript);
                }
            }

            streamFulltextIndexesScript.Flush();
            fulltextIndexesScript.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(fulltextIndexesScript, out before);
            streamFulltextIndexesScript.Close();
        }

        /// <summary>
        /// Empties the eleven table-specific matched collections after the base class clears its
        /// own, so the next matching pass starts from nothing.
        /// </summary>
        internal override void FreeMatchedMembers()
        {
            base.FreeMatchedMembers();
            this.MatchedUniques.Clear();
            this.MatchedForeignKeys.Clear();
            this.MatchedReferences.Clear();
            this.MatchedChecks.Clear();
            this.MatchedDefaults.Clear();
            this.MatchedIndexes.Clear();
            this.MatchedBoundRules.Clear();
            this.MatchedBoundDefaults.Clear();
            this.MatchedXmlIndexes.Clear();
            this.MatchedStatistics.Clear();
            this.MatchedExProperties.Clear();
        }

        /// <summary>
        /// Linear search of MatchedColumns for the entry whose chosen side (source or destination)
        /// has the same Key as objToFind. Entries that lack that side are skipped. The first hit is
        /// returned, or null when none matches.
        /// </summary>
        internal MatchedColumns GetMatchedColumnBySqlSubObject(SqlSubObject objToFind, bool inSource)
        {
            foreach (MatchedColumns m in this.MatchedColumns.Values)
            {
                SqlSubObject s = inSource ? (m.InSource ? m.SubObjSource : null) : (m.InDestination ? m.SubObjDestination : null);
                if (s == null)
                    continue;
                if (s.Key == objToFind.Key)
                    return m;
            }
            return null;
        }

        /// <summary>
        /// Same search over any matched hashtable, used for constraints and other sub-objects. The
        /// assert is only evaluated in debug builds.
        /// </summary>
        internal static MatchedTablesSubobjects GetMatchedSubObjectBySqlSubObject(SqlSubObject objToFind, Hashtable collection, bool inSource)
        {
            Debug.Assert((objToFind != null) && (collection != null));
            foreach (MatchedTablesSubobjects mco in collection.Values)
            {
                SqlSubObject sub = inSource ? (mco.InSource ? mco.SubObjSource : null) : (mco.InDestination ? mco.SubObjDestination : null);
                if (sub == null)
                    continue;
                if (sub.Key == objToFind.Key)
                    return mco;
            }
            return null;
        }

        /// <summary>
        /// Resolves a member class name to the matching collection of a table. The lookup is used
        /// only when the base class returns null. Names are compared exactly and case-sensitively.
        /// An unknown name, or an obj that is not a SqlTable, yields null.
        /// </summary>
        internal override SubObjectsCollection GetMembersCollectionByClassName(string name, SqlObject obj)
        {
            SubObjectsCollection soc = base.GetMembersCollectionByClassName(name, obj);
            if (soc == null)
            {
                SqlTable t = obj as SqlTable;
                if (t != null)
                {
                    if (name == "Permission")
                        soc = t.Permissions;
                    else if (name == "Index")
                        soc = t.Indexes;
                    else if (name == "Unique")
                        soc = t.Uniques;
                    else if (name == "Check Constraint")
                        soc = t.Checks;
                    else if (name == "Default Constraint")
                        soc = t.Defaults;
                    else if (name == "Bound Default")
                        soc = t.BoundDefaults;
                    else if (name == "Bound Rule")
                        soc = t.BoundRules;
                    else if (name == "Foreign Key")
                        soc = t.ForeignKeys;
                    else if (name == "Reference")
                        soc = t.References;
                    else if (name == "Extended Property")
                        soc = t.ExProperties;
                    else if (name == "Statistics")
                        soc = t.Statistics;
                    else if (name == "Primary Key")
                        soc = t.PrimaryKeys;
                    else if (name == "Xml Index")
                    {
                        // Xml indexes exist only on Sql2005Table objects; for other table types
                        // soc stays null.
                        Sql2005Table st = obj as Sql2005Table;
                        if (st != null)
                        {
                            soc = st.XmlIndexes;
                        }
                    }
                }
            }
            return soc;
        }

        /// <summary>
        /// Reports whether a table uses a non-default filegroup for its data or, unless it is a
        /// FileTable, for its image data. "primary" is compared case-insensitively. Example:
        /// FileGroupName "PRIMARY" and FileGroupImageName "blobs" give true for an ordinary table
        /// but false for a FileTable.
        /// </summary>
        internal static bool HasFilegroup(SqlTable table)
        {
            if (!string.IsNullOrEmpty(table.FileGroupName) && string.Compare(table.FileGroupName, "primary", true) != 0)
                return true;
            Sql2012Table sql2012 = table as Sql2012Table;
            // For tables that are not Sql2012Table the null-conditional yields null, and ?? treats
            // them as non-FileTables, so their image filegroup is checked.
            if (!(sql2012?.IsFileTable ?? false))
            {
                if (!string.IsNullOrEmpty(table.FileGroupImageName) && string.Compare(table.FileGroupImageName, "primary", true) != 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the pairing at most once until MatchedMembers is reset. Each MatchTablesMembers
        /// call pairs one member kind using its own equality delegate from ComparisonHelper. The
        /// class-name strings are the same ones GetMembersCollectionByClassName recognizes.
        /// </summary>
        internal override void MatchMembers()
        {
            if (MatchedMembers)
                return;
            base.FreeMatchedMembers();
            FreeMatchedMembers();
            base.MatchMembers();
            MatchTablesMembers(this.MatchedUniques, "Unique", new DelegateOnCompareSubObjects(ComparisonHelper.IsUniquesEqual));
            MatchTablesMembers(this.MatchedForeignKeys, "Foreign Key", new DelegateOnCompareSubObjects(ComparisonHelper.IsForeignKeysEqual));
            MatchTablesMembers(this.MatchedReferences, "Reference", new DelegateOnCompareSubObjects(ComparisonHelper.IsReferencesEqual));
            MatchTablesMembers(this.MatchedChecks, "Check Constraint", new DelegateOnCompareSubObjects(ComparisonHelper.IsCheckConstraintsEqual));
            MatchTablesMembers(this.MatchedDefaults, "Default Constraint", new DelegateOnCompareSubObjects(ComparisonHelper.IsDefaultConstraintsEqual));
            MatchTablesMembers(this.MatchedIndexes, "Index", new DelegateOnCompareSubObjects(ComparisonHelper.IsIndexesEqual));
            MatchTablesMembers(this.MatchedBoundRules, "Bound Rule", new DelegateOnCompareSubObjects(ComparisonHelper.IsBoundRulesEqual));
            MatchTablesMembers(this.MatchedBoundDefaults, "Bound Default", new DelegateOnCompareSubObjects(ComparisonHelper.IsBoundDefaultsEqual));
            MatchTablesMembers(this.MatchedXmlIndexes, "Xml Index", new DelegateOnCompareSubObjects(ComparisonHelper.Is2005XmlIndexesEqual));
            MatchTablesMembers(this.MatchedStatistics, "Statistics", new DelegateOnCompareSubObjects(ComparisonHelper.IsStatisticsEqual));
            MatchTablesMembers(this.MatchedExProperties, "Extended Property", new DelegateOnCompareSubObjects(ComparisonHelper.IsExPropertiesEqual));
            // The flag is set only after every kind is matched, so an exception midway leaves it
            // false and the next call matches again.
            MatchedMembers = true;
        }

        /// <summary>
        /// Returns the create script for a constraint, after making sure members are matched. For
        /// check and default constraints it marks the matched entry Created, so CreateTablesMember
        /// will not script the same constraint a second time. Other kinds are scripted but not
        /// flagged.
        /// </summary>
        internal string ScriptCreateConstraint(SqlSubObject c)
        {
            MatchMembers();
            string s;
            c.ScriptCreate(out s);

            if (c is SqlCheckConstraint)
            {
                // The lookup compares against the source side of each match, because the
                // constraint being created comes from the source table.
                MatchedTablesSubobjects mts = GetMatchedSubObjectBySqlSubObject(c, this.MatchedChecks, true);
                if (mts != null)
                    mts.Created = true;
            }
            else if (c is SqlDefaultConstraint)
            {
                MatchedTablesSubobjects mts = GetMatchedSubObjectBySqlSubObject(c, this.MatchedDefaults, true);
                if (mts != null)
                    mts.Created = true;
            }
            return s;
        }

        /// <summary>
        /// Returns the drop script for a constraint and marks matching check or default entries
        /// Droped. The lookup passes inSource true, so only constraints whose Key matches a
        /// source-side entry get flagged.
        /// </summary>
        internal string ScriptDropConstraint(SqlSubObject c)
        {
            MatchMembers();
            string s;
            c.ScriptDrop(out s);
            if (c is SqlCheckConstraint)
            {
                MatchedTablesSubobjects mts = GetMatchedSubObjectBySqlSubObject(c, this.MatchedChecks, true);
                if (mts != null)
                    mts.Droped = true;
            }
            else if (c is SqlDefaultConstraint)
            {
                MatchedTablesSubobjects mts = GetMatchedSubObjectBySqlSubObject(c, this.MatchedDefaults, true);
                if (mts != null)
                    mts.Droped = true;
            }
            return s;
        }

        /// <summary>
        /// True when some source column is plain (not computed, not identity), NOT NULL, and new or
        /// nullable in the destination, and has a bound default with a non-blank body. Such a
        /// column needs its default to fill existing rows. Example: adding a NOT NULL column with a
        /// bound default of 0 returns true.
        /// </summary>
        private bool BoundDefaultNotNullColumnIsAdded()
        {
            foreach (MatchedColumns c in this.MatchedColumns.Values)
            {
                if (c.InSource)
                {
                    if (c.ColumnSource != null)
                    {
                        if ((!c.ColumnSource.IsComputed) && (!c.ColumnSource.IsNullable) && !c.ColumnSource.IsIdentity)
                        {
                            // !InBoth short-circuits, so ColumnDestination is only read when the
                            // column exists on both sides.
                            if ((!c.InBoth) || c.ColumnDestination.IsNullable)
                            {
                                var defObj = c.ColumnSource.Default as SqlDefault;
                                if (defObj != null)
                                {
                                    // Bound defaults count unless they are ignored; IgnoreOptions
                                    // overrides the ignore flag.
                                    if ((!c.ColumnSource.Formater.Options.IgnoreBoundDefaults) || (c.ColumnSource.Formater.Options.IgnoreOptions))
                                    {
                                        // A body made only of whitespace trims to length zero and
                                        // does not count.
                                        if (defObj.Body.Body.Trim().Length > 0)
                                            return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Removes default constraints whose Body is null or empty from the given table. The keys
        /// are gathered first so the collection is not changed while its keys are being enumerated.
        /// A null table is left alone.
        /// </summary>
        private void ClearBrokenDefaults(SqlTable obj)
        {
            if (obj != null)
            {
                List<string> tobeRemove = new List<string>();
                foreach (string s in obj.Defaults.AsIDictionary.Keys)
                {
                    SqlDefaultConstraint dc = obj.Defaults[s] as SqlDefaultConstraint;
                    if (dc != null)
                    {
                        if (string.IsNullOrEmpty(dc.Body))
                            tobeRemove.Add(s);
                    }
                }
                foreach (string s in tobeRemove)
                {
                    obj.Defaults.Remove(s);
                }
            }
        }

        /// <summary>
        /// Queues a create action for every source check constraint except those already in
        /// createdSqlConstraints. The two are compared with ==, and each check is scanned against
        /// the whole list.
        /// </summary>
        private void CreateChecks(ScriptActionsList createFK)
        {
            if (!InSource)
                return;

            foreach (SqlCheckConstraint item in this.TableSource.Checks)
            {
                bool canBeAdded = true;
                foreach (SqlSubObject item2 in createdSqlConstraints)
                {
                    if (item == item2)
                    {
                        canBeAdded = false;
                        break;
                    }
                }

                if (canBeAdded)
                    createFK.AddScriptAction(this, this.TableSource, item, ScriptActionType.CreateObject, true);
            }
        }

        /// <summary>
        /// Queues creation of every extended property of the source table; a table absent from the
        /// source queues nothing.
        /// </summary>
        private void CreateExProperties(ScriptActionsList createFK)
        {
            if (!InSource)
                return;
            foreach (SqlExProperty item in TableSource.ExProperties)
                createFK.AddScriptAction(this, this.TableSource, item, ScriptActionType.CreateObject, true);
        }

        /// <summary>
        /// Queues creation of every foreign key defined on the source table, without filtering.
        /// </summary>
        private void CreateForeignKeys(ScriptActionsList createFK)
        {
            if (!InSource)
                return;
            foreach (SqlForeignKey item in TableSource.ForeignKeys)
            {
                createFK.AddScriptAction(this, this.TableSource, item, ScriptActionType.CreateObject, true);
            }
        }

        /// <summary>
        /// Adds a column pairing only when its CollectionKey is new; on a duplicate the existing
        /// pairing is kept and the new one is discarded.
        /// </summary>
        private void CreateInstanceOfMatchedColumn(SqlColumn col1, SqlColumn col2)
        {
            MatchedColumns m = new MatchedColumns(this, col1, col2, CurrentProject);
            if (!this.MatchedColumns.ContainsKey(m.CollectionKey))
                this.MatchedColumns.Add(m.CollectionKey, m);
        }

        /// <summary>
        /// Writes the source primary key's create script when the destination table has no primary
        /// key, when DiffPrimaryKeys is set, or when checkIndexedConstraint returns true. For a
        /// source-only table tDest is null, so only the last two conditions can trigger it.
        /// </summary>
        private void CreatePrimaryKey(StreamWriter script)
        {
            if (CurrentProject.Options.IgnorePrimaryKeys)
                return;
            SqlTable tDest = this.TableDestination;
            SqlTable tSrc = this.TableSource;

            if (tSrc != null)
            {
                if (tSrc.PrimaryKey != null)
                {
                    if (((tDest != null) && (tDest.PrimaryKey == null)) || (this.DiffPrimaryKeys) || (checkIndexedConstraint(tSrc.PrimaryKey)))
                    {
                        tSrc.PrimaryKey.ScriptCreate(script);
                    }
                }
            }
        }

        /// <summary>
        /// Recreates incoming references, meaning foreign keys on other tables that point at this
        /// one. It also recreates the extended properties of those foreign keys.
        /// </summary>
        private void CreateReferences(ScriptActionsList createFK)
        {
            if (!InSource)
                return;
            foreach (SqlReference item in this.TableSource.References)
            {
                CatalogObject CO = GetObjectBySqlObject(item.FKTable as SqlObject, true);
                if (CO != null)
                {
                    // Equivalent to IncludeInSyncScript || !InSourceOnly. Example: an excluded
                    // referencing table that exists only in the source is skipped, since that
                    // table is not created.
                    if (CO.IncludeInSyncScript || ((!CO.IncludeInSyncScript) && (!CO.InSourceOnly)))
                    {
                        // Earlier actions for the same reference are removed first, so it ends up
                        // queued exactly once.
                        createFK.RemoveActionsByObject(item);
                        createFK.AddScriptAction(this, this.TableSource, item, ScriptActionType.CreateObject, false);

                        // The reference's Id is used to look up the foreign key on the referencing
                        // table through ForeignKeysById, so both objects are taken to share that
                        // Id.
                        int fkId = item.Id;
                        SqlTable fkTable = item.FKTable as SqlTable;

                        if (fkTable != null)
                            if (fkTable.ForeignKeysById.Contains(fkId))
                            {
                                SqlForeignKey fk = fkTable.ForeignKeysById[fkId] as SqlForeignKey;
                                if (fk != null)
                                    if (fk.ExProperties.Count > 0)
                                    {
                                        foreach (SqlExProperty item2 in fk.ExProperties)
                                            createFK.AddScriptAction(this, fkTable, item2, ScriptActionType.CreateObject, false);
                                    }
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Scripts a column's bound default or rule when it is unchanged between source and
        /// destination and not yet Created. Reserved objects are skipped. Entries go into a
        /// SortedList so output order follows the sort keys. SortedList.Add throws on a duplicate
        /// key.
        /// </summary>
        private void CreateTablesMember(bool OptedFilterVal, SqlColumn forObject, Hashtable Collection, StreamWriter script)
        {
            if (OptedFilterVal)
                return;
            SortedList sl = new SortedList(Collection.Count);

            foreach (MatchedTablesSubobjects mco in Collection.Values)
            {
                if (!mco.InSource)
                    continue;
                if (mco.Created)
                    continue;

                SqlBoundDefault boundDef = null;
                try
                {
                    // Any exception from these lookups is swallowed and leaves the variable null,
                    // so the matching test below simply fails.
                    boundDef = this.TableSource.BoundDefaultsById[forObject.DefaultId] as SqlBoundDefault;
                }
                catch
                {
                }

                SqlBoundRule boundRule = null;
                try
                {
                    boundRule = this.TableSource.BoundRulesById[forObject.RuleId] as SqlBoundRule;
                }
                catch
                {
                }

                SqlSubObject o = mco.SubObjSource;
                IReserved comm = o as IReserved;
                if (mco.Equal)
                {
                    if (((boundRule != null) && (boundRule.Key == o.Key)) || ((boundDef != null) && (boundDef.Key == o.Key)))
                    {
                        if ((comm == null) || (!comm.Reserved))
                        {
                            if (o is SqlIndex)
                                sl.Add(-1 * (o as SqlIndex).Id, o);
                            else
                                sl.Add(mco.CollectionKey, o);
                            if (o is SqlIndex)
                                WarningDetector.DetectWarningsIndex(o as SqlIndex, null,  this);
                        }
                    }
                }
            }
            foreach (object k in sl.Keys)
            {
                SqlSubObject so = sl[k] as SqlSubObject;
                if (so != null)
                {
                    so.ScriptCreate(script);
                }
            }
        }

        /// <summary>
        /// Writes create scripts for source members that are source-only, different, or flagged by
        /// additionalDiffCheck, and not yet Created or Reserved. Indexes are keyed by their Id, so
        /// they are scripted in ascending Id order.
        /// </summary>
        private void CreateTablesMember(CatalogTable.DelegateAdditionalDiffCheck additionalDiffCheck, bool OptedFilterVal, Hashtable Collection, StreamWriter script)
        {
            if (OptedFilterVal)
                return;
            SortedList sl = new SortedList(Collection.Count);

            foreach (MatchedTablesSubobjects mco in Collection.Values)
            {
                if (!mco.InSource)
                    continue;
                if (mco.Created)
                    continue;
                SqlSubObject o = mco.SubObjSource;
                IReserved comm = o as IReserved;

                if ((mco.InSourceOnly) || (mco.Different) || ((additionalDiffCheck != null) && (additionalDiffCheck(o))))
                {
                    if ((comm == null) || (!comm.Reserved))
                    {
                        if (o is SqlIndex)
                            sl.Add((o as SqlIndex).Id, o);
                        else
                            sl.Add(mco.CollectionKey, o);
                        if (o is SqlIndex)
                            WarningDetector.DetectWarningsIndex(o as SqlIndex, null,  this);
                    }
                }
            }

            foreach (object k in sl.Keys)
            {
                SqlSubObject so = sl[k] as SqlSubObject;
                if (so != null)
                    so.ScriptCreate(script);
            }
        }

        /// <summary>
        /// Same selection as the StreamWriter overload, but queues actions in after instead of
        /// writing text. A member whose only difference is its enabled state gets an EnableObject
        /// action instead of a recreate. The Reserved check applies only to the create branch.
        /// </summary>
        private void CreateTablesMember(CatalogTable.DelegateAdditionalDiffCheck additionalDiffCheck, bool OptedFilterVal, Hashtable Collection, ScriptActionsList after)
        {
            if (OptedFilterVal)
                return;

            foreach (MatchedTablesSubobjects mco in Collection.Values)
            {
                if (!mco.InSource)
                    continue;
                if (mco.Created)
                    continue;
                SqlSubObject o = mco.SubObjSource;
                IReserved comm = o as IReserved;

                if ((mco.InSourceOnly) || (mco.Different) || ((additionalDiffCheck != null) && (additionalDiffCheck(o))))
                {
                    if (DiffsOnlyInDisabledState(mco))
                    {
                        after.AddScriptAction(this, o.Parent as SqlObject, o, ScriptActionType.EnableObject, true);
                    }
                    else
                    {
                        if ((comm == null) || (!comm.Reserved))
                            after.AddScriptAction(this, o.Parent as SqlObject, o, ScriptActionType.CreateObject, true);
                    }
                }
            }
        }

        /// <summary>
        /// True only for check constraints and foreign keys that exist on both sides and whose sole
        /// difference is the enabled state. Equal is read twice: once normally and once with
        /// IgnoreEnabledState forced on the source formatter. This relies on Equal being recomputed
        /// on every read. Example: a foreign key identical apart from being disabled is unequal
        /// first and equal second, so true is returned.
        /// </summary>
        private bool DiffsOnlyInDisabledState(MatchedTablesSubobjects objMatched)
        {
            if (CurrentProject.Options.IgnoreEnabledState)
                return false;
            if (objMatched.InBoth && objMatched.Different) // if is in both but not equel
            {
                if ((objMatched.SubObjSource.ObjectClassName != "Check Constraint") 
                    && (objMatched.SubObjSource.ObjectClassName != "Foreign Key"))
                    return false;

                bool diffWithChecksEnabled = !objMatched.Equal;
                bool ignoreEnabledStateCheck = objMatched.SubObjSource.Formater.Options.IgnoreEnabledState;
                objMatched.SubObjSource.Formater.Options.IgnoreEnabledState = true; // will force these 2 objs to be equal without checks for the SqlEnabled property
                bool diffWithEnabledChecksIgnored = !objMatched.Equal;
                // The caller's setting is restored straight away so later comparisons see the
                // original option.
                objMatched.SubObjSource.Formater.Options.IgnoreEnabledState = ignoreEnabledStateCheck;
                if (diffWithChecksEnabled && (!diffWithEnabledChecksIgnored))
                {
                    // in tis case it means that the only differences between these 2 objs are in disabled state
                    // so, we need to remove the diff for this in action list
                    return true;
                }
            }
            return false;
        }

        private void DisableChangeTracking(StreamWriter scriptAfter, Sql2008Table tDest2008)
        {
            // The existence test against sys.change_tracking_tables keeps the ALTER from failing
            // on a table without change tracking. Quotes are doubled so a name containing ' stays
            // inside the string literal.
            scriptAfter.Write($"if (EXISTS(select * from sys.change_tracking_tables where object_id=OBJECT_ID('{tDest2008.QualifiedName.Replace("'", "''")}'))){tDest2008.Formater.Cr}");
            scriptAfter.Write($"{tDest2008.Formater.Tab}ALTER TABLE {tDest2008.QualifiedName} DISABLE CHANGE_TRACKING");
            scriptAfter.Write(tDest2008.Formater.Delimiter);
            // Records a summary line for the change under the ChangeObjectPermission action type.
            CurrentProject.Summaries.Add(string.Format(CultureInfo.InvariantCulture, Properties.GuiStrings.SummaryDisableChangeTrackingFor, tDest2008.QualifiedName), ScriptActionType.ChangeObjectPermission, tDest2008);
        }

        private void DisableHistory(StreamWriter script, SqlTable t)
        {
            // Writes the statement that turns system versioning off for the table, followed by the
            // formatter's delimiter.
            script.Write("ALTER TABLE {0} SET (SYSTEM_VERSIONING = OFF)", t.QualifiedName);
            script.Write(t.Formater.Delimiter);
        }

        /// <summary>
        /// Queues a drop of every destination check constraint without filtering; nothing happens
        /// for a table absent from the destination.
        /// </summary>
        private void DropAllChecks(ScriptActionsList dropFK)
        {
            if (!InDestination)
                return;

            foreach (SqlCheckConstraint item in this.TableDestination.Checks)
            {
                dropFK.AddScriptAction(this, this.TableDestination, item, ScriptActionType.DropObject, false);
            }
        }

        /// <summary>
        /// Unlike DropDependentForeignKeys, queues a drop of every destination foreign key without
        /// looking at the referenced table.
        /// </summary>
        private void DropAllForeignKeys(ScriptActionsList dropFK)
        {
            if (!InDestination)
                return;

            foreach (SqlForeignKey item in this.TableDestination.ForeignKeys)
            {
                dropFK.AddScriptAction(this, this.TableDestination, item, ScriptActionType.DropObject, false);
            }
        }

        /// <summary>
        /// Drops only destination foreign keys whose referenced table is another compared table.
        /// That table must be included in the sync, unequal, or flagged EnforceDrop.
        /// Self-references, and references to tables not found in the catalog, are skipped.
        /// </summary>
        private void DropDependentForeignKeys(ScriptActionsList dropFK)
        {

            if (!InDestination)
                return;
            foreach (SqlForeignKey item in this.TableDestination.ForeignKeys)
            {
                CatalogTable fkTable = GetObjectBySqlObject(item.RefTable, false) as CatalogTable;
                if (fkTable != null && fkTable != this && fkTable.Compared)
                {
                    if (fkTable.IncludeInSyncScript || !fkTable.Equal || fkTable.EnforceDrop)
                        dropFK.AddScriptAction(this, this.TableDestination, item, ScriptActionType.DropObject, false);

                }
            }
        }

        /// <summary>
        /// Queues a drop of every extended property of the destination table.
        /// </summary>
        private void DropExProperties(ScriptActionsList dropFK)
        {
            if (!InDestination)
                return;

            foreach (SqlExProperty item in TableDestination.ExProperties)
                dropFK.AddScriptAction(this, this.TableDestination, item, ScriptActionType.DropObject, false);

        }

        /// <summary>
        /// Writes the destination primary key's drop script under the same conditions
        /// CreatePrimaryKey uses, and returns whether a drop was written. TableSource is read
        /// before any null check, so callers need a source table. The SQLAzure2 source
        /// compatibility level suppresses the drop entirely.
        /// </summary>
        private bool DropPrimaryKey(StreamWriter script)
        {
            bool result = false;
            if (CurrentProject.Options.IgnorePrimaryKeys)
                return false;
            if (TableSource.Formater.Options.ScriptCompatibility == ScriptCompatibilityLevel.SQLAzure2)
                return false;

            SqlTable tDest = this.TableDestination;
            SqlTable tSrc = this.TableSource;

            if (tDest != null)
            {
                if (tDest.PrimaryKey != null)
                {
                    if (((tSrc != null) && (tSrc.PrimaryKey == null)) || (this.DiffPrimaryKeys) || (checkIndexedConstraint(tDest.PrimaryKey)))
                    {
                        tDest.PrimaryKey.ScriptDrop(script);
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Queues a drop of every reference on the destination table, that is, foreign keys on
        /// other tables pointing here.
        /// </summary>
        private void DropReferences(ScriptActionsList dropFK)
        {
            if (!InDestination)
                return;

            foreach (SqlReference item in TableDestination.References)
            {
                dropFK.AddScriptAction(this, this.TableDestination, item, ScriptActionType.DropObject, false);
            }
        }
    }
}
