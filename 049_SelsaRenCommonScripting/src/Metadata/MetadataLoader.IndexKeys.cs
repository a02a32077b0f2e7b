/*
 * Reads SQL Server catalog result sets from m_metadataSource one row at a time and attaches what
 * each row describes to table, view and other objects already held by m_scripting. The rows
 * describe index key and included columns, partition columns, foreign keys and their mirrored
 * references, statistics, asymmetric and symmetric keys, and indexes, primary keys and unique
 * constraints. Every method first checks the load options and returns early when the objects it
 * feeds are not being loaded. It then starts a progress range, polls cancellation and advances
 * progress on each row, traces and rethrows any failure, and closes the reader in a finally block.
 * Rows are matched to parents by object id, so a row whose parent, column or index is not already
 * loaded is skipped rather than reported.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting.Properties;

namespace SelsaRen.Common.Scripting.Metadata
{
    public partial class MetadataLoader
    {
        /// <summary>
        /// Each IndexesKeys row gives, by position: parent object id (0), index id (1), column id
        /// (2), key ordinal (3), descending flag (4), partition ordinal (5), included flag (6) and,
        /// for included columns, an included-column id (7). One Sql2005IndexColumn is built per row
        /// and attached to the matching index on a table or view. If the parent, the column or the
        /// index cannot be resolved, the row is dropped without error. Indexes must already be on
        /// their parents, because they are found by id.
        /// </summary>
        internal void ReloadIndexKeys2005()
        {
            // Because && binds tighter than ||, LightLoadingWithoutScript on its own is enough to
            // return. Otherwise the method runs if at least one of tables, views or data types is
            // being loaded.
            if(!FormatProvider.Options.LoadTables && !FormatProvider.Options.LoadViews
                && !FormatProvider.Options.Load[SqlObjClass.DataType] || FormatProvider.Options.LightLoadingWithoutScript)
            {
                return;
            }
            
            InitProgress(Resources.RELOADINDEXKEYS, 1, 50, true);
            // Declared outside the try so the finally can close it. If fetching the result set
            // throws, it stays null and the ?. in the finally skips the close.
            DbDataReader reader = null;
            try
            {
                reader = m_metadataSource.IndexesKeys;
                while (reader.Read())
                {
                    // Cancellation is polled once per row, before any work on that row.
                    CheckCancel();
                    IncrementProgress();
                    // A direct unboxing cast: a DBNull or a non-int value throws
                    // InvalidCastException. The catch below traces that exception and rethrows it.
                    var objId = (int) reader[0];
                    var parent = m_scripting.GetTopObjectById(objId);
                    if(parent != null)
                    {
                        // Parents that are not tables go to the else branch, where only SqlView
                        // instances are used. Any other kind of parent falls through the as-cast
                        // and is ignored.
                        if(parent.ObjectClass == SqlObjClass.Table)
                        {
                            var table = parent as SqlTable;
                            if(table != null)
                            {
                                // Column 3 is unboxed straight to byte, so the query must return
                                // it as a tinyint-sized value or the cast throws.
                                var column = new Sql2005IndexColumn
                                {
                                    ColumnId = (int) reader[2],
                                    KeyNo = (byte) reader[3]
                                };
                                // The column id is resolved against the parent's own columns to
                                // get the name. An unknown id drops the whole row.
                                var col = table.GetColumnById(column.ColumnId);
                                if(col != null)
                                {
                                    column.Name = col.Name;
                                    column.Formater = FormatProvider;
                                    // These flags are read by fixed position, so the query's
                                    // column order must match 4 = descending, 6 = included, 5 =
                                    // partition ordinal.
                                    column.IsDescending = (Boolean) reader[4];
                                    column.IsIncludedColumn = (Boolean) reader[6];
                                    column.PartittionOrdinal = (byte) reader[5];

                                    // Column 1 identifies the index on this parent. An id with no
                                    // index there gives null and is ignored.
                                    var index =
                                        table.GetIndexedMemberById((int) reader[1]);
                                    if (index != null)
                                    {
                                        // Key columns go straight onto the index. Included columns
                                        // are sent through AddIncludedColumn, which picks the
                                        // concrete constraint type.
                                        if(!column.IsIncludedColumn)
                                        {
                                            // A key column is added if it has a key ordinal or if
                                            // it is not a partitioning column. Example: KeyNo 0
                                            // with partition ordinal 1 is not added, but it still
                                            // becomes PartitionColumn below. KeyNo 2 with ordinal
                                            // 1 is added and also set. KeyNo 0 with ordinal 0 is
                                            // added.
                                            if (column.KeyNo != 0 || column.PartittionOrdinal <= 0)
                                            {
                                                index.AddColumn(column);
                                            }
                                        }
                                        else
                                        {
                                            // Column 7 is read only for included columns, so it
                                            // may be null on key-column rows without causing a
                                            // cast failure.
                                            column.IncludedColumnId = (int) reader[7];
                                            // The cast throws InvalidCastException if the resolved
                                            // index does not implement ISql2005IndexedConstraint.
                                            AddIncludedColumn((ISql2005IndexedConstraint) index, column);
                                        }

                                        // PartitionColumn is overwritten on each qualifying row,
                                        // so when several columns of one index have a partition
                                        // ordinal above zero, the last row read wins.
                                        if(column.PartittionOrdinal > 0)
                                        {
                                            ((ISql2005IndexedConstraint) index).PartitionColumn = column.Name;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The view branch differs from the table branch in two ways.
                            // PartitionColumn is set before the column is attached, and key
                            // columns are added without the KeyNo/partition-ordinal filter.
                            var view = parent as SqlView;
                            if(view != null)
                            {
                                var column = new Sql2005IndexColumn
                                {
                                    ColumnId = (int) reader[2],
                                    KeyNo = (byte) reader[3]
                                };
                                var col = view.GetColumnById(column.ColumnId);
                                if(col != null)
                                {
                                    column.Name = col.Name;
                                    column.Formater = FormatProvider;
                                    column.IsDescending = (Boolean) reader[4];
                                    column.IsIncludedColumn = (Boolean) reader[6];
                                    column.PartittionOrdinal = (byte) reader[5];

                                    var index =
                                        view.GetIndexedMemberById((int) reader[1]);
                                    if (index != null)
                                    {
                                        if(column.PartittionOrdinal > 0)
                                        {
                                            ((ISql2005IndexedConstraint) index).PartitionColumn = column.Name;
                                        }
                                        if(!column.IsIncludedColumn)
                                        {
                                            index.AddColumn(column);
                                        }
                                        else
                                        {
                                            column.IncludedColumnId = (int) reader[7];
                                            AddIncludedColumn((ISql2005IndexedConstraint) index, column);
                                        }
                                    }
                                }
                            }
                        } 
                    }
                }
            }
            catch(Exception e)
            {
                // The label identifies which loader failed. The bare throw keeps the original
                // stack trace for the caller.
                Logger.Trace("ReloadIndexesKey2005");
                Logger.Trace(e.Message);
                Logger.Trace(e.StackTrace);
                throw;
            }
            finally
            {
                // Runs on normal completion, on a traced exception and on a cancellation thrown
                // from CheckCancel, so the reader is always released.
                reader?.Close();
            }
        }

        /// <summary>
        /// Dispatches an included column by the runtime type of the constraint. Sql2005Index is
        /// tried first, then Sql2005PrimaryKey, then Sql2005Unique, and each later cast is
        /// attempted only when the earlier one failed. Any other implementation, or a null
        /// constraint, leaves the column unattached without error.
        /// </summary>
        private static void AddIncludedColumn(ISql2005IndexedConstraint constraint, SqlIndexColumn column)
        {
            var index = constraint as Sql2005Index;
            Sql2005PrimaryKey primaryKey = null;
            Sql2005Unique unique = null;
            if (index == null)
            {
                primaryKey = constraint as Sql2005PrimaryKey;

                if (primaryKey == null)
                {
                    unique = constraint as Sql2005Unique;
                }
            }

            if(index != null)
            {
                index.AddIncludedColumn(column);
            }
            else if(primaryKey != null)
            {
                primaryKey.AddIncludedColumn(column);
            }
            else if(unique != null)
            {
                unique.AddIncludedColumn(column);
            }
        }

        /// <summary>
        /// Each PartitionColumns row gives object id (0), partition ordinal (1) and column id (2).
        /// The table's PartitionColumn is set to the name of that column. Only parents that are
        /// Sql2005Table are updated, and unknown tables or column ids are skipped.
        /// </summary>
        internal void ReloadPartitionColumns2005()
        {
            // Unlike the index loaders, this runs only when tables are loaded. Views and data
            // types alone do not enable it.
            if(!FormatProvider.Options.LoadTables || FormatProvider.Options.LightLoadingWithoutScript)
            {
                return;
            }
            
            InitProgress(Resources.RELOADPARTITIONCOLUMNS, 1, 50, true);
            DbDataReader reader = null;
            try
            {
                reader = m_metadataSource.PartitionColumns;
                while (reader.Read())
                {
                    CheckCancel();
                    IncrementProgress();
                    var objId = (int) reader[0];
                    var ordinal = (int) reader[1];
                    var columnId = (int) reader[2];
                    // Only ordinals 0 and 1 are used. For example, a row with ordinal 2 is ignored
                    // even when its table and column exist. If a table has several rows with
                    // ordinal 0 or 1, the last one read sets PartitionColumn.
                    if(ordinal == 0 || ordinal == 1)
                    {
                        var table = m_scripting.GetTopObjectById(objId) as Sql2005Table;
                        if(table != null)
                        {
                            var column = table.GetColumnById(columnId);
                            if(column != null)
                            {
                                table.PartitionColumn = column.Name;
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                Logger.Trace("ReloadPartitionColumns2005");
                Logger.Trace(e.Message);
                Logger.Trace(e.StackTrace);
                throw;
            }
            finally
            {
                reader?.Close();
            }
        }

        /// <summary>
        /// Runs in two passes that must stay in this order. The first pass builds one SqlForeignKey
        /// and one mirrored SqlReference per constraint, sharing the same id, name and flags. The
        /// second pass reads the column pairs and appends them to both objects, which it finds by
        /// the key id in column 0. A column row for a constraint that the first pass skipped is
        /// therefore ignored too.
        /// </summary>
        internal void ReloadReferences2005()
        {
            if (!FormatProvider.Options.LoadTables)
                return;

            InitProgress(Resources.RELOADREFERENCES, 1, 50, true);
            DbDataReader reader = null;
            try
            {
                reader = m_metadataSource.References;
                while (reader.Read())
                {
                    CheckCancel();
                    IncrementProgress();
                    var objId = (int) reader[0];
                    // The as-cast turns a DBNull name into null rather than throwing.
                    var name = reader[1] as String;
                    var refTableId = (int) reader[2];
                    var fkTableId = (int) reader[3];
                    var notForRepl = (Boolean) reader[5];
                    var withNoCheck = (Boolean) reader[6];
                    var deleteAction = (byte) reader[7];
                    var updateAction = (byte) reader[8];
                    // Any non-zero action code sets the cascade flag, while the raw code is also
                    // kept in DeleteActionType/UpdateActionType. For example, deleteAction 2 gives
                    // DeleteCascade true and DeleteActionType 2, and deleteAction 0 gives false
                    // and 0.
                    var deleteCascade = (deleteAction > 0);
                    var updateCascade = (updateAction > 0);
                    var fkdisabled = (Boolean) reader[9];
                    var refKeyId = (int)reader[4];

                    // The table found by column 2 receives the foreign key and becomes its Parent.
                    // The table found by column 3 receives the reference and is the key's
                    // RefTable.
                    var fkTable = m_scripting.GetTopObjectById(refTableId) as SqlTable;
                    var rTable = m_scripting.GetTopObjectById(fkTableId) as SqlTable;

                    // Both ids must resolve to SqlTable objects. Otherwise neither the foreign key
                    // nor the reference is created, and the second pass will find nothing for this
                    // constraint.
                    if (fkTable != null && rTable != null)
                    {
                        var fk = new SqlForeignKey
                        {
                            WithNoCheck = withNoCheck,
                            NotForReplication = notForRepl,
                            IsDisabled = fkdisabled,
                            DeleteCascade = deleteCascade,
                            UpdateCascade = updateCascade,
                            DeleteActionType = deleteAction,
                            UpdateActionType = updateAction,
                            Id = objId,
                            Name = name,
                            Parent = fkTable,
                            RefTable = rTable,
                            RefKeyId = refKeyId,
                            Formater = FormatProvider
                        };
                        var r = new SqlReference
                        {
                            FKTable = fkTable,
                            Id = objId,
                            Name = name,
                            NotForReplication = notForRepl,
                            WithNoCheck = withNoCheck,
                            DeleteCascade = deleteCascade,
                            UpdateCascade = updateCascade,
                            DeleteActionType = deleteAction,
                            UpdateActionType = updateAction,
                            IsDisabled = fkdisabled,
                            Parent = rTable,
                            RefKeyId = refKeyId,
                            Formater = FormatProvider
                        };
                        // Adding the key and the reference to their tables here is what lets the
                        // second pass find them through ForeignKeysById and ReferencesById.
                        fkTable.AddForeignKey(fk);
                        rTable.AddReference(r);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Trace("ReloadReferences2005");
                Logger.Trace(e.Message);
                Logger.Trace(e.StackTrace);
                throw;
            }
            finally
            {
                reader?.Close();
            }
            
            // The same variable is reused for the second result set. The first reader has already
            // been closed by the finally above.
            try
            {
                // Each ForeignKeysColumns row gives key id (0), order number (1), foreign-key
                // table (2) and column (3), and referenced table (4) and column (5).
                reader = m_metadataSource.ForeignKeysColumns;
                while (reader.Read())
                {
                    CheckCancel();
                    IncrementProgress();
                    var refKeyId = (int) reader[0];
                    var orderNum = (int) reader[1];
                    var fkTblId = (int) reader[2];
                    var fkColId = (int) reader[3];
                    var rTblId = (int) reader[4];
                    var rColId = (int) reader[5];

                    var fkTable = m_scripting.GetTopObjectById(fkTblId) as SqlTable;
                    var rTable = m_scripting.GetTopObjectById(rTblId) as SqlTable;

                    // The row is skipped unless both tables are known and both already hold an
                    // entry for this key id from the first pass.
                    if (fkTable != null && rTable != null && fkTable.ForeignKeysById.Contains(refKeyId) &&
                        rTable.ReferencesById.Contains(refKeyId))
                    {
                        var fk = fkTable.ForeignKeysById[refKeyId] as SqlForeignKey;
                        var r = rTable.ReferencesById[refKeyId] as SqlReference;
                        var fkCol = fkTable.GetColumnById(fkColId);
                        var rCol = rTable.GetColumnById(rColId);
                        if (fkCol != null && rCol != null)
                        {
                            // The entry exists but is not a SqlForeignKey. This raises
                            // ReloadingErrorException, which the catch below traces and rethrows.
                            if (fk == null)
                            {
                                Logger.Trace("ReloadReferences2005 - fk");
                                throw new ReloadingErrorException("ReloadReferences2005 - fk");
                            }
                            
                            // Both lists get the same orderNum, so each column pair from this row
                            // is recorded at matching positions on the key and on the reference.
                            fk.AddFKColumn(orderNum, fkCol.Name);
                            fk.AddRefColumn(orderNum, rCol.Name);
                            // This check runs after the foreign key has already received its pair.
                            // A failure here therefore leaves that pair on fk before the exception
                            // propagates.
                            if (r == null)
                            {
                                Logger.Trace("ReloadReferences2005 - rk");
                                throw new ReloadingErrorException("ReloadReferences2005 - rk");
                            }
                            
                            r.AddFKColumn(orderNum, fkCol.Name);
                            r.AddRefColumn(orderNum, rCol.Name);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The "2" label separates failures in the column pass from failures in the first
                // pass.
                Logger.Trace("ReloadReferences2005 2");
                Logger.Trace(e.Message);
                Logger.Trace(e.StackTrace);
                throw;
            }
            finally
            {
                reader?.Close();
            }
        }

        /// <summary>
        /// Each Statistics row carries one column of one statistics object. Rows that share a name
        /// on the same parent build a single object: the first such row creates it and fills id
        /// (3), NoRecompute (6), filter (7) and, when 2014-compatible, IsIncremental (8). Every
        /// row, including the first, then adds its column name (4) at ordinal (5). Example: rows
        /// (stats A, col X, 1) and (stats A, col Y, 2) give one object with two columns.
        /// </summary>
        internal void ReloadStatistics2008_2014()
        {
            if (!FormatProvider.Options.LoadTables && !FormatProvider.Options.LoadViews) return;

            InitProgress(Resources.RELOADSTATISTICS, 1, 20, true);
            DbDataReader reader = null;
            try
            {
                reader = m_metadataSource.Statistics;
                while (reader.Read())
                {
                    CheckCancel();
                    IncrementProgress();
                    var objId = (int) reader[0];
                    // Lookup by this name decides whether a new statistics object is created or an
                    // existing one is reused, so a null name is also used as the lookup key.
                    var name = reader[2] as String;

                    var parent = m_scripting.GetTopObjectById(objId);

                    if(parent != null)
                    {
                        Sql2008Statistics stat;
                        if (parent.ObjectClass == SqlObjClass.Table)
                        {
                            var table = parent as SqlTable;

                            // A Table-class parent that is not a SqlTable skips the row entirely,
                            // including the column append at the end.
                            if (table == null) continue;
                            
                            if (!table.Statistics.Contains(name))
                            {
                                // When IsSql2014Compatible is set, the cast below requires
                                // CreateStatistics200x to return a Sql2014Statistics, or it
                                // throws.
                                stat = CreateStatistics200x();
                                stat.Name = name;
                                stat.Id = (int)reader[3];
                                stat.NoRecompute = (bool)reader[6];
                                stat.FilterDefinition = reader[7] as String;

                                if(IsSql2014Compatible)
                                {
                                    ((Sql2014Statistics)stat).IsIncremental = (bool)reader[8];
                                }

                                table.AddStatistics(stat);
                                // The new object is registered both as statistics and as an
                                // indexed member of the table.
                                table.AddIndexed(stat);
                            }
                            else
                            {
                                // Later rows reuse the existing entry. The cast throws if an entry
                                // with this name is not a Sql2008Statistics.
                                stat = (Sql2008Statistics) table.Statistics[name];
                            }
                        }
                        else
                        {
                            var view = parent as SqlView;
                            if (view == null) continue;
                            if (!view.Statistics.Contains(name))
                            {
                                stat = CreateStatistics200x();
                                stat.Name = name;
                                stat.Id = (int)reader[3];
                                stat.NoRecompute = (bool)reader[6];
                                stat.FilterDefinition = reader[7] as String;
                                if(IsSql2014Compatible)
                                {
                                    ((Sql2014Statistics)stat).IsIncremental = (bool)reader[8];
                                }
                                view.AddStatistics(stat);
                                view.AddIndexed(stat);
                            }
                            else
                            {
                                stat = (Sql2008Statistics) view.Statistics[name];
                            }
                        }

                        // Formater and Parent are reassigned on every row, including reused
                        // objects, before the column is appended.
                        stat.Formater = FormatProvider;
                        stat.Parent = parent;
                        stat.AddColumn((int)reader[5], reader[4] as String);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Trace("ReloadStatistics2008_2014");
                Logger.Trace(e.Message);
                Logger.Trace(e.StackTrace);
                throw;
            }
            finally
            {
                reader?.Close();
            }
        }

        /// <summary>
        /// Returns true both when asymmetric keys are not being loaded and after a completed load.
        /// Failures come out as rethrown exceptions, not as false. Columns are read by the named
        /// constants of AsymmetricKeys2008 instead of by raw position.
        /// </summary>
        internal Boolean ReloadAsymmetricKeys2008()
        {
            if (!FormatProvider.Options.Load[SqlObjClass.AsymmetricKey])
            {
                return true;
            }

            InitProgress(Resources.RELOADCERTIFICATES, 1, 20, true);
            DbDataReader reader = null;
            try
            {
                reader = m_metadataSource.AsymmetricKeys;
                while (reader.Read())
                {
                    CheckCancel();
                    IncrementProgress();
                    var item = CreateObject(SqlObjClass.AsymmetricKey) as Sql2008AsymmetricKey;
                    item.Id = (int) reader[AsymmetricKeys2008.ASYMMETRIC_KEY_ID];
                    item.Name = reader[AsymmetricKeys2008.NAME] as String;
                    // The owner is resolved by principal id among the loaded members. When no
                    // ISql2005DatabasePrincipal matches, the principal name from the row is stored
                    // in both Owner and OwningPrincipalName.
                    item.OwningPrincipal = m_scripting.GetMemberById((int) reader[AsymmetricKeys2008.PRINCIPAL_ID]) as ISql2005DatabasePrincipal;
                    if(item.OwningPrincipal == null)
                    {
                        string owner = reader[AsymmetricKeys2008.PRINCIPAL_NAME] as String;
                        item.Owner = owner;
                        item.OwningPrincipalName = owner;
                    }
                    item.Formater = FormatProvider;
                    item.RebuildKey();
                    item.PvtKeyEncryptionType = reader[AsymmetricKeys2008.PVT_KEY_ENCRYPTION_TYPE] as String;
                    item.PvtKeyEncryptionTypeDesc = reader[AsymmetricKeys2008.PVT_KEY_ENCRYPTION_TYPE_DESC] as String;
                    // Thumbprint and Sid are unboxed directly, so a DBNull in either column throws
                    // InvalidCastException. The string columns use as-casts and become null
                    // instead.
                    item.Thumbprint = (byte[]) reader[AsymmetricKeys2008.THUMBPRINT];
                    item.Algorithm = reader[AsymmetricKeys2008.ALGORITHM] as String;
                    item.AlgorithmDesc = reader[AsymmetricKeys2008.ALGORITHM_DESC] as String;
                    item.KeyLength = (Int32) reader[AsymmetricKeys2008.KEY_LENGTH];
                    item.Sid = (Byte[]) reader[AsymmetricKeys2008.SID];
                    item.StringSid = reader[AsymmetricKeys2008.STRING_SID] as String;
                    item.ProviderName = reader[AsymmetricKeys2008.PROVIDER_NAME] as String;

                    // With m_addObjects off, the key is built but not registered anywhere. A
                    // system key always goes to the system-object list, and it is added to the
                    // asymmetric-key list only when LoadSystemObjects is set. Non-system keys are
                    // always added.
                    if (m_addObjects)
                    {
                        if (item.IsSystemObject)
                        {
                            m_scripting.AddSystemObjects(item);
                            if (FormatProvider.Options.LoadSystemObjects)
                            {
                                m_scripting.AddAsymmetricKey(item);
                            }
                        }
                        else
                        {
                            m_scripting.AddAsymmetricKey(item);
                        }
                    }
                }
            }
            catch(Exception e)
            {
                Logger.Trace("ReloadAsymmetricKeys2008");
                Logger.Trace(e.Message);
                Logger.Trace(e.StackTrace);
                throw;
            }
            finally
            {
                reader?.Close();
            }

            return true;
        }

        /// <summary>
        /// Same flow as the asymmetric-key loader, applied to SymmetricKeys2008 columns. It returns
        /// true both when symmetric keys are skipped and after a completed load.
        /// </summary>
        internal Boolean ReloadSymmetricKeys2008()
        {
            if (!FormatProvider.Options.Load[SqlObjClass.SymmetricKey])
            {
                return true;
            }
            
            InitProgress(Resources.RELOADSYMMETRICKEY, 1, 20, true);
            DbDataReader reader = null;
            try
            {
                reader = m_metadataSource.SymmetricKeys;
                while (reader.Read())
                {
                    CheckCancel();
                    IncrementProgress();
                    var item = CreateSymmetricKey200x() as Sql2008SymmetricKey;
                    item.Id = (int) reader[SymmetricKeys2008.SYMMETRIC_KEY_ID];
                    item.Name = reader[SymmetricKeys2008.NAME] as String;
                    // When the principal id matches no loaded principal, the principal name from
                    // the row is stored as both Owner and OwningPrincipalName.
                    item.OwningPrincipal = m_scripting.GetMemberById((int) reader[SymmetricKeys2008.PRINCIPAL_ID]) as ISql2005DatabasePrincipal;
                    if(item.OwningPrincipal == null)
                    {
                        string owner = reader[SymmetricKeys2008.PRINCIPAL_NAME] as String;
                        item.Owner = owner;
                        item.OwningPrincipalName = owner;
                    }
                    item.Formater = FormatProvider;
                    item.RebuildKey();
                    item.KeyLength = (Int32) reader[SymmetricKeys2008.KEY_LENGTH];
                    item.KeyAlgorithm = reader[SymmetricKeys2008.KEY_ALGORITHM] as String;
                    item.AlgorithmDesc = reader[SymmetricKeys2008.ALGORITHM_DESC] as String;
                    // ModifyDate and KeyGuid are unboxed directly, so a DBNull in either column
                    // throws and aborts the whole load.
                    item.ModifyDate = (DateTime) reader[SymmetricKeys2008.MODIFY_DATE];
                    item.KeyGuid = (Guid) reader[SymmetricKeys2008.KEY_GUID];
                    item.ProviderName = reader[SymmetricKeys2008.PROVIDER_NAME] as String;

                    // Registration follows the same rule as for asymmetric keys: system keys are
                    // always recorded as system objects, and they are added to the key list only
                    // when LoadSystemObjects is set.
                    if (m_addObjects)
                    {
                        if (item.IsSystemObject )
                        {
                            m_scripting.AddSystemObjects(item);
                            if (FormatProvider.Options.LoadSystemObjects)
                            {
                                m_scripting.AddSymmetricKey(item);
                            }
                        }
                        else
                        {
                            m_scripting.AddSymmetricKey(item);
                        }
                    }
                }
            }
            catch(Exception e)
            {
                Logger.Trace("ReloadSymmetricKeys2008");
                Logger.Trace(e.Message);
                Logger.Trace(e.StackTrace);
                throw;
            }
            finally
            {
                reader?.Close();
            }

            return true;
        }

        /// <summary>
        /// Same row layout and attachment rules as ReloadIndexKeys2005, with three differences.
        /// Column objects come from CreateIndexColumn200x. Columns 4 to 7 are read only when the
        /// result set has them. Members of a columnstore index are all treated as ordered key
        /// columns.
        /// </summary>
        internal void ReloadIndexKeys2008()
        {
            if(!FormatProvider.Options.LoadTables && !FormatProvider.Options.LoadViews
                && !FormatProvider.Options.Load[SqlObjClass.DataType] || FormatProvider.Options.LightLoadingWithoutScript)
            {
                return;
            }
            
            InitProgress(Resources.RELOADINDEXKEYS, 1, 50, true);
            DbDataReader reader  = null;
            try
            {
                reader = m_metadataSource.IndexesKeys;
                while (reader.Read())
                {
                    CheckCancel();
                    IncrementProgress();
                    var objId = (int) reader[0];
                    var parent = m_scripting.GetTopObjectById(objId);
                    if(parent != null)
                    {
                        if(parent.ObjectClass == SqlObjClass.Table)
                        {
                            var table = parent as SqlTable;
                            if(table != null)
                            {
                                var column = CreateIndexColumn200x() as Sql2008IndexColumn;
                                column.ColumnId = (int) reader[2];
                                column.KeyNo = (byte) reader[3];
                                var col = table.GetColumnById(column.ColumnId);
                                if(col != null)
                                {
                                    column.Name = col.Name;
                                    column.Formater = FormatProvider;
                                    // FieldCount guards let a narrower result set load. Example:
                                    // with FieldCount 5 only column 4 is read, so IsIncludedColumn
                                    // and PartittionOrdinal stay as created, and the column is
                                    // handled as a key column.
                                    if(4 < reader.FieldCount)
                                        column.IsDescending = (Boolean) reader[4];
                                    if(6 < reader.FieldCount)
                                        column.IsIncludedColumn = (Boolean) reader[6];
                                    if(5 < reader.FieldCount)
                                        column.PartittionOrdinal = (byte) reader[5];

                                    var index =
                                        table.GetIndexedMemberById((int) reader[1]);
                                    if (index != null)
                                    {
                                        // For a columnstore index, KeyNo is replaced by the column
                                        // id and the included flag is cleared. Every member then
                                        // goes through AddColumn, ordered by column id. Example:
                                        // column id 7 with KeyNo 0 ends with KeyNo 7.
                                        var columstoreIndex = index as Sql2012Index;
                                        if (columstoreIndex != null && columstoreIndex.IsColumnstoreIndex)
                                        {
                                            column.KeyNo = column.ColumnId;
                                            column.IsIncludedColumn = false;
                                        }
                                        
                                        if(!column.IsIncludedColumn)
                                        {
                                            // Because KeyNo is now non-zero for columnstore
                                            // members, they pass this filter even when they carry
                                            // a partition ordinal.
                                            if (column.KeyNo != 0 || column.PartittionOrdinal <= 0)
                                            {
                                                index.AddColumn(column);
                                            }
                                        }
                                        else if(7 < reader.FieldCount)
                                        {
                                            column.IncludedColumnId = (int) reader[7];
                                            // The index must implement ISql2008IndexedConstraint,
                                            // or this cast throws InvalidCastException.
                                            AddIncludedColumn((ISql2008IndexedConstraint) index, column);
                                        }

                                        if(column.PartittionOrdinal > 0)
                                        {
                                            ((ISql2008IndexedConstraint) index).PartitionColumn = column.Name;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            var view = parent as SqlView;
                            if(view != null)
                            {
                                var column = CreateIndexColumn200x() as Sql2008IndexColumn;
                                column.ColumnId = (int) reader[2];
                                column.KeyNo = (byte) reader[3];
                                var col = view.GetColumnById(column.ColumnId);
                                if(col != null)
                                {
                                    column.Name = col.Name;
                                    column.Formater = FormatProvider;
                                    if(4 < reader.FieldCount)
                                        column.IsDescending = (Boolean) reader[4];
                                    if(6 < reader.FieldCount)
                                        column.IsIncludedColumn = (Boolean) reader[6];
                                    if(5 < reader.FieldCount)
                                        column.PartittionOrdinal = (byte) reader[5];

                                    var index =
                                        view.GetIndexedMemberById((int) reader[1]);
                                    if (index != null)
                                    {
                                        // As in the 2005 view branch, PartitionColumn is set
                                        // first, and key columns are added with no KeyNo/partition
                                        // filter and no columnstore rewrite.
                                        if(column.PartittionOrdinal > 0)
                                        {
                                            ((ISql2008IndexedConstraint) index).PartitionColumn = column.Name;
                                        }
                                        if(!column.IsIncludedColumn)
                                        {
                                            index.AddColumn(column);
                                        }
                                        else if(7 < reader.FieldCount)
                                        {
                                            column.IncludedColumnId = (int) reader[7];
                                            AddIncludedColumn((ISql2008IndexedConstraint) index , column);
                                        }
                                    }
                                }
                            }
                        } 
                    }
                }
            }
            catch(Exception e)
            {
                Logger.Trace("ReloadIndexKeys2008");
                Logger.Trace(e.Message);
                Logger.Trace(e.StackTrace);
                throw;
            }
            finally
            {
                reader?.Close();
            }
        }

        /// <summary>
        /// Each Indexes row describes one index-like object on the parent in column 0, and one of
        /// four cases applies. A parent found only among system objects gets an index through
        /// AddIndexed. Otherwise column 13 makes a primary key on a table. Column 15 makes a unique
        /// constraint on a table, or an index on a view. Anything else becomes a regular index on a
        /// table or view. Rows whose parent is neither a top object nor a system object are
        /// ignored.
        /// </summary>
        internal void ReloadIndexes2008_2014()
        {
            // No LightLoadingWithoutScript check here, unlike the index-key loaders: any one of
            // tables, views or data types enables it.
            if (!FormatProvider.Options.LoadTables && !FormatProvider.Options.LoadViews && !FormatProvider.Options.Load[SqlObjClass.DataType])
            {
                return;
            }
            
            InitProgress(Resources.RELOADINDEXES, 1, 50, true);
            DbDataReader reader = null;
            try
            {
                reader = m_metadataSource.Indexes;
                while (reader.Read())
                {
                    CheckCancel();
                    IncrementProgress();
                    var objId = (int) reader[0];
                    var parent = m_scripting.GetTopObjectById(objId);
                    if(parent == null)
                    {
                        // System-object parents are tried only after the top-object lookup fails,
                        // so a top object with the same id always takes precedence.
                        parent = m_scripting.GetSystemObjectById(objId);
                        if(parent != null)
                        {
                            var index = CreateIndex200x() as Sql2008Index;
                            var columnstore = index as Sql2012Index;
                            var hashIndex2014 = index as Sql2014Index;

                            index.Id = (int) reader[1];
                            index.Name = reader[2] as String;
                            index.Formater = FormatProvider;
                            index.Parent = parent;
                            index.FileGroupId = (int) reader[11];
                            // When the file-group id is not found among the loaded file groups,
                            // the name and default flag from columns 28 and 29 are kept instead.
                            index.FileGroup = m_scripting.GetFileGroupById(index.FileGroupId);
                            
                            if(index.FileGroup == null)
                            {
                                index.FileGroupName = reader[28] as String;
                                index.FileGroupIsDefault = (bool)reader[29];
                            }
                            index.FillFactor = (byte) reader[5];
                            // Clustered means column 14 equals exactly 1. Any other value, for
                            // example 0 or 2, gives false.
                            index.IsClustered = (int)reader[14] == 1;
                            index.IsUnique = (Boolean) reader[3];
                            index.AllowPageLocks = (Boolean) reader[10];
                            index.AllowRowLocks = (Boolean) reader[9];
                            index.IsDisabled = (Boolean) reader[12];
                            index.Rows = 0;
                            index.FilterDefinition = reader[27] as String;
                            index.IsSpatialIndex = (Boolean) reader[25];
                            // Bounding box, grid levels, cells per object and spatial type are
                            // read only when the spatial flag in column 25 is set. They are
                            // unboxed directly, so they must be non-null on spatial rows.
                            if(index.IsSpatialIndex)
                            {
                                index.BoundingBoxXMin = (Double) reader[16];
                                index.BoundingBoxYMin = (Double) reader[17];
                                index.BoundingBoxXMax = (Double) reader[18];
                                index.BoundingBoxYMax = (Double) reader[19];
                                index.CellsPerObject = (Int32) reader[24];
                                index.Level1Grid = reader[20] as String;
                                index.Level2Grid = reader[21] as String;
                                index.Level3Grid = reader[22] as String;
                                index.Level4Grid = reader[23] as String;
                                index.SpatialIndexType = reader[26] as String;
                            }

                            // The columnstore flag is set only when CreateIndex200x returned a
                            // Sql2012Index.
                            if(columnstore != null)
                            {
                                columnstore.IsColumnstoreIndex = Indexes2012.IsColumnstoreIndex(reader);
                            }

                            // Hash settings need both a Sql2014Index instance and 2014
                            // compatibility. The bucket count in column 30 is read only in that
                            // case.
                            if(hashIndex2014 != null && IsSql2014Compatible)
                            {
                                hashIndex2014.IsHashIndex = Indexes2014.IsHashIndex(reader);
                                hashIndex2014.BucketCount = (int) reader[30];
                            }
                            
                            AddIndexed(parent, index);
                        }
                    }
                    else
                        if((Boolean) reader[13])
                        {
                            // Column 13 is set, so this row is a primary key. It is built only for
                            // table parents; on a view parent the row is dropped.
                            var table = parent as SqlTable;
                            if(table != null)
                            {
                                var pk = CreatePrimaryKey200x() as Sql2008PrimaryKey;
                                pk.Id = (int) reader[1];
                                pk.Name = reader[2] as String;
                                pk.Formater = FormatProvider;
                                pk.Parent = parent;
                                pk.FileGroupId = (int) reader[11];
                                pk.FileGroup = m_scripting.GetFileGroupById(pk.FileGroupId);
                                pk.FillFactor = (byte) reader[5];
                                pk.IsClustered = (int)reader[14] == 1;
                                pk.IsUnique = (Boolean) reader[3];
                                // Primary keys also read pad index (6) and NoRecompute (8), which
                                // the unique-constraint branch does not read.
                                pk.IsPadIndex = (Boolean) reader[6];
                                pk.NoRecompute = (Boolean) reader[8];
                                pk.AllowPageLocks = (Boolean) reader[10];
                                pk.AllowRowLocks = (Boolean) reader[9];
                                pk.IsDisabled = (Boolean) reader[12];
                                pk.Rows = 0;
                                pk.FilterDefinition = reader[27] as String;
                                pk.IgnoreDupKeys = (Boolean) reader[7];
                                if(pk.FileGroup == null)
                                {
                                    pk.FileGroupName = reader[28] as String;
                                    pk.FileGroupIsDefault = (bool)reader[29];
                                }
                                // Hash-index settings apply only when the created key is a
                                // Sql2014PrimaryKey and 2014 compatibility is on.
                                if(pk is Sql2014PrimaryKey hashKey14 && IsSql2014Compatible)
                                {
                                    hashKey14.IsHashIndex = Indexes2014.IsHashIndex(reader);
                                    hashKey14.BucketCount = (int) reader[30];
                                }
                                
                                // Assigned rather than added, so a later primary-key row for the
                                // same table replaces this one.
                                table.PrimaryKey = pk;
                            }
                        }
                        else if((Boolean) reader[15])
                        {
                            // Column 15 set with column 13 clear: a unique constraint on a table.
                            // For a non-table parent, only a SqlView is handled, and there the row
                            // becomes an ordinary index.
                            if(parent.ObjectClass == SqlObjClass.Table)
                            {
                                var table = parent as SqlTable;
                                if(table != null)
                                {
                                    var unique = CreateUnique200x();
                                    unique.Id = (int) reader[1];
                                    unique.Name = reader[2] as String;
                                    unique.Formater = FormatProvider;
                                    unique.Parent = parent;
                                    unique.FileGroupId = (int) reader[11];
                                    unique.FileGroup = m_scripting.GetFileGroupById(unique.FileGroupId);
                                    unique.FillFactor = (byte) reader[5];
                                    unique.IsClustered = (int)reader[14] == 1;
                                    unique.IsUnique = (Boolean) reader[3];
                                    unique.AllowPageLocks = (Boolean) reader[10];
                                    unique.AllowRowLocks = (Boolean) reader[9];
                                    unique.IsDisabled = (Boolean) reader[12];
                                    unique.Rows = 0;
                                    unique.FilterDefinition = reader[27] as String;
                                    unique.IgnoreDupKeys = (Boolean) reader[7];
                                    if(unique.FileGroup == null)
                                    {
                                        unique.FileGroupName = reader[28] as String;
                                        unique.FileGroupIsDefault = (bool)reader[29];
                                    }
                                    table.AddUnique(unique);
                                }
                            }
                            else
                            {
                                // A unique row on a view becomes a Sql2008Index added through
                                // AddIndex. It reads neither IgnoreDupKeys nor the spatial,
                                // columnstore or hash fields.
                                var view = parent as SqlView;
                                if(view != null)
                                {
                                    var index = CreateIndex200x() as Sql2008Index;
                                    index.Id = (int) reader[1];
                                    index.Name = reader[2] as String;
                                    index.Formater = FormatProvider;
                                    index.Parent = parent;
                                    index.FileGroupId = (int) reader[11];
                                    index.FileGroup = m_scripting.GetFileGroupById(index.FileGroupId);
                                    index.FillFactor = (byte) reader[5];
                                    index.IsClustered = (int)reader[14] == 1;
                                    index.IsUnique = (Boolean) reader[3];
                                    index.AllowPageLocks = (Boolean) reader[10];
                                    index.AllowRowLocks = (Boolean) reader[9];
                                    index.IsDisabled = (Boolean) reader[12];
                                    index.Rows = 0;
                                    index.FilterDefinition = reader[27] as String;
                                    if(index.FileGroup == null)
                                    {
                                        index.FileGroupName = reader[28] as String;
                                        index.FileGroupIsDefault = (bool)reader[29];
                                    }
                                    view.AddIndex(index);
                                }
                            }
                        }
                        else
                        {
                            // The regular-index case: neither primary key nor unique. Each
                            // optional feature block below applies only when the created object
                            // has the matching subtype.
                            var index = CreateIndex200x() as Sql2008Index;
                            var columnstore = index as Sql2012Index;
                            var hashIndex2014 = index as Sql2014Index;
                            var columnstoreArchive2016Index = index as Sql2016Index;

                            index.Id = (int) reader[1];
                            index.Name = reader[2] as String;
                            // On a Sql2017Table marked as a graph table, indexes whose name starts
                            // with GRAPH_UNIQUE_INDEX_ are skipped, and the object created above
                            // is discarded.
                            if(parent is Sql2017Table sql2017Table && sql2017Table.IsGraphTable && 
                                index.Name.StartsWith("GRAPH_UNIQUE_INDEX_"))
                            {
                                continue;
                            }

                            index.Formater = FormatProvider;
                            index.Parent = parent;
                            index.FileGroupId = (int) reader[11];
                            if (index.FileGroup == null)
                            {
                                index.FileGroupName = reader[28] as String;
                                index.FileGroupIsDefault = (bool)reader[29];
                            }
                            index.FileGroup = m_scripting.GetFileGroupById(index.FileGroupId);
                            index.FillFactor = (byte) reader[5];
                            // For a Sql2012Index this value is replaced below by the result
                            // derived from column 4.
                            index.IsClustered = (int)reader[14] == 1;
                            index.IsUnique = (Boolean) reader[3];
                            index.Rows = 0;
                            index.IsPadIndex = (Boolean) reader[6];
                            index.IgnoreDupKeys = (Boolean) reader[7];
                            index.NoRecompute = (Boolean) reader[8];
                            index.AllowPageLocks = (Boolean) reader[10];
                            index.AllowRowLocks = (Boolean) reader[9];
                            index.IsDisabled = (Boolean) reader[12];
                            index.FilterDefinition = reader[27] as String;
                            index.IsSpatialIndex = (Boolean) reader[25];
                            if(index.IsSpatialIndex)
                            {
                                index.BoundingBoxXMin = (Double) reader[16];
                                index.BoundingBoxYMin = (Double) reader[17];
                                index.BoundingBoxXMax = (Double) reader[18];
                                index.BoundingBoxYMax = (Double) reader[19];
                                index.CellsPerObject = (Int32) reader[24];
                                index.Level1Grid = reader[20] as String;
                                index.Level2Grid = reader[21] as String;
                                index.Level3Grid = reader[22] as String;
                                index.Level4Grid = reader[23] as String;
                                index.SpatialIndexType = reader[26] as String;
                            }
                            
                            if(columnstore != null)
                            {
                                columnstore.IsColumnstoreIndex = Indexes2012.IsColumnstoreIndex(reader);
                                // For Sql2012Index objects, clustered is recomputed from the type
                                // byte in column 4 and overrides the column-14 result. Example:
                                // type 5 gives true even when column 14 is 0, while type 2 gives
                                // false.
                                var localIndexType = (byte) reader[4];
                                index.IsClustered = localIndexType == 1 || localIndexType == 5;
                            }

                            if(hashIndex2014 != null && IsSql2014Compatible)
                            {
                                hashIndex2014.IsHashIndex = Indexes2014.IsHashIndex(reader);
                                hashIndex2014.BucketCount = (int) reader[30];
                            }

                            // Compression delay (31) and data compression (32) are read through
                            // DbDataReaderExt only for a Sql2016Index under 2016 compatibility.
                            if(columnstoreArchive2016Index != null && IsSql2016Compatible)
                            {
                                columnstoreArchive2016Index.CompressionDelay = DbDataReaderExt.SafeGetInt(reader, 31);
                                columnstoreArchive2016Index.DataCompression = DbDataReaderExt.SafeGetByte(reader, 32);
                            }
                            
                            // Table parents get the index through AddIndex. Other parents are used
                            // only if they are a SqlView, so an index on any other kind of parent
                            // is dropped.
                            if(parent.ObjectClass == SqlObjClass.Table)
                            {
                                var table = parent as SqlTable;
                                if(table != null)
                                {
                                    table.AddIndex(index);
                                }
                            }
                            else
                            {
                                var view = parent as SqlView;
                                if(view != null)
                                {
                                    view.AddIndex(index);
                                }
                            }
                        }
                }
                
            }
            catch(Exception e)
            {
                // Any failure while reading indexes is traced under this label and rethrown,
                // leaving objects from earlier rows already attached to their parents.
                Logger.Trace("ReloadIndexes2008_2014");
                Logger.Trace(e.Message);
                Logger.Trace(e.StackTrace);
                throw;
            }
            finally
            {
                reader?.Close();
            }
        }
    }
}
