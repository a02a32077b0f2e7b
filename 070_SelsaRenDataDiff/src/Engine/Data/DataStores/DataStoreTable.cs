/*
 * Holds one category of compared rows: every row is written once to a DataSerializer file, and
 * fixed-size batches are read back into a small DataTable for display. BeginInsert builds the
 * table schema and hands the column type codes to the serializer. InsertRow then appends each row
 * and records the file position at the start of every batch, and EndInsert creates the check bit
 * array with all rows checked. The Batch setter and Select load one batch through DirectBatch. The
 * static current field is shared by all instances, so only one table keeps its rows loaded at a
 * time.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;
using SelsaRen.Common.Logging;
using SelsaRen.Common.ScriptMetadata;
using SelsaRen.Common.Scripting;

namespace SelsaRen.DataDiff.Engine.Data.DataStores
{
    /// <summary>
    /// Represents compare data container.
    /// </summary>
    public class DataStoreTable : IDisposable
    {
        /// <summary>
        /// Name of the boolean check column that BeginInsert adds at ordinal 0 of Rows.
        /// </summary>
        public const string CheckField = "DDB28909F8D54F6298CEEBC9364F2B45";
        public const string UniqueFieldPart = "E499B8EAF81D442786C698E7ECEB5492";

        /// <summary>
        /// OnColumnAddError joins these two strings into one exception message.
        /// </summary>
        public const string ColumnAddErrorMessage1 = "Duplicate column name.";
        public const string ColumnAddErrorMessage2 = "Column [{0}]  already exist in table.";

        /// <summary>
        /// Every check change and every reset sets this to true; its setter is private, so only
        /// this class changes it.
        /// </summary>
        protected bool IsChecksChanged { get; private set; } = true;

        /// <summary>
        /// Static, so it is shared by every DataStoreTable. Select clears the rows of the table
        /// held here before taking its place. BeginInsert and AbortInsert set it to null, so the
        /// next Select reloads.
        /// </summary>
        static DataStoreTable current = null;

        /// <summary>
        /// -1 means no batch chosen yet; the Batch setter ignores negative values, so Select with
        /// -1 loads nothing.
        /// </summary>
        int batch = -1;
        ISqlTabledObjectColumn[] columnsCache = null;


        /// <summary>
        /// Initializes a new instance of the DataStoreTable class.
        /// </summary>
        /// <param name="serializer"></param>
        internal DataStoreTable(DataSerializer serializer)
        {
            Serializer = serializer;
            rows = new DataTable();

            SetEventHandlers();
        }

        /// <summary>
        /// Gets current batch.
        /// </summary>
        public int Batch
        {
            get { return batch; }
            set
            {
                // Invalid requests are silently ignored and leave Rows unchanged; with 40 rows and
                // BatchCount 3, a value of 3 is dropped.
                if (RowCount == 0 || value < 0 || value >= BatchCount)
                    return;

                batch = value;

                // The new table comes from DirectBatch, so the ColumnChanged handler must be
                // attached again to it.
                Rows.Clear();
                rows = DirectBatch(batch);
                SetEventHandlers();
            }
        }

        /// <summary>
        /// Gets row batch count.
        /// </summary>
        public int BatchCount { get; set; }

        /// <summary>
        /// Gets checked row count.
        /// </summary>
        public int CheckedRowCount { get; private set; }

        /// <summary>
        /// Bit array each 1 specifies checked and each 0 specifies unchecked row
        /// </summary>
        internal BitArray Checks { get; private set; }

        /// <summary>
        /// Entry i-1 holds the column matched to reader field i, or null when the field is unnamed
        /// or unmatched.
        /// </summary>
        internal ISqlTabledObjectColumn[] ColumnsCache
        {
            get { return columnsCache; }
        }

        /// <summary>
        /// Gets the row count of source table.
        /// </summary>
        public int RowCount { get; set; }

        /// <summary>
        /// Holds at most one batch of rows, plus the check column at ordinal 0.
        /// </summary>
        DataTable rows;
        /// <summary>
        /// Gets actual data.
        /// </summary>
        public DataTable Rows
        {
            get { return rows; }
        }

        /// <summary>
        /// Used for writing\reading binary data.
        /// </summary>
        internal DataSerializer Serializer { get; private set; }

        /// <summary>
        /// One TypeCode for each data column added in BeginInsert, in column order; it is given to
        /// Serializer.Init both before writing and before reading.
        /// </summary>
        ArrayList typeCodes = new ArrayList();
        /// <summary>
        /// Gets the list of type codes.
        /// </summary>
        internal ArrayList TypeCodes
        {
            get { return typeCodes; }
        }

        /// <summary>
        /// Entry k is the serializer position of row k * DataStore.BatchSize; DirectBatch seeks to
        /// it.
        /// </summary>
        ArrayList batchPositions = new ArrayList();
        /// <summary>
        /// Gets the list of batch positions in file.
        /// </summary>
        internal ArrayList BatchPostions
        {
            get { return batchPositions; }
        }

        #region IDisposable Members

        /// <summary>
        /// Implements Dispose() from IDisposable interface.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Public

        /// <summary>
        /// Changes state of all rows.
        /// </summary>
        /// <param name="state">Checked or unchecked</param>
        public void ChangeAllRowsCheckState(bool state)
        {
            // Checks is null until EndInsert; the count is still set.
            if (Checks != null)
                Checks.SetAll(state);
            if (state)
                CheckedRowCount = RowCount;
            else
                CheckedRowCount = 0;

            IsChecksChanged = true;
        }

        /// <summary>
        /// Changes state of row.
        /// </summary>
        /// <param name="index">Row position</param>
        /// <param name="state">Checked or unchecked</param>
        public void ChangeRowCheckState(int index, bool state)
        {
            // Throws if Checks is null. CheckedRowCount moves by one on every call without
            // comparing with the bit's previous value.
            Checks.Set(index, state);
            if (state)
                CheckedRowCount++;
            else
                CheckedRowCount--;

            IsChecksChanged = true;
        }

        /// <summary>
        /// Gets state of row.
        /// </summary>
        /// <param name="index">Row position</param>
        /// <returns>State of speciefied row</returns>
        public bool GetRowCheckedState(int index)
        {
            return Checks[index];
        }

        /// <summary>
        /// Makes, segment active.
        /// </summary>
        public void Select()
        {
            // This table's batch is already loaded, so there is nothing to do.
            if (current == this)
                return;
            if (current != null)
                current.ClearRows();

            // Reassigning the stored index through the setter reloads that batch from the file,
            // because its rows may have been cleared when another table was selected.
            Batch = batch;
            current = this;
        }
        #endregion

        #region Protected

        /// <summary>
        /// Rows clearing.
        /// </summary>
        protected void ClearRows()
        {
            // Only rows are removed; columns stay, so DirectBatch can still clone the schema.
            if (RowCount > 0)
                Rows.Rows.Clear();
        }

        /// <summary>
        /// Releases all resources used by this DataStoreTable.
        /// </summary>
        /// <param name="disposing">Indicates whether disposing or not</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                rows.Dispose();
            }
        }


        /// <summary>
        /// Uses an ordinal, case-sensitive match and returns the first hit or null; the cast throws
        /// if the matched column is not an ISqlTabledObjectColumn.
        /// </summary>
        protected static ISqlTabledObjectColumn GetColumnByName(ColumnsCollection cc, string name)
        {
            ISqlTabledObjectColumn result = null;
            foreach (IColumn c in cc)
            {
                if (string.Compare(c.Name, name, StringComparison.Ordinal) == 0)
                {
                    result = (ISqlTabledObjectColumn)c;
                    break;
                }
            }

            return result;
        }

        protected static void InitColumnsCache(ColumnsCollection columns, IDataReader reader, out ISqlTabledObjectColumn[] clmnsCache)
        {
            if (reader.FieldCount > 0)
            {
                // Reader field 0 gets no slot: a reader with 4 fields yields a cache of 3 entries
                // for fields 1 to 3.
                clmnsCache = new ISqlTabledObjectColumn[reader.FieldCount - 1];

                for (int i = 1; i < reader.FieldCount; i++)
                {
                    string name = reader.GetName(i);
                    if (string.IsNullOrEmpty(name))
                    {
                        clmnsCache[i - 1] = null;
                    }
                    else
                    {
                        clmnsCache[i - 1] = GetColumnByName(columns, name);
                    }
                }
            }
            else
            {
                // A reader with no fields yields an empty cache.
                clmnsCache = new ISqlTabledObjectColumn[0];
            }
        }

        protected void OnColumnAddError(IColumn col)
        {
            // Logs the duplicate and every existing column name, then throws, which stops
            // BeginInsert.
            Logger.Error("BeginInsert error. Column {0} already exist in table", col.Name);

            StringBuilder sb = new StringBuilder();

            foreach (DataColumn c in Rows.Columns)
            {
                if (sb.Length > 0)
                    sb.Append(", ");
                sb.Append(c.ColumnName);
            }

            Logger.Error("rows.Columns: {0}", sb);

            throw new
                InvalidOperationException(ColumnAddErrorMessage1 + string.Format(ColumnAddErrorMessage2, col.Name));
        }
        #endregion

        #region Internal

        internal void AbortInsert()
        {
            // Returns the table to an empty, schema-less state with no type codes and no Checks.
            rows.Clear();
            rows.Columns.Clear();
            RowCount = 0;
            CheckedRowCount = 0;
            BatchCount = 0;
            BatchCount = 0;
            IsChecksChanged = true;
            current = null;
            typeCodes.Clear();
            Checks = null;
        }


        /// <summary>
        /// Prepares this store for data loading.
        /// </summary>
        /// <param name="readers"></param>
        /// <param name="to"></param>
        internal virtual void BeginInsert(IDataReader[] readers, ITabledObject[] to)
        {
            rows.Clear();
            rows.Columns.Clear();
            RowCount = 0;
            CheckedRowCount = 0;
            BatchCount = 0;
            BatchCount = 0;
            IsChecksChanged = true;
            current = null;
            typeCodes.Clear();
            Checks = null;
            batchPositions.Clear();

            //Init buffers
            IDataReader reader = readers[0];
            // This base version builds its schema only from readers[0] and to[0].
            InitColumnsCache(to[0].Columns, reader, out columnsCache);

            //Init columns
            DataColumn c = Rows.Columns.Add(CheckField, typeof(bool));
            c.Caption = string.Empty;

            for (int i = 1; i < reader.FieldCount; i++)
            {
                ISqlTabledObjectColumn column = columnsCache[i - 1];
                // Unmatched fields get neither a DataColumn nor a type code, so the table can have
                // fewer data columns than the reader has fields.
                if (column == null)
                    continue;

                System.Type t = typeof(string);
                TypeCode tc;
                // The SerializationMap type is preferred; the reader's own field type is the
                // fallback.
                if (!SerializationMap.GetDataType(column, out t, out tc))
                {
                    t = reader.GetFieldType(i);
                    tc = Type.GetTypeCode(t);
                }

                IColumn col = column;
                // A repeated column name throws through OnColumnAddError.
                if (!Rows.Columns.Contains(col.Name))
                {
                    c = Rows.Columns.Add(col.Name, t);
                    c.Caption = col.Name;
                    TypeCodes.Add(tc);
                }
                else
                {
                    OnColumnAddError(col);
                }
            }

            // The serializer learns the type codes in the same order as table columns 1 to n.
            Serializer.Init((TypeCode[]) TypeCodes.ToArray(typeof(TypeCode)));
        }

        /// <summary>
        /// Finishes data load.
        /// </summary>
        internal virtual void EndInsert()
        {
            // Sized to the final RowCount with every row checked; this must run before any check
            // change or DirectBatch call, since both index Checks.
            Checks = new BitArray(RowCount);
            Checks.SetAll(true);
            CheckedRowCount = RowCount;
        }

        /// <summary>
        /// Inserts row at the end of table.
        /// </summary>
        /// <param name="masterValues">Master row values.</param>
        /// <param name="targetValues">Target row values.</param>
        internal virtual void InsertRow(object[] masterValues, object[] targetValues, bool[] diffs = null)
        {
            // A new batch starts every BatchSize rows: with 15, rows 0, 15 and 30 record
            // positions, so 31 rows give BatchCount 3.
            if (RowCount % DataStore.BatchSize == 0)
            {
                batchPositions.Add(Serializer.Position);
                BatchCount++;
            }

            // Master values come first, then target values, in one record; either side may be
            // null, and diffs is passed through unchanged.
            ArrayList al = new ArrayList();
            if (masterValues != null)
                al.AddRange(masterValues);
            if (targetValues != null)
                al.AddRange(targetValues);

            Serializer.Write(al, diffs);

            RowCount++;
        }

        /// <summary>
        /// Sets the list of column captions.
        /// </summary>
        /// <param name="captions">Captions</param>
        internal void SetColumnCaptions(string[] captions)
        {
            // Starts at 1 to skip the check column, so captions needs at least Columns.Count - 1
            // entries.
            for (int i = 1; i < rows.Columns.Count; i++)
            {
                rows.Columns[i].Caption = captions[i - 1];
            }
        }

        /// <summary>
        /// Sets the columns names for table
        /// </summary>
        /// <param name="names">Columns names</param>
        internal void SetColumnNames(string[] names)
        {
            // Same offset as SetColumnCaptions: names[i - 1] renames column i.
            for (int i = 1; i < rows.Columns.Count; i++)
            {
                rows.Columns[i].ColumnName = names[i - 1];
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Adds additional event handlers.
        /// </summary>
        internal void SetEventHandlers()
        {
            // The handler is tied to the current DataTable, so it is added again whenever rows is
            // replaced.
            Rows.ColumnChanged += new DataColumnChangeEventHandler(this.ColumnChanged);
        }

        #region Row Checks changing
        internal void ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Column.Ordinal == 0 /* check column */)
            {
                // Turns the row's place in the loaded batch into a global index: batch 2, row 4
                // gives 2 * 15 + 4 = 34.
                Checks.Set(batch * DataStore.BatchSize + rows.Rows.IndexOf(e.Row), (bool)e.ProposedValue);
                if ((bool)e.ProposedValue)
                    CheckedRowCount++;
                else
                    CheckedRowCount--;

                IsChecksChanged = true;
            }
        }
        #endregion
        #endregion

        #region InlineProviders
        /// <summary>
        /// Gets batch without caching.
        /// </summary>
        /// <param name="index">Batch index</param>
        /// <returns>Read only source</returns>
        internal DataTable DirectBatch(int index)
        {
            if (RowCount == 0 ||
                index < 0 || index >= BatchCount)
                return null;

            // Clone copies the schema, including the check column, without any rows.
            DataTable result = rows.Clone();
            result.MinimumCapacity = DataStore.BatchSize;

            // Size of the requested batch: with RowCount 40 and index 2, lbound is 45, so bs = 40
            // - 30 = 10; full batches get 15.
            int lbound = (index + 1) * DataStore.BatchSize;
            int bs;
            if (RowCount < lbound)
                bs = RowCount - index * DataStore.BatchSize;
            else
                bs = DataStore.BatchSize;

            // Seeks to the recorded batch start and resets the type codes before reading.
            Serializer.Position = (long)batchPositions[index];
            Serializer.Init((TypeCode[]) TypeCodes.ToArray(typeof(TypeCode)));
            ArrayList values = new ArrayList();
            for (int i = 0; i < bs; i++)
            {
                // The row is created with only its check value; the serialized values fill columns
                // 1 onward.
                result.Rows.Add(new object[] { Checks[index * DataStore.BatchSize + i] });
                Serializer.Read(ref values);

                for (int j = 0; j < values.Count; j++)
                {
                    result.Rows[i][j + 1] = values[j];
                }

                // The buffer is reused for the next row, so it is emptied here.
                values.Clear();
            }

            return result;
        }
        #endregion
    }
}
