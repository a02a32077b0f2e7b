// Reading one data-source row of a grid view as the type the view lists.
using System.Collections;
using DevExpress.XtraGrid.Views.Grid;

namespace SelsaRen.SourceControl.Presentation.Options.Views.Filtering
{
    public static class GridViewExtensions
    {
        public static bool GetDataRow<T>(this GridView view, int sourceRowIndex, out T row) where T : class
        {
            var rows = view.DataSource as IList;
            row = rows != null && sourceRowIndex >= 0 && sourceRowIndex < rows.Count ? rows[sourceRowIndex] as T : null;
            return row != null;
        }
    }
}
