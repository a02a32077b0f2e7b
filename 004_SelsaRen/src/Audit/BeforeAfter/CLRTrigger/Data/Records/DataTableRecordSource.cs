using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using SelsaRen.Audit.BeforeAfter;
namespace SelsaRen.Audit.BeforeAfter.CLRTrigger.Data.Records
{
    /// <summary>
    /// General.
    /// </summary>
    public class DataTableRecordSource : IRecordSource, IDisposable
    {
        /// <summary>
        /// The m_record source.
        /// </summary>
        private DataTable m_recordSource;

        /// <summary>
        /// The m_current row.
        /// </summary>
        private int m_currentRow;

        /// <summary>
        /// The m_table columns.
        /// </summary>
        private List<string> m_TableColumns;

        /// <summary>
        /// The m_columns calced.
        /// </summary>
        private bool m_columnsCalced;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:SelsaRen.Audit.BeforeAfter.CLRTrigger.Data.Records.DataTableRecordSource"/> class.
        /// </summary>
        /// <param name="recordSource">
        /// The record source.
        /// </param>
        public DataTableRecordSource(DataTable recordSource)
        {
            if (recordSource == null)
            {
                throw new ArgumentNullException("recordSource");

            }

            // Starts before the first row so the first NextRecord call lands on row 0.
            m_currentRow = -1;
            m_recordSource = recordSource;

        }

        /// <summary>
        /// The dispose.
        /// </summary>
        public void Dispose()
        {
            // Any exception raised while disposing the table is discarded, so Dispose itself never
            // throws.
            try
            {
                m_recordSource.Dispose();
            }
            catch
            {
            }

        }

        /// <summary>
        /// The next record.
        /// </summary>
        /// <returns>
        /// The <see cref="RecordWrapper"/>.
        /// </returns>
        public RecordWrapper NextRecord()
        {
            // The index advances before the bounds check, so every call after the last row returns
            // null.
            m_currentRow++;

            if (m_currentRow > m_recordSource.Rows.Count - 1)
            {
                return null;
            }

            // Column names are read once, on the first row actually returned; an empty table never
            // reads them.
            CalcColumns();

            var _record = new RecordWrapper();

            foreach (var _columnName in m_TableColumns)
            {
                // Each value is copied from the current row by column name, so RowValues holds one
                // entry for every column of the table.
                _record.RowValues[_columnName] = m_recordSource.Rows[m_currentRow][_columnName];
            }

            return _record;

        }

        /// <summary>
        /// The record count.
        /// </summary>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public int RecordCount()
        {
            return m_recordSource.Rows.Count;
        }

        /// <summary>
        /// The calc columns.
        /// </summary>
        private void CalcColumns()
        {
            if (m_columnsCalced)
            {
                return;
            }

            m_columnsCalced = true;

            m_TableColumns = new List<string>();

            foreach(var _dataColumn in m_recordSource.Columns)
            {
                m_TableColumns.Add(((DataColumn)_dataColumn).ColumnName);

            }

        }
    }
}
