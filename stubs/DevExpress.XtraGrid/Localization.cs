// Stand-in for the DevExpress XtraGrid localization: the ids of the grid's menu strings and their English texts.
using System.Collections.Generic;

namespace DevExpress.XtraGrid.Localization
{
    public enum GridStringId
    {
        GridGroupByBoxMenuRemoveBox,
        MenuColumnBestFit,
        MenuColumnClearFilter,
        MenuColumnColumnCustomization,
        MenuColumnFilterEditor,
        MenuFooterCount,
        MenuFooterMax,
        MenuFooterMin,
        MenuFooterSum,
        MenuFooterSumMax,
        MenuFooterSumMin,
        PopupFilterBlanks,
        MenuColumnSortAscending,
        MenuColumnSortDescending,
        MenuColumnClearSorting,
        MenuColumnGroup
    }

    public class GridLocalizer
    {
        private static readonly Dictionary<GridStringId, string> s_texts = new Dictionary<GridStringId, string>
        {
            { GridStringId.GridGroupByBoxMenuRemoveBox, "Hide Group By Box" },
            { GridStringId.MenuColumnBestFit, "Best Fit" },
            { GridStringId.MenuColumnSortAscending, "Sort Ascending" },
            { GridStringId.MenuColumnSortDescending, "Sort Descending" },
            { GridStringId.MenuColumnClearSorting, "Clear Sorting" },
            { GridStringId.MenuColumnGroup, "Group By This Column" },
            { GridStringId.MenuColumnClearFilter, "Clear Filter" },
            { GridStringId.MenuColumnColumnCustomization, "Column Chooser" },
            { GridStringId.MenuColumnFilterEditor, "Filter Editor..." },
            { GridStringId.MenuFooterCount, "Count" },
            { GridStringId.MenuFooterMax, "Max" },
            { GridStringId.MenuFooterMin, "Min" },
            { GridStringId.MenuFooterSum, "Sum" },
            { GridStringId.MenuFooterSumMax, "Max" },
            { GridStringId.MenuFooterSumMin, "Min" },
            { GridStringId.PopupFilterBlanks, "(Blanks)" }
        };

        public static GridLocalizer Active { get; set; } = new GridLocalizer();

        public virtual string GetLocalizedString(GridStringId id)
        {
            return s_texts.TryGetValue(id, out string text) ? text : id.ToString();
        }
    }
}
