/*
 * Shows policies in a read-only DevExpress grid with Name, Enabled, Schedule and Description
 * columns. It turns off the column-header and group-panel menus and sorts the Schedule column by
 * what its text means rather than alphabetically. The constructor runs the designer setup, then
 * loads icons and defines columns, and only then attaches handlers. Sorting the Schedule column
 * runs from gridView_CustomColumnSort through CompareSortColumn into WordCompare, CompareNamesDays
 * and CompareTimes, which parse each row's schedule display text.
 */
using SelsaRen.Common.UI;
using SelsaRen.Defrag.Shared.Data.Exceptions;
using SelsaRen.Defrag.Shared;
using SelsaRen.Common.Shared;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Common.UI.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Defrag.UI.ViewModels;
using RepositoryException = SelsaRen.Defrag.Shared.Data.Exceptions.RepositoryException;
using DevExpress.XtraGrid.Menu;

namespace SelsaRen.Defrag.UI.Controls
{
    [ToolboxItem(true)]
    public sealed partial class PoliciesGridControl : GridControl, IGridControl
    {
        #region Constructors

        public PoliciesGridControl()
        {
            // Must run first: it creates gridView1 and images, which SetIcons, InitColumns and the
            // handler hookups below all use.
            InitializeComponent();
            SetIcons();
            InitColumns();
            // This handler only blocks the column-header and group-panel menus; other menu types
            // still show.
            GridView.PopupMenuShowing += new PopupMenuShowingEventHandler(PopupMenuShowing);
            this.GridView.DragObjectOver += new DevExpress.XtraGrid.Views.Base.DragObjectOverEventHandler(this.GridView_DragObjectOver);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the designer-created view, which InitializeComponent also sets as MainView.
        /// </summary>
        public DevExpress.XtraGrid.Views.Grid.GridView GridView
        {
            get { return gridView1; }
        }

        #endregion

        #region Methods

        private void SetIcons()
        {
            images.Clear();
            // Every image slot takes the AddPolicy icon's width and the Policies icon's height.
            images.ImageSize = new Size(IconsExtensions.Small(Icons.AddPolicy).Width, IconsExtensions.Small(Icons.Policies).Height);

            // The order of these calls sets each image's index in the collection, from 0 to 5.
            images.AddImage(IconsExtensions.Small(Icons.AddPolicy));
            images.AddImage(IconsExtensions.Small(Icons.AdvancedPolicyOptions));
            images.AddImage(IconsExtensions.Small(Icons.Databases));
            images.AddImage(IconsExtensions.Small(Icons.Executions));
            images.AddImage(IconsExtensions.Small(Icons.Execution, Overlays.Exclamation, OverlayDock.BottomRight));
            images.AddImage(IconsExtensions.Small(Icons.Schedule));
        }

        private void InitColumns()
        {
            GridView.OptionsBehavior.ReadOnly = true;
            GridView.OptionsBehavior.Editable = false;
            // With auto-population off, only the four columns added below appear, whatever
            // properties the bound rows expose.
            GridView.OptionsBehavior.AutoPopulateColumns = false;

            GridView.Columns.Clear();

            GridView.Columns.AddVisible("Name", "Name");
            GridView.Columns.AddVisible("Enabled", "Enabled");
            // Custom sort mode makes the grid raise CustomColumnSort for this nested-path column
            // instead of comparing values itself.
            GridView.Columns.AddVisible("Schedule.Description", "Schedule").SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            GridView.Columns.AddVisible("Description", "Description");

            GridView.CustomDrawCell += gridView_CustomDrawCell;
            GridView.CustomColumnSort += gridView_CustomColumnSort;
        }

        private void GridView_DragObjectOver(object sender,
DevExpress.XtraGrid.Views.Base.DragObjectOverEventArgs e)
        {
            // Turning off quick-hide while a header is dragged keeps a column from being hidden by
            // dragging it off the header panel.
            this.GridView.OptionsCustomization.AllowQuickHideColumns = false;
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            // The sender is cast to a Collection<PolicyViewModel>; when it is empty, best-fit is
            // skipped.
            if (((Collection<PolicyViewModel>)sender).Count == 0)
                return;

            GridView.BestFitColumns();
        }

        private void GridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.MenuType == GridMenuType.Column)
            {
                e.Allow = false;
                GridViewColumnMenu menu = e.Menu as GridViewColumnMenu;

                for (int i = 0; i < menu.Items.Count; i++)
                {
                    menu.Items[i].Caption = CapitalizeSentence(menu.Items[i].Caption);
                    menu.Items[i].Enabled = true;
                }
            }
            else if (e.MenuType == GridMenuType.Group)
            {
                e.Allow = false;
                GridViewGroupPanelMenu menu = e.Menu as GridViewGroupPanelMenu;

                for (int i = 0; i < menu.Items.Count; i++)
                {
                    menu.Items[i].Caption = CapitalizeSentence(menu.Items[i].Caption);
                }
            }
        }

        /// <summary>
        /// Lowercases everything and then capitalises the first character, so "Sort Ascending"
        /// becomes "Sort ascending"; null or empty input gives an empty string.
        /// </summary>
        private string CapitalizeSentence(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }

            s = s.ToLower();
            char[] a = s.ToCharArray();
            a[0] = char.ToUpper(a[0]);
            return new string(a);
        }

        private void gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column.FieldName == "Enabled")
            {
                // Shows the boolean Enabled value as "Yes" or "No" text.
                e.DisplayText = (bool)e.CellValue ? "Yes" : "No";
            }
        }

        void PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.MenuType == GridMenuType.Column)
            {
                e.Allow = false;
            }
            else if (e.MenuType == GridMenuType.Group)
            {
                e.Allow = false;
            }
        }

        /// <summary>
        /// Orders schedule texts in groups: plain date/times first, then "Every day at" texts, then
        /// single-weekday texts, then comma-separated weekday lists. Within a group, entries are
        /// ranked by weekday and then by time.
        /// </summary>
        private int CompareSortColumn(object x, object y)
        {
            string column1 = x.ToString();
            string column2 = y.ToString();
            DateTime x1, y1;
            System.ComponentModel.DateTimeConverter converter = new System.ComponentModel.DateTimeConverter();
            string mask2 = "Every day at ";
            string mask3 = " at ";
            string mask4 = ", ";
            int mask2length = mask2.Count();
            int mask3length = mask3.Count();
            int mask4length = mask4.Count();
            // A text that parses as a DateTime goes ahead of every text that does not parse.
            if (DateTime.TryParse(column1, out x1) == true)
            {
                if (DateTime.TryParse(column2, out y1) == true)
                    return CompareTimes(x1, y1);
                else
                    return -1;
            }
            else
            {
                if (DateTime.TryParse(column2, out y1) == true)
                    return 1;
                else if (column1.Contains(mask2))
                {
                    if (column2.Contains(mask2))
                    {
                        // Assumes the prefix starts the string, so removing its 13 characters
                        // turns "Every day at 14:30" into "14:30" for conversion.
                        x1 = (DateTime)converter.ConvertFrom(column1.Remove(0, mask2length));
                        y1 = (DateTime)converter.ConvertFrom(column2.Remove(0, mask2length));
                        return CompareTimes(x1, y1);
                    }
                    else
                        return -1;
                }
                else if (column2.Contains(mask2))
                    return 1;
                else if (!column1.Contains(mask4))
                {
                    if (column2.Contains(mask4))
                        return -1;
                    else
                    {
                        // For "Monday at 10:00", k1 is 6, so day1 is "Monday". Removing k1 + 4
                        // characters leaves "10:00".
                        int k1 = column1.IndexOf(" ");
                        string day1 = column1.Remove(k1);
                        int k2 = column2.IndexOf(" ");
                        string day2 = column2.Remove(k2);

                        int names1 = CompareNamesDays(day1);
                        int names2 = CompareNamesDays(day2);

                        if (names1 < names2)
                            return -1;
                        else if (names1 > names2)
                            return 1;
                        x1 = (DateTime)converter.ConvertFrom(column1.Remove(0, k1 + mask3length));
                        y1 = (DateTime)converter.ConvertFrom(column2.Remove(0, k2 + mask3length));
                        return CompareTimes(x1, y1);
                    }
                }
                else if (column1.Contains(mask4))
                {
                    // Multi-day texts sort after single-day ones; when both hold lists,
                    // WordCompare compares them day by day.
                    if (!column2.Contains(mask4))
                        return 1;
                    else
                    {
                        return WordCompare(column1, column2);
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Compares the first day of each list by weekday rank. When the ranks match, it drops that
        /// "Day, " prefix and repeats. Example: "Monday, Friday at 09:00" against "Monday,
        /// Wednesday at 10:00" ties on Monday. The remainders then hold no comma, and Friday (5)
        /// outranks Wednesday (3), so the result is 1.
        /// </summary>
        private int WordCompare(string x, string y)
        {
            int k1 = x.IndexOf(", ");
            int k2 = y.IndexOf(", ");

            string day1 = x.Remove(k1);
            string day2 = y.Remove(k2);
            if (CompareNamesDays(day1) < CompareNamesDays(day2))
                return -1;
            else if (CompareNamesDays(day1) > CompareNamesDays(day2))
                return 1;
            else
            {
                // If one side still has more listed days and the other does not, the longer list
                // sorts later (x longer gives 1, y longer gives -1).
                if (x.Remove(0, day1.Count() + 2).Contains(", ") && y.Remove(0, day2.Count() + 2).Contains(", "))
                    return WordCompare(x.Remove(0, day1.Count() + 2), y.Remove(0, day2.Count() + 2));
                else if (!x.Remove(0, day1.Count() + 2).Contains(", ") && !y.Remove(0, day2.Count() + 2).Contains(", "))
                {
                    // In the last "Day at time" part, the day is the text before " at ", and the
                    // time starts 4 characters after it.
                    int b1 = x.Remove(0, day1.Count() + 2).IndexOf(" at ");
                    int b2 = y.Remove(0, day1.Count() + 2).IndexOf(" at ");
                    if (CompareNamesDays(x.Remove(0, day1.Count() + 2).Remove(b1)) < CompareNamesDays(y.Remove(0, day2.Count() + 2).Remove(b2)))
                        return -1;
                    else if (CompareNamesDays(x.Remove(0, day1.Count() + 2).Remove(b1)) > CompareNamesDays(y.Remove(0, day2.Count() + 2).Remove(b2)))
                        return 1;
                    else
                        return (CompareTimes(Convert.ToDateTime(x.Remove(0, day1.Count() + 2).Remove(0, b1 + 4)), Convert.ToDateTime(y.Remove(0, day2.Count() + 2).Remove(0, b2 + 4))));
                }
                else if (x.Remove(0, day1.Count() + 2).Contains(", ") && !y.Remove(0, day2.Count() + 2).Contains(", "))
                    return 1;
                else return -1;
            }
        }
        /// <summary>
        /// Returns -1 when x is earlier than or equal to y, and 1 otherwise.
        /// </summary>
        private int CompareTimes(DateTime x, DateTime y)
        {
            if (x <= y)
                return -1;
            return 1;
        }

        /// <summary>
        /// Ranks English weekday names from Monday as 1 to Sunday as 7, case-sensitively. Any other
        /// string ranks 0, which puts it before Monday.
        /// </summary>
        private int CompareNamesDays(string day)
        {
            switch (day)
            {
                case "Monday":
                    return 1;
                case "Tuesday":
                    return 2;
                case "Wednesday":
                    return 3;
                case "Thursday":
                    return 4;
                case "Friday":
                    return 5;
                case "Saturday":
                    return 6;
                case "Sunday":
                    return 7;
                default:
                    return 0;
            }
        }

        private void gridView_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            try
            {
                if (e.Column.FieldName == ("Schedule.Description"))
                {
                    // Handled is set before the comparison so the grid uses e.Result for this
                    // column; other columns keep the default sort.
                    e.Handled = true;

                    string column1 = string.Empty;
                    string column2 = string.Empty;

                    // The comparison works on the displayed schedule text, not the raw cell
                    // values, because the parsing relies on that wording.
                    column1 = GridView.GetDisplayTextByColumnValue(e.Column, e.Value1);
                    column2 = GridView.GetDisplayTextByColumnValue(e.Column, e.Value2);

                    e.Result = CompareSortColumn(column1, column2);
                }
            }
            catch (Exception ex)
            {
                // A parse or cast failure during sorting is wrapped and shown as a warning;
                // RemoveLastDot is applied to the message first.
                var exception = RepositoryException.Wrap(ex);
                MetroMessage.Warning(this, exception.Message.RemoveLastDot(), MessageBoxButtons.OK);
            }
        }
        #endregion

    }
}
