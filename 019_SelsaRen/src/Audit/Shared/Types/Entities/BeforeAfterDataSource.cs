/*
 * Builds a DataTable report of the changes belonging to one before/after event from the decrypted
 * values of BeforeAfterChangeView items. GetReportAfterData filters by event id, then AddColumns
 * defines string columns and AddRows groups changes by RowId and calls the insert, update or
 * delete helper, which fill cells from AfterValueText, both texts, or BeforeValueText
 * respectively. BeforeAfterChanges must be set first, since it is enumerated without a null check.
 */
using SelsaRen.Audit.Shared.Types.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SelsaRen.Audit.Shared.Types.Entities
{
    public class BeforeAfterDataSource
    {
        /// <summary>
        /// Gets or sets the before after changes.
        /// </summary>
        /// <value>
        /// The before after changes.
        /// </value>
        public IEnumerable<BeforeAfterChangeView> BeforeAfterChanges
        {
            get;
            set;
        }

        internal string GetBeforeAfterDataAsString()
        {
            return "";
        }

        internal DataTable GetReportAfterData(Guid id, OperationType operation)
        {
            var table = new DataTable("Changes");
            // The filter is a deferred query, so Any, AddColumns and AddRows each re-enumerate
            // BeforeAfterChanges.
            var beforeAfterChanges = BeforeAfterChanges.Where(bac => bac.BeforeAfterEventId == id);

            // With no matching changes the table named "Changes" is returned with no columns and
            // no rows.
            if (beforeAfterChanges.Any())
            {
                AddColumns(table, beforeAfterChanges, operation);
                AddRows(table, beforeAfterChanges, operation);
            }

            return table;
        }

        private void AddColumns(DataTable table, IEnumerable<BeforeAfterChangeView> beforeAfterChanges, OperationType operation)
        {
            var firstChange = beforeAfterChanges.FirstOrDefault();
            var fullRow = beforeAfterChanges.Where(bac => bac.RowId == firstChange.RowId).ToList();
            // Updates get a leading "Row type" column plus every distinct column name across all
            // changed rows; inserts and deletes take their column names only from the changes
            // sharing the first change's RowId.
            if (operation == OperationType.Update)
            {
                table.Columns.Add(new DataColumn("Row type", typeof(string)));
                table.Columns.AddRange(beforeAfterChanges.Select(c => c.ColumnName).Distinct().Select(v =>  new DataColumn(v, typeof(string))).ToArray());
            }
            else
            {
                table.Columns.AddRange(fullRow.Select(v => v.ColumnName).Distinct().Select(v => new DataColumn(v, typeof(string))).ToArray());
            }
            
        }

        private void AddDeletedRow(DataTable table, IEnumerable<BeforeAfterChangeView> rowChanges)
        {
            DataRow row = table.NewRow();
            foreach (var change in rowChanges)
            {
                row[change.ColumnName] = change.BeforeValueText;
            }
            table.Rows.Add(row);
        }

        private void AddInsertedRow(DataTable table, IEnumerable<BeforeAfterChangeView> rowChanges)
        {
            DataRow row = table.NewRow();
            foreach (var change in rowChanges)
            {
                row[change.ColumnName] = change.AfterValueText;
            }
            table.Rows.Add(row);
        }

        private void AddRows(DataTable table, IEnumerable<BeforeAfterChangeView> beforeAfterChanges, OperationType operation)
        {
            // One table entry per distinct RowId in first-seen order; operation values other than
            // Insert, Update and Delete add no rows, leaving only the header columns.
            foreach (var row in beforeAfterChanges.Select(bac => bac.RowId).Distinct().ToList())
            {
                var rowChanges = beforeAfterChanges.Where(bac => bac.RowId == row);

                switch (operation)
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
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Each changed row yields two table rows, labelled "Before:" and "After:". Example: an
        /// update touching 2 rows in 3 columns gives 4 table rows over 4 columns; cells for columns
        /// a row did not change stay DBNull.
        /// </summary>
        private void AddUpdatedRow(DataTable table, IEnumerable<BeforeAfterChangeView> rowChanges)
        {
            DataRow beforeRow = table.NewRow();
            beforeRow["Row type"] = "Before:";
            DataRow afterRow = table.NewRow();
            afterRow["Row type"] = "After:";
            foreach (var change in rowChanges)
            {
                beforeRow[change.ColumnName] = change.BeforeValueText;
                afterRow[change.ColumnName] = change.AfterValueText;
            }
            table.Rows.Add(beforeRow);
            table.Rows.Add(afterRow);
        }
    }
}
