/*
 * Decides, for one compared table, whether its primary key, the foreign-key references that point
 * at its keys and indexes, and its full-text index must be dropped before the table change and
 * recreated after it. Output goes either to StreamWriter streams, to ScriptActionsList queues, or
 * to strings returned through out parameters. Each decision combines the table-level Diff flags,
 * the per-subobject matches held in MatchedColumns, MatchedUniques, MatchedIndexes and
 * MatchedReferences, and the checkIndexedConstraint test. Drops always go to a "before" target and
 * creations to an "after" target, so callers must emit the before output ahead of the table change
 * and the after output following it. The column helpers at the end feed the Check* predicates, and
 * project options such as IgnorePrimaryKeys and IgnoreFullTextIndexes turn whole parts off.
 */
using System;
using System.IO;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    public sealed partial class CatalogTable : CatalogObject
    {
        /// <summary>
        /// Handles one reference held by the destination table whose RefKeyId names a key of that
        /// table, writing its drop to before and its re-creation to after when that key is rebuilt.
        /// The primary key is tested first, then each unique, then each index, and the method
        /// returns at the first key whose destination Id equals RefKeyId, so a reference is
        /// scripted at most once. A reference that matches none of them writes nothing.
        /// </summary>
        private void ScriptReference(SqlReference reference, StreamWriter before, StreamWriter after)
        {
            SqlTable dstTable = TableDestination;
            SqlTable srcTable = TableSource;

            // Reference checks PK of destination table
            if (!CurrentProject.Options.IgnorePrimaryKeys && 
                (dstTable != null && dstTable.PrimaryKey != null && dstTable.PrimaryKey.Id == reference.RefKeyId))
            {
                // If reference is for dropped pk or pk is dropped
                if ((srcTable == null || srcTable.PrimaryKey == null) || (DiffPrimaryKeys || checkIndexedConstraint(dstTable.PrimaryKey)))
                {
                    // In SQL Server a key cannot be dropped while a foreign key still references
                    // it, so the reference is dropped whenever the primary key goes away or is
                    // rebuilt; a missing source table counts as a dropped key.
                    reference.ScriptDrop(before);
                }

                // If PKey exist in both database or pk isn't different
                if (srcTable != null && (srcTable.PrimaryKey != null))
                {
                    // if pkey is different or reference is different to pk refference is not ddropped only
                    if (DiffPrimaryKeys || checkIndexedConstraint(dstTable.PrimaryKey))
                    {
                        // The reference is recreated only if the source table holds a matching
                        // reference; the break stops a second create. For example, if the second
                        // of three source references matches, exactly one create is written.
                        foreach (SqlReference refs in srcTable.References)
                        {
                            if (reference.Matches(refs))
                            {
                                reference.ScriptCreate(after);
                                break;
                            }
                        }
                    }
                }
                // Returning here keeps the unique and index loops below from scripting the same
                // reference a second time.
                return;
            }

            // Reference checks index of destination table
             foreach (MatchedTablesSubobjects obj in this.MatchedUniques.Values)
            {
                if (obj.InDestination)
                {
                    SqlIndexedConstraint indexedConstraint = obj.SubObjDestination as SqlIndexedConstraint;
                    if (indexedConstraint != null && indexedConstraint.Id == reference.RefKeyId)
                    {
                        // The key is rebuilt when its match is marked Different or its columns
                        // changed, and a rebuilt key takes the reference down with it.
                        var refernceWillDrop = obj.Different || this.checkIndexedConstraint(indexedConstraint);

                        // A unique found only in the destination is being removed, so its
                        // reference is dropped even when nothing else differs; the create below
                        // needs the unique to exist in the source as well.
                        if (obj.InDestinationOnly || refernceWillDrop)
                        {
                            reference.ScriptDrop(before);
                        }

                        if (obj.InSource && refernceWillDrop)
                        {
                            reference.ScriptCreate(after);
                        }

                        return;
                    }
                }
            }
            // Plain indexes use the same drop/create rules and are reached only when no unique
            // constraint carried the referenced Id.
            foreach (MatchedTablesSubobjects obj in this.MatchedIndexes.Values)
            {
                if (obj.InDestination)
                {
                    SqlIndexedConstraint indexedConstraint = obj.SubObjDestination as SqlIndexedConstraint;
                    if (indexedConstraint != null && indexedConstraint.Id == reference.RefKeyId)
                    {
                        var refernceWillDrop = obj.Different || this.checkIndexedConstraint(indexedConstraint);

                        if (obj.InDestinationOnly || refernceWillDrop)
                        {
                            reference.ScriptDrop(before);
                        }

                        if (obj.InSource && refernceWillDrop)
                        {
                            reference.ScriptCreate(after);
                        }

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Sends every reference of the destination table through the ScriptActionsList overload. A
        /// table that exists only in the source has no references to drop, so the method returns at
        /// once.
        /// </summary>
        private void ScriptReferences(ScriptActionsList before, ScriptActionsList after)
        {
            SqlTable dstTable = TableDestination;
            if (dstTable == null)
                return;

            foreach (SqlReference reference in dstTable.References)
            {
                ScriptReference(reference, before, after);
            }
        }

        /// <summary>
        /// Returns true as soon as any column whose TypeOfChanging is not flagged TypeOfChange.None
        /// appears by name in the key's column list. With no such column, or an empty
        /// MatchedColumns, it returns false.
        /// </summary>
        private bool IsPrimaryKeyDifferentEnough(SqlPrimaryKey primaryKey)
        {
            foreach (MatchedColumns matchedColumns in MatchedColumns.Values)
            {
                if (!SqlHelper.CheckBit(matchedColumns.TypeOfChanging, TypeOfChange.None))
                {
                    SqlColumn sqlColumn = null;
                    // Both the source name and the destination name are tried, so a column whose
                    // name differs between the two sides is still caught on either side.
                    if (matchedColumns.InSource)
                    {
                        sqlColumn = matchedColumns.ColumnSource;
                        if (sqlColumn != null && primaryKey.Columns.Contains(sqlColumn.Name))
                            return true;
                    }

                    if (matchedColumns.InDestination)
                    {
                        sqlColumn = matchedColumns.ColumnDestination;
                        if (sqlColumn != null && primaryKey.Columns.Contains(sqlColumn.Name))
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Applies the same drop/create rules as the StreamWriter overload, but queues Drop and Add
        /// actions. The source counterpart is looked up through MatchedReferences so that the Add
        /// action scripts the source definition where one exists.
        /// </summary>
        private void ScriptReference(SqlReference destReference, ScriptActionsList before, ScriptActionsList after)
        {
            SqlReference srcReference = null;
            var mts = GetMatchedSubObjectBySqlSubObject(destReference, MatchedReferences, false);
            if (mts != null)
            {
                // When the match exists only in the destination, srcReference falls back to the
                // destination reference itself, and the Add actions below use it.
                if (mts.InSource)
                    srcReference = mts.SubObjSource as SqlReference;
                else srcReference = mts.SubObjDestination as SqlReference;
            }

            var dstTable = TableDestination;
            var srcTable = TableSource;

            // Reference checks PK of destination table
            if (!CurrentProject.Options.IgnorePrimaryKeys &&
                (dstTable != null && dstTable.PrimaryKey != null && dstTable.PrimaryKey.Id == destReference.RefKeyId) && (mts == null || mts.InDestination))
            {

                // If reference is for dropped pk or pk is dropped
                if ((srcTable == null || srcTable.PrimaryKey == null) || (DiffPrimaryKeys || checkIndexedConstraint(dstTable.PrimaryKey)))
                {
                    // The primary key branch above also requires the reference to be absent from
                    // MatchedReferences or present in the destination. The drop rule matches the
                    // stream overload: no source key, or the key differs or is flagged by
                    // checkIndexedConstraint.
                    before.AddScriptAction(this, destReference.Parent as SqlObject, destReference, ScriptActionType.Drop, false);
                }

                // If PKey exist in both database or pk isn't different
                if (srcTable != null && (srcTable.PrimaryKey != null))
                {
                    // if pkey is different or reference is different to pk refference is not ddropped only
                    if (DiffPrimaryKeys || checkIndexedConstraint(dstTable.PrimaryKey))
                    {
                        // Unlike the stream overload, the Add is queued whenever the key is
                        // rebuilt; it does not search the source table for a matching reference.
                        // It falls back to destReference when no source counterpart was found.
                        after.AddScriptAction(this, destReference.Parent as SqlObject, (srcReference != null) ? srcReference : destReference, ScriptActionType.Add, false);
                    }
                }

                return;
            }

            // Reference checks index of destination table
            foreach (MatchedTablesSubobjects obj in this.MatchedUniques.Values)
            {
                if (obj.InDestination)
                {
                    SqlIndexedConstraint indexedConstraint = obj.SubObjDestination as SqlIndexedConstraint;
                    if (indexedConstraint != null && indexedConstraint.Id == destReference.RefKeyId)
                    {
                        // A changed unique or changed key columns force a drop, and an Add follows
                        // only when the unique also exists in the source.
                        var refernceWillDrop = obj.Different || this.checkIndexedConstraint(indexedConstraint);
                        var refernceWillCreate = false;

                        if (obj.InDestinationOnly || refernceWillDrop)
                        {
                            before.AddScriptAction(this, destReference.Parent as SqlObject, destReference, ScriptActionType.Drop, false);
                        }
                        if ((obj.InSource && refernceWillDrop) ||
                            (!obj.InSource && refernceWillCreate))
                        {
                            after.AddScriptAction(this, destReference.Parent as SqlObject, (srcReference != null) ? srcReference : destReference, ScriptActionType.Add, false);
                        }

                        return;
                    }
                }
            }

            // Index-backed references follow the same pattern and are reached only when neither
            // the primary key nor any unique carried the referenced Id.
            foreach (MatchedTablesSubobjects obj in this.MatchedIndexes.Values)
            {
                if (obj.InDestination)
                {
                    SqlIndexedConstraint indexedConstraint = obj.SubObjDestination as SqlIndexedConstraint;
                    if (indexedConstraint != null && indexedConstraint.Id == destReference.RefKeyId)
                    {
                        var refernceWillDrop = obj.Different || this.checkIndexedConstraint(indexedConstraint);

                        if (obj.InDestinationOnly || refernceWillDrop)
                        {
                            before.AddScriptAction(this, destReference.Parent as SqlObject, destReference, ScriptActionType.Drop, false);
                        }

                        if (obj.InSource && refernceWillDrop)
                        {
                            after.AddScriptAction(this, destReference.Parent as SqlObject, (srcReference != null) ? srcReference : destReference, ScriptActionType.Add, false);
                        }

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the destination table has a primary key and the source table exists
        /// without one, or when the key differs or is flagged by checkIndexedConstraint. A null
        /// source table does not count as a dropped key by itself. A null destination table, or one
        /// with no key, yields false.
        /// </summary>
        private bool IsPrimaryKeyDropped(SqlTable ts, SqlTable td)
        {
            if (td != null && td.PrimaryKey != null)
            {
                if ((ts != null && ts.PrimaryKey == null) || (DiffPrimaryKeys || checkIndexedConstraint(td.PrimaryKey)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the destination primary key drop and reports whether it did. It writes nothing
        /// and returns false when primary keys are ignored or when the source formatter targets
        /// SqlAzure. TableSource must be non-null because its Formater is read before any null
        /// test.
        /// </summary>
        private bool DropPrimaryKey(StreamWriter script)
        {
            bool result = false;

            if (CurrentProject.Options.IgnorePrimaryKeys)
                return false; // ignore keys

            if (TableSource.Formater.Options.ScriptCompatibility == ScriptCompatibilityLevel.SqlAzure)
                return false;

            SqlTable dstTable = TableDestination;
            SqlTable srcTable = TableSource;

            // pkey is dropped or PKey is different
            if (dstTable != null && (dstTable.PrimaryKey != null))
            {
                // Example: the source table has no primary key and the destination has one, so the
                // drop is written and true is returned.
                if ((srcTable != null && srcTable.PrimaryKey == null) || (DiffPrimaryKeys || checkIndexedConstraint(dstTable.PrimaryKey)))
                {
                    dstTable.PrimaryKey.ScriptDrop(script);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Writes the source primary key's creation when the destination table exists without a
        /// key, or when the key differs or is flagged by checkIndexedConstraint. This runs after
        /// DropPrimaryKey, so a rebuilt key is dropped first and then created from the source
        /// definition.
        /// </summary>
        private void CreatePrimaryKey(StreamWriter script)
        {
            if (CurrentProject.Options.IgnorePrimaryKeys)
                return; // ignore keys

            SqlTable dstTable = TableDestination;
            SqlTable srcTable = TableSource;

            // script creation of pk if primarey key is different or new pkeyj is created or for drop and recreate option
            if (srcTable != null && (srcTable.PrimaryKey != null))
            {
                if ((dstTable != null && dstTable.PrimaryKey == null) || (DiffPrimaryKeys || checkIndexedConstraint(srcTable.PrimaryKey)))
                {
                    srcTable.PrimaryKey.ScriptCreate(script);
                }
            }
        }

        /// <summary>
        /// Builds the full-text index drop statement in memory and returns it through before. It
        /// stays an empty string when full-text indexes are ignored or no drop is needed.
        /// EnforceDrop makes the drop happen whenever the destination has an index.
        /// </summary>
        internal void DropFulltextIndexes(out string before, bool EnforceDrop)
        {
            before = "";
            if (CurrentProject.Options.IgnoreFullTextIndexes)
                return; // ignore full text indexes

            MemoryStream msBefore = new MemoryStream();
            StreamWriter spBefore = new StreamWriter(msBefore);

            bool perform = false;


            // Only Sql2005Table exposes FulltextIndex; any other table type, or a side the table
            // is missing from, leaves the variable null and so scripts nothing.
            Sql2005Table dest = InDestination ? TableDestination as Sql2005Table : null;
            Sql2005Table src = InSource ? TableSource as Sql2005Table : null;

            // For a changed table, a full recreate always drops the index; otherwise the full-text
            // difference flag or checkIndexedConstraint on the destination index decides. For an
            // unchanged table, perform is set when the table is only in the destination or is
            // Equal.
            if (Different)
            {
                if (NeedFullRecreate)
                    perform = true;
                else if (dest != null && dest.FulltextIndex != null)
                    perform = DiffFulltextIndexes || checkIndexedConstraint(dest.FulltextIndex);
            }
            else
            {
                if (InDestinationOnly || Equal)
                    perform = true;
            }

            if (dest != null && dest.FulltextIndex != null)
            {
                // if fulltext index is dif11ferent (or any defined drop options are true)  - drop it
                if (((src != null && (src.FulltextIndex == null)) || perform || EnforceDrop))
                {
                    dest.FulltextIndex.ScriptDrop(spBefore);
                }
            }

            // Flushing pushes the writer's buffered text into the MemoryStream, and rewinding to
            // the start lets MemoryStreamToString read it all; without both steps the string could
            // come back short or empty.
            spBefore.Flush();
            msBefore.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(msBefore, out before);
            // Closing the writer also closes the MemoryStream beneath it, after its contents have
            // already been copied into the string.
            spBefore.Close();
        }

        /// <summary>
        /// Mirrors DropFulltextIndexes for creation: it returns the source full-text index's create
        /// statement through after, or an empty string. enforceCreate forces the create whenever
        /// the source has an index.
        /// </summary>
        internal void CreateFulltextIndexes(out string after, bool enforceCreate)
        {
            after = "";
            if (CurrentProject.Options.IgnoreFullTextIndexes)
                return; // ignore full text indexes

            MemoryStream msAfter = new MemoryStream();
            StreamWriter spAfter = new StreamWriter(msAfter);

            bool perform = false;

            Sql2005Table dest = InDestination ? TableDestination as Sql2005Table : null;
            Sql2005Table src = InSource ? TableSource as Sql2005Table : null;

            // For a changed table, a full recreate always creates the index; otherwise the
            // full-text difference flag or checkIndexedConstraint on the source index decides. An
            // unchanged table creates it when it is only in the source or is Equal.
            if (Different)
            {
                if (NeedFullRecreate)
                    perform = true;
                else if (src != null && src.FulltextIndex != null)
                    perform = DiffFulltextIndexes || checkIndexedConstraint(src.FulltextIndex);
            }
            else
            {
                if (InSourceOnly || Equal)
                    perform = true;
            }

            // if fulltext index is new or is different
            if ((src != null) && src.FulltextIndex != null)
            {
                // script fulltext index creation if index in dst table is dropped, is different or enforceCreate flag is passed
                if ((dest != null && dest.FulltextIndex == null) || (perform || enforceCreate))
                {
                    // Azure targets get no create statement; a warning naming the index and table
                    // is recorded instead.
                    if (CurrentProject.SynchronizeCompatibilityLevel == ScriptCompatibilityLevel.SqlAzure
                        || CurrentProject.SynchronizeCompatibilityLevel == ScriptCompatibilityLevel.SqlAzureV12)
                    {
                        CurrentProject.Warnings.Add(WarningType.CannotSyncFulltextIndexToAzure,
                            src.FulltextIndex.Name, src.QualifiedName, src);
                    }
                    else
                    {
                        // Keeps the formatter's compatibility level so it can be restored after a
                        // lowered level is used below.
                        ScriptCompatibilityLevel levelFromDestinationServer = src.FulltextIndex.Formater.Options.ScriptCompatibility;

                        try
                        {
                            // When the destination server is at version 100 or above but the
                            // database runs at a lower level, the script is written for that
                            // level. For example, DbVersion 90 selects Sql2005, and 80 (or any
                            // other value under 100) selects Sql2000.
                            if ((this.CurrentProject.DestinationDatabase.ServerVersion >= 100) &&
                                (this.CurrentProject.DestinationDatabase.DbVersion < 100))
                            {
                                src.FulltextIndex.Formater.Options.ScriptCompatibility =
                                    (this.CurrentProject.DestinationDatabase.DbVersion == 90)
                                    ? ScriptCompatibilityLevel.Sql2005
                                    : ScriptCompatibilityLevel.Sql2000;
                            }

                            src.FulltextIndex.ScriptCreate(spAfter);
                        }
                        finally
                        {
                            // Runs in finally so the formatter's options are returned to their
                            // saved level even when ScriptCreate throws.
                            src.FulltextIndex.Formater.Options.ScriptCompatibility = levelFromDestinationServer;
                        }
                    }
                }
            }

            spAfter.Flush();
            msAfter.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(msAfter, out after);
            spAfter.Close();
        }

        // Check for not renamed in column list
        private bool HasChangedNotRenamedColumn(ColumnsCollection columns)
        {
            // Returns true when any column flagged with a change other than None or Rename is
            // found by name, through either its source or its destination side, in the given
            // collection. A renamed-only column returns false here.
            foreach (MatchedColumns matchedColumns in this.MatchedColumns.Values)
            {
                if (!SqlHelper.CheckBit(matchedColumns.TypeOfChanging, TypeOfChange.None)
                    && !SqlHelper.CheckBit(matchedColumns.TypeOfChanging, TypeOfChange.Rename)
                    && !SqlHelper.CheckBit(matchedColumns.TypeOfChanging, TypeOfChange.Rename))
                {
                    SqlColumn sqlColumn = null;
                    if (matchedColumns.InSource)
                    {
                        sqlColumn = matchedColumns.ColumnSource;
                        if (sqlColumn != null && columns.Contains(sqlColumn.Name))
                            return true;
                    }
                    if (matchedColumns.InDestination)
                    {
                        sqlColumn = matchedColumns.ColumnDestination;
                        if (sqlColumn != null && columns.Contains(sqlColumn.Name))
                            return true;
                    }
                }
            }
            return false;
        }

        #region Check methods

        /// <summary>
        /// Check difference code
        /// </summary>
        public bool DiffPrimaryKeys => Diff.Get(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.PrimaryKey);

        /// <summary>
        /// Check difference code
        /// </summary>
        public bool DiffFulltextIndexes => Diff.Get(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.FulltextIndex);

        /// <summary>
        /// Check difference code
        /// </summary>
        public bool DiffXmlIndexes => Diff.Get(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.XMLIndexes);

        /// <summary>
        /// Check difference code
        /// </summary>
        public bool DiffStatistics => Diff.Get(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.Statistics);

        /// <summary>
        /// Check difference code
        /// </summary>
        public bool DiffUniques => Diff.Get(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.Unique);

        /// <summary>
        /// Check difference code
        /// </summary>
        public bool DiffForeignKeys => Diff.Get(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.ForeignKeys);

        /// <summary>
        /// Check difference code
        /// </summary>
        public bool DiffChecks => Diff.Get(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.CheckConstraints);

        /// <summary>
        /// Check difference code
        /// </summary>
        public bool DiffDefaults => Diff.Get(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.DefaultConstraints);

        /// <summary>
        /// Check difference code
        /// </summary>
        public bool DiffIndexes => Diff.Get(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.Indexes);

        /// <summary>
        /// Check difference code
        /// </summary>
        public bool DiffBoundDefaults => Diff.Get(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.BoundDefaults);

        /// <summary>
        /// Check difference code
        /// </summary>
        public bool DiffBoundRules => Diff.Get(global::SelsaRen.Diff.Engine.Db.CatalogObjects.DiffCode.BoundRules);

        /// <summary>
        /// Test if extended property should be copied, test if referenced column/index/constraint (by property) is modified
        /// </summary>
        internal bool CheckExtendedProperty(SqlSubObject obj)
        {
            // obj must be an SqlExProperty, because prop is dereferenced without a null test.
            // Level2Type and Level2Name are compared case-insensitively, and only column, index
            // and constraint types can return true.
            SqlExProperty prop = obj as SqlExProperty;

            if (prop.Level2Type != null && prop.Level2Name != null)
            {
                if (string.Equals(prop.Level2Type.ToString(), "column", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (MatchedColumns mc in this.MatchedColumns.Values)
                    {
                        // A column counts only when it has both the Drop and Create bits, meaning
                        // it is rebuilt and loses its extended properties; the property name is
                        // matched against the destination column name.
                        if (mc.InDestination
                            && string.Equals(prop.Level2Name.ToString(), mc.ColumnDestination.Name, StringComparison.OrdinalIgnoreCase)
                            && SqlHelper.CheckBit(mc.TypeOfChanging, TypeOfChange.Drop)
                            && SqlHelper.CheckBit(mc.TypeOfChanging, TypeOfChange.Create))
                        {
                            return true; // exp. prop is for modified column
                        }

                    }
                }
                else if (string.Equals(prop.Level2Type.ToString(), "index", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (MatchedTablesSubobjects mc in this.MatchedIndexes.Values)
                    {
                        // Indexes are matched by their source name and count when they are new in
                        // the source or differ.
                        if (mc.InSource && mc.SubObjSource != null && string.Equals(prop.Level2Name.ToString(), mc.SubObjSource.Name, StringComparison.OrdinalIgnoreCase))
                        {
                            if (mc.InSourceOnly || mc.Different)
                                return true; // exp. prop is for modified index
                        }
                    }
                }
                else if (string.Equals(prop.Level2Type.ToString(), "constraint", StringComparison.OrdinalIgnoreCase))
                {
                    // Constraint properties are checked against check constraints first and then
                    // default constraints, using the same source-name and new-or-different rule.
                    foreach (MatchedTablesSubobjects mc in this.MatchedChecks.Values)
                    {
                        if (mc.InSource && mc.SubObjSource != null && string.Equals(prop.Level2Name.ToString(), mc.SubObjSource.Name, StringComparison.OrdinalIgnoreCase))
                        {
                            if (mc.InSourceOnly || mc.Different)
                                return true; // exp. prop is for modified index
                        }
                    }
                    foreach (MatchedTablesSubobjects mc in this.MatchedDefaults.Values)
                    {
                        if (mc.InSource && mc.SubObjSource != null && string.Equals(prop.Level2Name.ToString(), mc.SubObjSource.Name, StringComparison.OrdinalIgnoreCase))
                        {
                            if (mc.InSourceOnly || mc.Different)
                                return true; // exp. prop is for modified index
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Test if indexed constraint have to script drop or create because of insource/indestination column variant testing
        /// </summary>
        internal bool CheckIndexedConstraint(SqlSubObject obj)
        {
            // Flags an indexed constraint for drop and recreate when a non-renamed change touches
            // its key columns or, for 2005-style objects, its included columns. XML indexes and
            // spatial indexes are also flagged when the primary key is dropped.
            SqlIndexedConstraint c = obj as SqlIndexedConstraint;

            if (c != null)
            {
                // if reference column has changed - return true
                if (HasChangedNotRenamedColumn(c.Columns))
                    return true;
            }

            ISql2005IndexedConstraint needSpeciall = obj as ISql2005IndexedConstraint;
            if (needSpeciall != null)
            {
                // if reference column has changed - return true
                if (HasChangedNotRenamedColumn(needSpeciall.IncludedColumns))
                    return true;
            }
            if (obj is Sql2005XmlIndex && IsPrimaryKeyDropped(TableSource, TableDestination))
                return true; // primary key drop require primary xml index drop 
            Sql2008Index i2008 = obj as Sql2008Index;
            if (i2008 != null && i2008.IsSpatialIndex && IsPrimaryKeyDropped(TableSource, TableDestination))
                return true;// as above
            return false;
        }

        /// <summary>
        /// Returns true only for a SqlColumnConstraint whose column IsColumnForChange reports; any
        /// other object type yields false.
        /// </summary>
        internal bool CheckColumnConstraint(SqlSubObject obj)
        {
            SqlColumnConstraint cc = obj as SqlColumnConstraint;
            if (cc != null && IsColumnForChange(cc.ColumnName))
                return true;
            return false;
        }

        internal bool CheckDefaultConstraint(SqlSubObject obj)
        {
            SqlDefaultConstraint def = obj as SqlDefaultConstraint;
            if (def != null && IsColumnForChange(def.ColumnName))
            {
                // A default constraint marked IsReserved is never reported for rescripting, even
                // when its column changes.
                return !def.IsReserved;
            }
            return false;
        }

        /// <summary>
        /// Foreign keys and references are both tested on their own columns and on the columns they
        /// point to, so a change on either table side forces a drop and recreate.
        /// </summary>
        internal bool CheckReference(SqlSubObject obj)
        {
            SqlForeignKey fk = obj as SqlForeignKey;
            if (fk != null)
            {
                if (HasChangedNotRenamedColumn(fk.FKColumns) || HasChangedNotRenamedColumn(fk.RefColumns))
                    return true;
            }
            SqlReference srf = obj as SqlReference; // if refs to changed columns script drop/create for prevetn alter error 
            if (srf != null)
            {
                if (HasChangedNotRenamedColumn(srf.FKColumns) || HasChangedNotRenamedColumn(srf.RefColumns))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Bound defaults and rules are flagged only when IsColumnForChange reports their column;
        /// other object types return false.
        /// </summary>
        internal bool CheckBoundObject(SqlSubObject obj)
        {
            SqlBoundObject bd = obj as SqlBoundObject;
            if (bd != null)
            {
                if (IsColumnForChange(bd.ColumnName))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True as soon as a column present in both databases is an identity column in the source;
        /// with no such column the result is false. ColumnSource must be non-null for every column
        /// that InBoth reports.
        /// </summary>
        private bool NeedIdentityInsert
        {
            get
            {
                foreach (MatchedColumns columns in MatchedColumns.Values)
                {
                    if (columns.InBoth && columns.ColumnSource.IsIdentity)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Same test on the destination side: true when any column present in both databases is an
        /// identity column in the destination.
        /// </summary>
        private bool NeedIdentityInsertForDestination
        {
            get
            {
                foreach (MatchedColumns columns in MatchedColumns.Values)
                {
                    if (columns.InBoth && columns.ColumnDestination.IsIdentity)
                        return true;
                }
                return false;
            }
        }

        #endregion
    }
}
