/*
 * Exports DataTable or DataSet contents to .xlsx workbooks through ClosedXML. Both SaveFile
 * overloads build a fresh workbook, pass each table to AddWorkSheet to fill one sheet, then save
 * to the given path. AddWorkSheet writes a styled header row and converts each cell, logging and
 * skipping cells that fail. GetZerosOfStringToExcel rewrites string cells in place, and
 * GetSaveDialog prepares the dialog used to pick a target file.
 */
using SelsaRen.Common.Logging;
using ClosedXML.Excel;
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

namespace SelsaRen.Complete.Excel
{
    public class ExcelHelper
    {
        public static void SaveFile(string FileName, DataTable dtData)
        {
            XLWorkbook wb = new XLWorkbook();
            AddWorkSheet(wb, "Sheet1", dtData);
            wb.SaveAs(FileName);
        }

        public static void SaveFile(string FileName, DataSet dsData)
        {
            XLWorkbook wb = new XLWorkbook();
            for (int i = 0; i < dsData.Tables.Count; i++)
            {
                // Sheets are numbered from 1 in table order, so a DataSet with three tables yields
                // Sheet1, Sheet2 and Sheet3; table names are ignored.
                AddWorkSheet(wb, "Sheet" + (i + 1), dsData.Tables[i]);
            }
            wb.SaveAs(FileName);
        }

        private static void AddWorkSheet(XLWorkbook wb, string Name, DataTable dtData)
        {
            IXLWorksheet ws = wb.Worksheets.Add(Name);

            for (int currentCol = 0; currentCol < dtData.Columns.Count; currentCol++)
            {
                // Each header drops as many trailing characters as the column index has digits:
                // index 0 turns "Name0" into "Name", and index 12 turns "Price12" into "Price". A
                // name shorter than that count makes Remove throw, and since this loop is outside
                // the per-cell try, the exception leaves the method.
                int iLen = currentCol.ToString().Length;
                ws.Cell(1, currentCol + 1).Value = dtData.Columns[currentCol].ColumnName.Remove(
                   dtData.Columns[currentCol].ColumnName.Length - iLen, iLen);
            }

            // Data starts at worksheet row 2, because row 1 holds the headers and ClosedXML counts
            // rows and columns from 1.
            for (int currentRow = 0; currentRow < dtData.Rows.Count; currentRow++)
            {
                for (int currentCol = 0; currentCol < dtData.Columns.Count; currentCol++)
                {
                    try
                    {
                        bool IsNull = false;
                        double number;

                        object currentValue = dtData.Rows[currentRow].ItemArray[currentCol];
                        Type type = currentValue.GetType();

                        // SqlDateTime cells get a format that includes the time, while plain
                        // DateTime cells get a date-only one; the format is set before the value
                        // is written.
                        if (typeof(System.Data.SqlTypes.SqlDateTime) == type)
                        {
                            ws.Cell(currentRow + 2, currentCol + 1).Style.DateFormat.Format = "yyyy-MM-dd HH:mm:ss.000";
                        }

                        if (typeof(DateTime) == type)
                        {
                            ws.Cell(currentRow + 2, currentCol + 1).Style.DateFormat.Format = "yyyy-MM-dd";
                        }

                        // Values that expose Value and IsNull properties, such as the SqlTypes
                        // structs, are unwrapped by reflection. A non-null one whose Value text
                        // parses as a double, for example a SqlInt32 of 42, is written as the
                        // number 42. Anything else goes in as the raw row value.
                        PropertyInfo valueProperty = type.GetProperty("Value");
                        PropertyInfo isNullProperty = type.GetProperty("IsNull");

                        if (isNullProperty != null)
                        {
                            IsNull = (bool)isNullProperty.GetValue(currentValue);
                        }

                        if (!IsNull && valueProperty != null && double.TryParse(valueProperty.GetValue(currentValue).ToString(), out number))
                        {
                            ws.Cell(currentRow + 2, currentCol + 1).Value = number;
                        }
                        else
                        {
                            ws.Cell(currentRow + 2, currentCol + 1).Value = dtData.Rows[currentRow][currentCol];
                        }
                    }
                    catch (Exception e)
                    {
                        // A failing cell is logged and may be left without a value; the loop
                        // continues with the next cell.
                        Logger.Exception(e);
                    }
                }
            }
            IXLRow row = ws.Row(1);
            row.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            row.Style.Font.Bold = true;
            row.Style.Font.FontSize = 12;
            row.Style.Fill.SetBackgroundColor(XLColor.Silver);

            // Column widths are fitted to content only for sheets with at most 5000 data rows;
            // larger sheets keep the default widths.
            if (dtData.Rows.Count < 5001)
            {
                ws.Columns().AdjustToContents();
            }
        }

        /// <summary>
        /// Prefixes an apostrophe to every value in each column whose type name contains "String",
        /// changing the DataSet in place. A DBNull value becomes a lone apostrophe, and each
        /// further call adds another apostrophe.
        /// </summary>
        public static void GetZerosOfStringToExcel(DataSet dataSet)
        {
            foreach (DataTable item in dataSet.Tables)
            {
                var cellColumnIndex = 0;
                foreach (DataColumn currentCol in item.Columns)
                {
                    var cellRowIndex = 0;
                    if (currentCol.DataType.Name.Contains("String"))
                    {
                        foreach (DataRow currentRow in item.Rows)
                        {
                            item.Rows[cellRowIndex][cellColumnIndex] = "'" + item.Rows[cellRowIndex][cellColumnIndex];
                            ++cellRowIndex;
                        }
                    }
                    ++cellColumnIndex;
                }
            }
        }

        /// <summary>
        /// Returns a dialog that has not yet been shown, set to .xlsx files on the desktop, with a
        /// default name stamped to the millisecond so repeated exports get distinct names; the
        /// caller shows it and disposes it.
        /// </summary>
        public static SaveFileDialog GetSaveDialog()
        {
            var dialog = new SaveFileDialog();
            dialog.Filter = "Excel Files (*.xlsx)|*.xlsx|All Files (*.*)|*.*";
            dialog.Title = "Save as";
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            dialog.FileName = "Excel file " + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss.fff") + ".xlsx";
            dialog.SupportMultiDottedExtensions = true;

            return dialog;
        }
    }
}
