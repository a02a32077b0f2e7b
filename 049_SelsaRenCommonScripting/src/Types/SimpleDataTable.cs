using System;
using System.Collections.Generic;
using System.Data;
using SelsaRen.Common.Scripting.Metadata;
namespace SelsaRen.Common.Scripting.Types
{
    /// <remarks>
    /// This object implemented without inheritance from DataTable for prevent problem with DataSets
    /// </remarks>
    public class SimpleDataTable
    {
        #region constructors
        public SimpleDataTable()
        {
            columns = new SimpleDataColumnCollection(this);
            rows = new SimpleDataRowCollection(this);
        }

        /// <summary>
        /// Rows must exist before columns here, since adding a column reads owner.Rows.Count.
        /// </summary>
        public SimpleDataTable(IEnumerable<MetadataColumn> columns) 
        {
            rows = new SimpleDataRowCollection(this);
            this.columns = new SimpleDataColumnCollection(this, columns);
        }
        #endregion

        #region fields
        protected readonly SimpleDataColumnCollection columns;
        protected readonly SimpleDataRowCollection rows;
        protected string name = string.Empty;
        #endregion

        #region properties
        public SimpleDataColumnCollection Columns
        {
            get { return columns; }
        }

        public SimpleDataRowCollection Rows
        {
            get { return rows; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        #endregion

        #region utils methods
        /// <summary>
        /// Create new row in compatibility with columns count of rows and value will be initialated as <see cref="DBNull.Value"/>
        /// </summary>
        public SimpleDataRow NewRow()
        {
            // NewRow only creates the row; it is not added to Rows until passed to Add.
            SimpleDataRow result = new SimpleDataRow(rows);
            for(int i = 0; i < columns.Count; i++ )
            {
                result[i] = DBNull.Value;
            }
            return result;
        }

        /// <summary>
        /// Add row with specifield values. Values count must equals to columns count of table.
        /// </summary>
        public void AddRow(object[] values)
        {
            // No count check here; a longer array throws from the row constructor, a shorter one
            // leaves nulls.
            SimpleDataRow result = new SimpleDataRow(rows, values);
            rows.Add(result);
        }

        /// <summary>
        /// Clone table in simple format. Create dublicate all rows and columns.
        /// </summary>
        public SimpleDataTable Clone()
        {
            // Columns are added before rows, since the column list cannot change once rows exist.
            SimpleDataTable table = new SimpleDataTable();
            foreach (SimpleDataColumn column in columns)
            {
                table.Columns.Add(column.Clone());
            }
            foreach (SimpleDataRow row in rows)
            {
                // Row values are copied into new arrays, though the objects in them are shared.
                SimpleDataRow newRow = new SimpleDataRow(table.rows, row.ItemArray);
                table.Rows.Add(newRow);
            }
            return table;
        }

        /// <summary>
        /// Get data reader from simple data table
        /// </summary>
        public SimpleDataTableReader GetReader()
        {
            return new SimpleDataTableReader(this);
        }

        /// <summary>
        /// Convert to DataTable. Column types by <see cref="ColumnType"/> and rows
        /// </summary>
        public DataTable ConvertToDataTable()
        {
            var res = new DataTable();
            foreach (SimpleDataColumn column in columns)
            {
                res.Columns.Add(column.Name, TypeHelper.GetSystemType(column.Type));
            }
            foreach (SimpleDataRow row in rows)
            {
                // Values go in raw, so SqlString stays unconverted; DataTable must accept them for
                // the column's system type.
                res.Rows.Add(row.ItemArray);
            }
            return res;
        }
        #endregion
    }
}
