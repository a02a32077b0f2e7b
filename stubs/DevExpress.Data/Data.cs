// Stand-in for the DevExpress Data library (not served by NuGet): the sort, unbound-column and selection types grids share
using System;
using System.ComponentModel;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }

    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs() : this(CollectionChangeAction.Refresh, -1) { }
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow)
        {
            Action = action;
            ControllerRow = controllerRow;
        }
        public CollectionChangeAction Action { get; }
        public int ControllerRow { get; }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }
}

namespace DevExpress.Data
{
    /// <summary>A list whose rows have detail lists (master-detail rows of the grid).</summary>
    public interface IRelationList
    {
        int RelationCount { get; }
        string GetRelationName(int index, int relationIndex);
        bool IsMasterRowEmpty(int index, int relationIndex);
        System.Collections.IList GetDetailList(int index, int relationIndex);
    }
}

namespace DevExpress.Data.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>The index of the first element that matches, or -1.</summary>
        public static int FindIndex<T>(this System.Collections.Generic.IEnumerable<T> source, System.Func<T, bool> match)
        {
            int index = 0;
            foreach (T item in source)
            {
                if (match(item))
                    return index;
                index++;
            }
            return -1;
        }
    }
}
