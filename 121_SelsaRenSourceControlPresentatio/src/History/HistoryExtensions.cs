// The history window's small helpers (a column's text at a row, the row whose object has a key, a repository path
// shown without its project folder and extension).
using System;
using System.IO;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace SelsaRen.SourceControl.Presentation.History
{
    public static class HistoryExtensions
    {
        public static string ValueAt(this GridColumn column, int rowHandle)
        {
            return column.View?.GetRowCellValue(rowHandle, column)?.ToString();
        }

        /// <summary>
        /// The handle of the first row whose object's key is the value; int.MinValue when none is.
        /// </summary>
        public static int Search<T>(this GridView view, Func<T, string> key, string value) where T : class
        {
            for (int rowHandle = 0; rowHandle < view.RowCount; rowHandle++)
            {
                if (view.GetRow(rowHandle) is T row && key(row) == value)
                    return rowHandle;
            }

            return int.MinValue;
        }

        public static string StripProjectAndExtension(this string path)
        {
            if (string.IsNullOrEmpty(path))
                return path;

            var parts = path.Replace('\\', '/').Trim('/').Split('/');
            var withoutProject = parts.Length > 1 ? string.Join("/", parts.Skip(1)) : parts[0];
            return Path.HasExtension(withoutProject)
                ? withoutProject.Substring(0, withoutProject.Length - Path.GetExtension(withoutProject).Length)
                : withoutProject;
        }
    }
}
