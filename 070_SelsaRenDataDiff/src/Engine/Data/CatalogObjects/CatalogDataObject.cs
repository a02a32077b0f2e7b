using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.DataDiff.Engine.Data.DataStores;
using SelsaRen.DataDiff.Engine.Model;

namespace SelsaRen.DataDiff.Engine.Data.CatalogObjects
{
    /// <summary>
    /// Data-compare object for a pair of tables or views: pairs their columns, chooses the key that
    /// matches rows, reads both sides in key order, sorts each row into the equal, different,
    /// master-only and target-only stores, and scripts the rows that make the destination equal
    /// to the source.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
    public abstract class CatalogDataObject : ComparedObject
    {
        protected enum CommentedSubObject
        {
            Index
        }

        private readonly List<CatalogDataColumn> columns = new List<CatalogDataColumn>();
        protected long? m_rowMasterCount;
        protected long? m_rowTargetCount;
        private bool columnsFilled;

        internal CatalogDataObject(ITabledObject masterObject, ITabledObject targetObject, ICoreProject currentProject, bool isRestored)
            : base(masterObject, targetObject, currentProject)
        {
            Key = new CatalogDataComparisonKey(this, currentProject);
            ColumnMap = new DataIdMap();
            Store = new DataStore(this, currentProject);
            if (!isRestored)
            {
                FillColumns();
                FillCompatibleKeys();
            }
        }

        #region Properties

        public bool CompareAll { get; set; } = true;

        internal DataIdMap ColumnMap { get; }

        public CatalogDataComparisonKey Key { get; }

        public DataStore Store { get; }

        public ITabledObject MasterObject => (ITabledObject)Obj1;

        public ITabledObject TargetObject => (ITabledObject)Obj2;

        public ITabledObject Master => MasterObject;

        public ITabledObject Target => TargetObject;

        public ITabledObject Source => (ITabledObject)SourceObject;

        public ITabledObject Destination => (ITabledObject)DestinationObject;

        public bool IsDataInMaster => MasterRowCount > 0;

        public bool IsDataInTarget => TargetRowCount > 0;

        public virtual long MasterRowCount => m_rowMasterCount ?? Store.MasterOnlyRowsStore.RowCount + Store.DifferentRowsStore.RowCount + Store.EqualRowsStore.RowCount;

        public virtual long TargetRowCount => m_rowTargetCount ?? Store.TargetOnlyRowsStore.RowCount + Store.DifferentRowsStore.RowCount + Store.EqualRowsStore.RowCount;

        public long MasterOnlyRowCount => Store.MasterOnlyRowsStore.RowCount;

        public long TargetOnlyRowCount => Store.TargetOnlyRowsStore.RowCount;

        public long DifferentRowCount => Store.DifferentRowsStore.RowCount;

        public long EqualRowCount => Store.EqualRowsStore.RowCount;

        protected string Delimiter => CurrentProject.Delimiter;

        public override string Name => CatalogDataSubobject.BuildComplexName(MasterObject.Name, TargetObject.Name);

        public override string Name1 => MasterObject.Name;

        public override string Name2 => TargetObject.Name;

        public override string NameDestination => Destination.Name;

        public override string NameSource => Source.Name;

        public override string Owner => CatalogDataSubobject.BuildComplexName(MasterObject.Owner, TargetObject.Owner);

        public override string Owner1 => MasterObject.Owner;

        public override string Owner2 => TargetObject.Owner;

        public override string OwnerDestination => Destination.Owner;

        public override string OwnerSource => Source.Owner;

        public override string OwningPrincipal => Owner;

        public override string Schema => Owner;

        public override string QualifiedName1 => MasterObject.QualifiedName;

        public override string QualifiedName2 => TargetObject.QualifiedName;

        public override string QualifiedNameDestination => Destination.QualifiedName;

        public override string QualifiedNameSource => Source.QualifiedName;

        public override string MasterDdl
        {
            get
            {
                string script;
                ((DataCatalog)CurrentProject.Data).MasterScripter.Script(ObjectClass, MasterObject.Owner, MasterObject.Name, out script);
                return script;
            }
        }

        public override string TargetDdl
        {
            get
            {
                string script;
                ((DataCatalog)CurrentProject.Data).TargetScripter.Script(ObjectClass, TargetObject.Owner, TargetObject.Name, out script);
                return script;
            }
        }

        /// <summary>
        /// Different when any row is not on both sides or differs in a compared column.
        /// </summary>
        protected override bool DifferInternal =>
            Store.DifferentRowsStore.RowCount > 0 || Store.MasterOnlyRowsStore.RowCount > 0 || Store.TargetOnlyRowsStore.RowCount > 0;

        /// <summary>
        /// The pair and its checks as the profile keeps them, with the chosen comparison key.
        /// </summary>
        public override string CheckedAsXml
        {
            get
            {
                return string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "<object Owner1=\"{0}\" Name1=\"{1}\" Owner2=\"{2}\" Name2=\"{3}\" Compare=\"{4}\" Sync=\"{5}\">\r\n{6}\r\n\t\t</object>",
                    XmlHelper.XmlEncode(Owner1), XmlHelper.XmlEncode(Name1), XmlHelper.XmlEncode(Owner2), XmlHelper.XmlEncode(Name2),
                    CheckedForComparison ? "1" : "0", CheckedForSynchronize ? "1" : "0", Key.CheckedAsXml);
            }
        }

        public override void XmlSpecificsProcessor(System.Xml.XmlElement element)
        {
            Key.CheckedAsXml = element.OuterXml;
        }

        #endregion

        #region Columns and keys

        public CatalogDataColumn[] GetColumns()
        {
            return columns.ToArray();
        }

        /// <summary>
        /// The paired columns that take part in the comparison besides the key; checkedOnly leaves
        /// out the columns the user unchecked.
        /// </summary>
        public CatalogDataColumn[] GetCompareColumns(bool checkedOnly)
        {
            List<CatalogDataColumn> result = new List<CatalogDataColumn>();
            foreach (CatalogDataColumn column in columns)
            {
                if (column.IsInComparisonKey)
                    continue;
                if (checkedOnly && !column.Checked)
                    continue;
                result.Add(column);
            }
            return result.ToArray();
        }

        internal CatalogDataColumn GetDataColumnByMasterColumn(IColumn masterColumn)
        {
            foreach (CatalogDataColumn column in columns)
            {
                if (ReferenceEquals(column.MasterColumn, masterColumn) ||
                    (masterColumn != null && column.MasterColumn.ColumnId == ((ISqlColumn)masterColumn).ColumnId))
                    return column;
            }
            return null;
        }

        /// <summary>
        /// Pairs the columns of both sides by name (ignoring case when the option says so); a
        /// pair is kept when the types can be compared.
        /// </summary>
        internal void FillColumns()
        {
            columns.Clear();
            ColumnMap.Init(MasterObject.Columns.Count, TargetObject.Columns.Count);
            bool ignoreCase = CurrentProject.Options.DataComparison.IgnoreCaseInDataNames;
            foreach (SqlColumn masterColumn in MasterObject.Columns)
            {
                SqlColumn targetColumn = null;
                foreach (SqlColumn c in TargetObject.Columns)
                {
                    if (string.Compare(c.Name, masterColumn.Name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0)
                    {
                        targetColumn = c;
                        break;
                    }
                }
                if (targetColumn == null ||
                    !CatalogDataColumnHelper.IsColumnTypesCompatible(masterColumn, targetColumn))
                {
                    ColumnMap.AddMaster(masterColumn.ColumnId);
                    continue;
                }
                ColumnMap.Add(masterColumn.ColumnId, targetColumn.ColumnId);
                columns.Add(new CatalogDataColumn(masterColumn, targetColumn, CurrentProject));
            }
            foreach (SqlColumn targetColumn in TargetObject.Columns)
            {
                if (!ColumnMap.TargetMappedIds.ContainsKey(targetColumn.ColumnId))
                    ColumnMap.AddTarget(targetColumn.ColumnId);
            }
            columnsFilled = true;
        }

        /// <summary>
        /// Tables take their unique primary keys, unique constraints and unique indexes from both
        /// sides as key candidates; views override this.
        /// </summary>
        internal virtual void FillCompatibleKeys()
        {
            Key.Clear();
            IIndexedObject sourceObj = MasterObject as IIndexedObject;
            IIndexedObject destinationObj = TargetObject as IIndexedObject;
            if (sourceObj != null && destinationObj != null)
            {
                foreach (ISqlIndexedConstraint index in sourceObj.IndexedById)
                {
                    foreach (ISqlIndexedConstraint index2 in destinationObj.IndexedById)
                    {
                        if (index.IsUnique && index2.IsUnique && Key.KeysCompatible(index, index2))
                        {
                            Key.AddCompatibleKeys(index, index2);
                        }
                    }
                }
            }
            Key.InitKey();
        }

        #endregion

        #region Compare

        /// <summary>
        /// Reads both sides in key order and fills the stores; returns false when the object has
        /// no key to match rows by.
        /// </summary>
        public override bool Compare()
        {
            if (!columnsFilled)
            {
                FillColumns();
                FillCompatibleKeys();
            }
            CatalogDataColumn[] keyColumns = Key.ComparisonKeyColumns;
            if (keyColumns.Length == 0)
            {
                return false;
            }
            CatalogDataColumn[] dataColumns = GetCompareColumns(true);
            foreach (CatalogDataColumn column in columns)
            {
                column.Helper.CacheOptions();
            }

            IDataReader masterReader = CurrentProject.Database1.GetDataReader(this, MasterObject, keyColumns, dataColumns);
            IDataReader targetReader = CurrentProject.Database2.GetDataReader(this, TargetObject, keyColumns, dataColumns);
            try
            {
                CompareReaders(masterReader, targetReader, keyColumns, dataColumns);
            }
            finally
            {
                masterReader.Close();
                targetReader.Close();
            }
            return base.Compare();
        }

        /// <summary>
        /// Merges two readers sorted by the key. Field 0 of each reader is not a column; the key
        /// columns follow, then the data columns.
        /// </summary>
        internal void CompareReaders(IDataReader masterReader, IDataReader targetReader, CatalogDataColumn[] keyColumns, CatalogDataColumn[] dataColumns)
        {
            CatalogDataColumn[] all = new CatalogDataColumn[keyColumns.Length + dataColumns.Length];
            keyColumns.CopyTo(all, 0);
            dataColumns.CopyTo(all, keyColumns.Length);

            Store.Reset();
            Store.BeginWrite();
            Store.BeginInsert(new IDataReader[] { masterReader, targetReader }, new ITabledObject[] { MasterObject, TargetObject });
            // text columns are decoded with the code page of their collation on each side
            Dictionary<int, Encoding> masterEncodings = new Dictionary<int, Encoding>();
            Dictionary<int, Encoding> targetEncodings = new Dictionary<int, Encoding>();
            for (int i = 0; i < all.Length; i++)
            {
                if (all[i].MasterColumn.NativeTypeId == NativeTypeId.Text)
                    masterEncodings[all[i].MasterColumn.ColumnId] = !string.IsNullOrEmpty(all[i].MasterColumn.Collation) && all[i].CodePage1 > 0 ? Encoding.GetEncoding(all[i].CodePage1) : Encoding.Default;
                if (all[i].TargetColumn.NativeTypeId == NativeTypeId.Text)
                    targetEncodings[all[i].TargetColumn.ColumnId] = !string.IsNullOrEmpty(all[i].TargetColumn.Collation) && all[i].CodePage2 > 0 ? Encoding.GetEncoding(all[i].CodePage2) : Encoding.Default;
                all[i].MasterDataReader.Initialize(masterReader, all[i].MasterColumn, masterReader.GetOrdinal(all[i].MasterColumn.Name), Store.MasterRow, masterEncodings);
                all[i].TargetDataReader.Initialize(targetReader, all[i].TargetColumn, targetReader.GetOrdinal(all[i].TargetColumn.Name), Store.TargetRow, targetEncodings);
            }

            try
            {
                bool hasMaster = masterReader.Read();
                bool hasTarget = targetReader.Read();
                object[] masterValues = hasMaster ? ReadRow(all, true) : null;
                object[] targetValues = hasTarget ? ReadRow(all, false) : null;
                while (hasMaster || hasTarget)
                {
                    CurrentProject.CheckCancel();
                    int order;
                    if (!hasTarget)
                        order = -1;
                    else if (!hasMaster)
                        order = 1;
                    else
                        order = CompareKeys(keyColumns, masterValues, targetValues);

                    if (order < 0)
                    {
                        Store.MasterOnlyRowsStore.InsertRow(masterValues, null);
                    }
                    else if (order > 0)
                    {
                        Store.TargetOnlyRowsStore.InsertRow(targetValues, null);
                    }
                    else
                    {
                        bool[] diffs = new bool[all.Length];
                        bool different = false;
                        for (int i = keyColumns.Length; i < all.Length; i++)
                        {
                            if (all[i].Compare(masterValues[i], targetValues[i], all[i], CurrentProject) != 0)
                            {
                                diffs[i] = true;
                                different = true;
                            }
                        }
                        if (different)
                            Store.DifferentRowsStore.InsertRow(masterValues, targetValues, diffs);
                        else
                            Store.EqualRowsStore.InsertRow(masterValues, null);
                    }

                    if (order <= 0)
                    {
                        hasMaster = masterReader.Read();
                        masterValues = hasMaster ? ReadRow(all, true) : null;
                    }
                    if (order >= 0)
                    {
                        hasTarget = targetReader.Read();
                        targetValues = hasTarget ? ReadRow(all, false) : null;
                    }
                }
            }
            catch
            {
                Store.AbortInsert();
                throw;
            }

            Store.EndInsert();
            Store.EndWrite();
        }

        private static object[] ReadRow(CatalogDataColumn[] all, bool master)
        {
            object[] values = new object[all.Length];
            for (int i = 0; i < all.Length; i++)
            {
                values[i] = master ? all[i].MasterDataReader.ReadData() : all[i].TargetDataReader.ReadData();
            }
            return values;
        }

        private int CompareKeys(CatalogDataColumn[] keyColumns, object[] masterValues, object[] targetValues)
        {
            for (int i = 0; i < keyColumns.Length; i++)
            {
                int result = keyColumns[i].Compare(masterValues[i], targetValues[i], keyColumns[i], CurrentProject);
                if (result != 0)
                    return result;
            }
            return 0;
        }

        /// <summary>
        /// Records the row count a data source read for one side.
        /// </summary>
        internal void UpdateRowCount(long count, bool isMaster)
        {
            if (isMaster)
                m_rowMasterCount = count;
            else
                m_rowTargetCount = count;
        }

        #endregion

        #region Synchronize

        public virtual void ScriptHeader(StreamWriter stream, bool needGenerateJustSummariesAndWarnings)
        {
        }

        public virtual void ScriptFooter(StreamWriter stream, bool needGenerateJustSummariesAndWarnings)
        {
        }

        protected void ScriptHeaderForSubObjects(StreamWriter stream, ISqlObject obj, CommentedSubObject subObject)
        {
            stream.Write(CommentsHelper.GetComment(CurrentProject.Options, "Drop " + subObject.ToString().ToLowerInvariant() + "es of " + obj.QualifiedName));
        }

        protected void ScriptFooterForSubObjects(StreamWriter stream, ISqlObject obj, CommentedSubObject subObject)
        {
            stream.Write(CommentsHelper.GetComment(CurrentProject.Options, "Recreate " + subObject.ToString().ToLowerInvariant() + "es of " + obj.QualifiedName));
        }

        /// <summary>
        /// Writes the statements that make the destination rows equal to the source rows: deletes
        /// of rows only in the destination, updates of different rows and inserts of rows only in
        /// the source, each kind as the synchronization options allow and only for checked rows.
        /// </summary>
        public override bool Synchronize(StreamWriter before, StreamWriter after)
        {
            if (!Compared || !IncludeInSyncScript)
            {
                return true;
            }
            CatalogDataColumn[] keyColumns = Key.ComparisonKeyColumns;
            CatalogDataColumn[] dataColumns = GetCompareColumns(true);
            CatalogDataColumn[] all = new CatalogDataColumn[keyColumns.Length + dataColumns.Length];
            keyColumns.CopyTo(all, 0);
            dataColumns.CopyTo(all, keyColumns.Length);
            string destination = SqlHelper.BuildQualifiedName(OwnerDestination, NameDestination);
            bool master2Target = CurrentProject.Master2Target;
            var sync = CurrentProject.Options.DataSynchronization;

            ScriptHeader(after, false);
            Store.BeginRead();

            bool deleteDestinationOnly = master2Target ? sync.SynchronizeTargetOnlyRecords : sync.SynchronizeMasterOnlyRecords;
            if (deleteDestinationOnly)
            {
                // Destination-only rows carry the destination side's values.
                ForEachCheckedRow(Store.DestinationOnlyRowsStore, all.Length, (values, offset) =>
                {
                    after.Write("DELETE FROM " + destination + " WHERE " + BuildWhere(keyColumns, values, offset, false) + "\r\n");
                });
            }

            if (sync.SynchronizeDifferentRecords)
            {
                // Different rows hold the master values first, then the target values.
                ForEachCheckedRow(Store.DifferentRowsStore, all.Length, (values, offset) =>
                {
                    int sourceOffset = master2Target ? 0 : all.Length;
                    int destinationOffset = master2Target ? all.Length : 0;
                    StringBuilder set = new StringBuilder();
                    for (int i = keyColumns.Length; i < all.Length; i++)
                    {
                        if (!all[i].Helper.IsDestinationColumnSynchronizable)
                            continue;
                        if (all[i].Compare(values[i], values[i + all.Length], all[i], CurrentProject) == 0)
                            continue;
                        if (set.Length > 0)
                            set.Append(", ");
                        set.Append(SqlHelper.SquareQuoted(all[i].DestinationColumn.Name)).Append('=')
                            .Append(FormatSetValue(all[i], values[sourceOffset + i]));
                    }
                    if (set.Length > 0)
                    {
                        after.Write("UPDATE " + destination + " SET " + set + " WHERE " + BuildWhere(keyColumns, values, destinationOffset, false) + "\r\n");
                    }
                });
            }

            bool insertSourceOnly = master2Target ? sync.SynchronizeMasterOnlyRecords : sync.SynchronizeTargetOnlyRecords;
            if (insertSourceOnly)
            {
                ForEachCheckedRow(Store.SourceOnlyRowsStore, all.Length, (values, offset) =>
                {
                    StringBuilder names = new StringBuilder();
                    StringBuilder literals = new StringBuilder();
                    for (int i = 0; i < all.Length; i++)
                    {
                        if (!all[i].IsInComparisonKey && !all[i].Helper.IsDestinationColumnSynchronizable)
                            continue;
                        if (names.Length > 0)
                        {
                            names.Append(", ");
                            literals.Append(", ");
                        }
                        names.Append(SqlHelper.SquareQuoted(all[i].DestinationColumn.Name));
                        literals.Append(FormatSetValue(all[i], values[i]));
                    }
                    after.Write("INSERT INTO " + destination + " (" + names + ") VALUES (" + literals + ")\r\n");
                });
            }

            Store.EndRead();
            ScriptFooter(after, false);
            after.Write(Delimiter);
            return true;
        }

        private protected string FormatSetValue(CatalogDataColumn column, object value)
        {
            string literal = column.Helper.SourceColumnForScriptFormatter(value);
            string format = column.Helper.DestinationColumnForSetFormat;
            if (value is DBNull || value == null || string.IsNullOrEmpty(format))
                return literal;
            return string.Format(format, literal);
        }

        private string BuildWhere(CatalogDataColumn[] keyColumns, object[] values, int offset, bool unused)
        {
            StringBuilder where = new StringBuilder();
            for (int i = 0; i < keyColumns.Length; i++)
            {
                if (where.Length > 0)
                    where.Append(" AND ");
                object value = values[offset + i];
                if (value is DBNull || value == null)
                {
                    where.Append(SqlHelper.SquareQuoted(keyColumns[i].DestinationColumn.Name)).Append(" IS NULL");
                }
                else
                {
                    where.Append(string.Format(keyColumns[i].Helper.DestinationColumnForWhereFormat,
                        keyColumns[i].Helper.DestinationKeyColumnForScriptFormatter(value)));
                }
            }
            return where.ToString();
        }

        /// <summary>
        /// Hands each checked row of the store to the action, batch by batch, with the check
        /// field left out of the values.
        /// </summary>
        private static void ForEachCheckedRow(DataStoreTable store, int width, Action<object[], int> action)
        {
            if (store.RowCount == 0)
                return;
            int rowIndex = 0;
            for (int batch = 0; batch < store.BatchCount; batch++)
            {
                DataTable rows = store.DirectBatch(batch);
                foreach (DataRow row in rows.Rows)
                {
                    if (store.GetRowCheckedState(rowIndex))
                    {
                        object[] values = new object[rows.Columns.Count - 1];
                        for (int i = 1; i < rows.Columns.Count; i++)
                            values[i - 1] = row[i];
                        action(values, 0);
                    }
                    rowIndex++;
                }
            }
        }

        #endregion
    }
}
