using System.Collections.Generic;
using System.Linq;
using System;
using System.Data;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    /// <summary>
    /// Data for building the before change/after change report
    /// </summary>
    public class BeforeAfterDataSource
    {
        /// <summary>
        /// Complete before after data
        /// </summary>
        public IEnumerable<BeforeAfterChangeView> BeforeAfterChanges { get; set; }

        /// <summary>
        /// Creates a report specific datatable from the beforeAfterData
        /// </summary>
        internal DataTable GetReportAfterData(Guid id, OperationType operation)
        {
            // The table is always returned, even when the event has no changes. In that case it
            // has no columns and no rows.
            var reportDataTable = new DataTable("Changes");

            // This is a deferred query. Each later Any, Select or Where enumerates
            // BeforeAfterChanges again, and decryption happens again each time it is read.
            var beforeAfterChanges = BeforeAfterChanges.Where(bac => bac.BeforeAfterEventId == id);

            // This guard must stay: AddColumns reads the RowId of the first change, which would be
            // null on an empty set.
            if (beforeAfterChanges.Any())
            {
                // Columns must exist before rows are added, because the row builders index DataRow
                // by column name.
                AddColumns(reportDataTable, beforeAfterChanges, operation);
                AddRows(reportDataTable, beforeAfterChanges, operation);
            }

            return reportDataTable;
        }

        /// <summary>
        /// Creates and adds rows to the report datatable
        /// </summary>
        private void AddRows(DataTable table, IEnumerable<BeforeAfterChangeView> beforeAfterChanges, OperationType operation)
        {
            // Entries come as rows per column, we need to group them in order to make it as they relate to the same row
            var rows = beforeAfterChanges.Select(bac => bac.RowId).Distinct().ToList();
            // Each distinct RowId produces one report row for insert or delete, and two rows
            // (before and after) for update.
            foreach (var row in rows)
            {
                // Get the current row
                IEnumerable<BeforeAfterChangeView> rowChanges = beforeAfterChanges.Where(bac => bac.RowId == row);
                // Any other operation value adds no rows, which leaves a table with columns but no
                // rows.
                switch(operation)
                {
                    case OperationType.Insert:
                        AddInsertedRow(table, rowChanges);
                        break;
                    
                    case OperationType.Update:
                        AddUpdatedRow(table, rowChanges);
                        break;
                   
                    case OperationType.Delete:
                        AddDeletedRow(table, rowChanges);
                        break;
                }
            }
        }

        /// <summary>
        /// Creates and adds columns to the report datatable
        /// </summary>
        private void AddColumns(DataTable table, IEnumerable<BeforeAfterChangeView> beforeAfterChanges, OperationType operation)
        {
            BeforeAfterChangeView firstChange = beforeAfterChanges.FirstOrDefault();
            // For insert and delete, columns are taken only from the first row's changes. A column
            // that appears only on a later row would not be in the table.
            List<BeforeAfterChangeView> distinctColumns = beforeAfterChanges.Where(bac => bac.RowId == firstChange.RowId).ToList();

            if (operation == OperationType.Update)
            {
                // For updates we need a column that says which row is before and which is after
                table.Columns.Add(new DataColumn("Row type", typeof(string)));
                // For update, the columns are the union of column names across all rows. Duplicate
                // names are removed, because adding a duplicate DataColumn name throws.
                table.Columns.AddRange(beforeAfterChanges.Select(c => c.ColumnName).Distinct().Select((v) => new DataColumn(v, typeof(string))).ToArray());
            }
            else
                table.Columns.AddRange(distinctColumns.Select(v => v.ColumnName).Distinct().Select((v) => new DataColumn(v, typeof(string))).ToArray());
        }

        /// <summary>
        /// A deleted row shows only decrypted before values.
        /// </summary>
        private void AddDeletedRow(DataTable table, IEnumerable<BeforeAfterChangeView> rowChanges)
        {
            DataRow before = table.NewRow();

            foreach (var change in rowChanges)
                before[change.ColumnName] = change.BeforeValueText;

            table.Rows.Add(before);
        }

        /// <summary>
        /// Each updated row produces a "Before:" row followed by an "After:" row, both keyed by the
        /// "Row type" column created in AddColumns.
        /// </summary>
        private void AddUpdatedRow(DataTable table, IEnumerable<BeforeAfterChangeView> rowChanges)
        {
            DataRow before = table.NewRow();
            before["Row type"] = "Before:";

            DataRow after = table.NewRow();
            after["Row type"] = "After:";

            foreach (var change in rowChanges)
            {
                before[change.ColumnName] = change.BeforeValueText;
                after[change.ColumnName] = change.AfterValueText;
            }

            table.Rows.Add(before);
            table.Rows.Add(after);
        }

        /// <summary>
        /// An inserted row shows only decrypted after values.
        /// </summary>
        private void AddInsertedRow(DataTable table, IEnumerable<BeforeAfterChangeView> rowChanges)
        {
            DataRow inserted = table.NewRow();

            foreach (var change in rowChanges)
                inserted[change.ColumnName] = change.AfterValueText;

            table.Rows.Add(inserted);
        }

        internal string GetBeforeAfterDataAsString()
        {
            return "";
        }
    }
}
