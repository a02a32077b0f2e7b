/*
 * Shows index fragmentation data in a read-only DevExpress grid, sorted by fragmentation with the
 * highest first. The constructor first lets InitializeComponent create gridView1, which the
 * GridView property returns. It then sets up the columns and hooks the view events. Those handlers
 * colour Fragmentation cells using thresholds from Program.Services.Settings, pick per-row icons
 * for the Name and IndexStatus columns, rewrite display text for the Yes/No and fill factor
 * columns, and sentence-case the captions of column and group panel menus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Defrag.UI.ViewModels;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Services;
using SelsaRen.Defrag.UI.Forms;
using SelsaRen.Defrag.UI.Properties;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using JetBrains.Annotations;
using SelsaRen.Common.UI;
using Icons = SelsaRen.Common.UI.Icons;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;



namespace SelsaRen.Defrag.UI.Controls
{
    /// <summary>
    /// Class that represents SelsaRen Index grid control
    /// </summary>
    [ToolboxItem(true)]
    [UsedImplicitly]
    public class FragmentationGridControl : GridControl, IGridControl
    {
        private System.ComponentModel.IContainer components;
        private GridView gridView1;
        private AgentConnectionControl agentConnectionControl1;



        /// <summary>
        /// Initiates a new instance of the SelsaRen Index control
        /// </summary>
        public FragmentationGridControl()
        {
            // Must run first, because GridView returns gridView1 and is null until this call
            // creates it; InitColumns and the event hooks below would otherwise fail.
            InitializeComponent();

            // Control columns
            InitColumns();

            // Styling, icon drawing, display text and menu handlers all act on the same view that
            // InitColumns configured.
            GridView.RowCellStyle += GridViewOnRowCellStyle;
            GridView.CustomDrawCell += GridView_CustomDrawCell;
            GridView.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(this.GridView_CustomColumnDisplayText);
            GridView.PopupMenuShowing += PopupMenuShowing;
        }

        private void GridViewOnRowCellStyle(object sender, RowCellStyleEventArgs rowCellStyleEventArgs)
        {
            // Only the Fragmentation column is coloured. Other cells keep their default
            // appearance, apart from the auto filter row reset below.
            if(string.Equals(rowCellStyleEventArgs.Column.FieldName, "Fragmentation"))
            {
                try
                {
                    // Get highlighting start values
                    Settings settings = Program.Services.Settings;
                    // Convert.ToInt32 rounds to the nearest integer, so 29.6 counts as 30. Values
                    // that cannot be converted throw and are swallowed by the catch, which leaves
                    // the cell unstyled.
                    var cellValue = Convert.ToInt32(rowCellStyleEventArgs.CellValue);

                    // With MediumFragmentationStart 30 and HighFragmentationStart 60, a value of
                    // 45 gets the medium colour, 60 or more gets the high colour, and 29 keeps the
                    // default.
                    if ((cellValue >= settings.MediumFragmentationStart) && (cellValue < settings.HighFragmentationStart))
                    {
                        // Set custom fragmentation color
                        rowCellStyleEventArgs.Appearance.BackColor = Color.FromArgb(settings.MediumFragmentationColor);
                        Color backcolor = Color.FromArgb(settings.MediumFragmentationColor);
                        // Each text channel is the opposite extreme of its background channel. A
                        // background of (200, 50, 50) gives text (0, 255, 255), because 200 > 127
                        // yields 0 and each 50 yields 255.
                        rowCellStyleEventArgs.Appearance.ForeColor = Color.FromArgb((backcolor.R > 127) ? 0 : 255,
                                                                            (backcolor.G > 127) ? 0 : 255,
                                                                            (backcolor.B > 127) ? 0 : 255);

                    }
                    else if (cellValue >= settings.HighFragmentationStart)
                    {
                        // Set custom fragmentation color
                        rowCellStyleEventArgs.Appearance.BackColor = Color.FromArgb(settings.HighFragmentationColor);
                        Color backcolor = Color.FromArgb(settings.HighFragmentationColor);
                        rowCellStyleEventArgs.Appearance.ForeColor = Color.White; // white text regardles of background color
                    }

                }
                catch
                {
                    // Skip incorrect data
                }

            }

            // clear background color of auto filter row
            if (rowCellStyleEventArgs.RowHandle == GridControl.AutoFilterRowHandle)
            {
                // Runs after the colouring above, so the auto filter row never keeps a
                // fragmentation background.
                rowCellStyleEventArgs.Appearance.BackColor = Color.Empty;
            }
        }

        /// <summary>
        /// Control columns
        /// </summary>
        private void InitColumns()
        {
            // Control properties
            GridView.OptionsBehavior.ReadOnly = true;
            // With ReadOnly and Editable both off, cells can only be viewed and selected.
            GridView.OptionsBehavior.Editable = false;
            GridView.OptionsBehavior.AutoPopulateColumns = false;

            GridView.FocusRectStyle = DrawFocusRectStyle.CellFocus;
            GridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            // Adds a 26-pixel checkbox column for picking rows; it only takes effect together with
            // MultiSelect set below.
            GridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
            GridView.OptionsSelection.CheckBoxSelectorColumnWidth = 26;

            GridView.OptionsSelection.MultiSelect = true;
            GridView.OptionsView.ColumnAutoWidth = false;
            GridView.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            GridView.OptionsView.ShowIndicator = false;
            GridView.OptionsView.ShowAutoFilterRow = false;
            GridView.OptionsCustomization.AllowGroup = true;

            // Clear grid columns
            GridView.Columns.Clear();

            // Name column
            GridColumn name = GridView.Columns.AddVisible("Name", Resources.Index);
            // The Name column's editor is one repository item shared by all its rows. This image
            // is only a default, and GridView_CustomDrawCell swaps it per row before each cell is
            // drawn.
            name.ColumnEdit = new RepositoryItemTextEdit { ContextImage = Icons.ControllerCatalogs.Small() };
            name.AppearanceCell.Options.UseTextOptions = true;
            name.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
            // Fragmentation column
            GridView.Columns.AddVisibleNumeric("Fragmentation", Resources.FragmentationPercentShort, formatString: "n1");
            // Table
            GridView.Columns.AddVisible("Table", Resources.Table);         
            // Schema column
            GridView.Columns.AddVisible("Schema", Resources.Schema);
            // Database column
            GridView.Columns.AddVisible("Database", Resources.Database);
            // SQL Server Instance column
            GridView.Columns.AddVisible("Server", Resources.SQLServerInstance);
            // Index type column
            GridView.Columns.AddVisibleEnum<IndexType>("IndexType", Resources.IndexType);
            // Index size column
            GridView.Columns.AddVisible("IndexSize", Resources.IndexSizeKB);
            // Pages column
            GridView.Columns.AddVisibleNumeric("Pages", "Pages");
            // Fill factor column
            GridView.Columns.AddVisibleNumeric("FillFactor", Resources.FillFactorPercent, formatString: "G");
           
            // Unused column
            GridView.Columns.AddVisibleEnum<IndexDuplicateUnused>("IsUnused", "Unused");

            // Status column
            var status = GridView.Columns.AddVisibleEnum<IndexStatus>("IndexStatus", Resources.Status);
            // Default status icon; GridView_CustomDrawCell replaces it per cell through the cell's
            // view info.
            status.ColumnEdit = new RepositoryItemTextEdit { ContextImage = Icons.RefreshYellow.Small() };
            status.AppearanceCell.Options.UseTextOptions = true;
            status.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;

            status.OptionsFilter.AllowFilter = false;

            GridView.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            GridView.FilterEditorCreated += GridView_FilterEditorCreated;
            GridView.DragObjectOver += GridView_DragObjectOver;

            // Sorting databases by maximum fragmentation
            GridView.BeginUpdate();
            // BeginUpdate and EndUpdate batch the sort change into one refresh, and the finally
            // block makes sure EndUpdate runs even if the Fragmentation column lookup throws.
            try
            {
                GridView.ClearSorting();
                // Highest fragmentation first; this is the only sort the constructor applies.
                GridView.Columns["Fragmentation"].SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
            }
            finally
            {
                GridView.EndUpdate();
            }

        }

        private void GridView_FilterEditorCreated(object sender, FilterControlEventArgs e)
        {
            // Sets the title text of the filter editor dialog.
            e.FilterBuilder.Text = "Filter editor";
        }

        /// <summary>
        /// The first time a column is dragged, quick-hiding columns by dropping them off the header
        /// is switched off. Nothing in this class switches it back on.
        /// </summary>
        private void GridView_DragObjectOver(object sender, DragObjectOverEventArgs e) => GridView.OptionsCustomization.AllowQuickHideColumns = false;

        private void EditUnused_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // Unboxes e.Value as bool, so a value of any other type throws here.
            if ((bool)e.Value)
            {
                e.DisplayText = "Yes";
            }
            else
            {
                e.DisplayText = "No";
            }
        }

        private string CapitalizeSentence(string s)
        {
            // Null or empty input returns an empty string, so the indexing below always has at
            // least one character.
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            // Lowercases the whole caption and then uppercases the first character, so "Sort
            // Ascending" becomes "Sort ascending".
            s = s.ToLower();
            char[] x = s.ToCharArray();
            x[0] = char.ToUpper(x[0]);
            return new string(x);
        }

        private void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Every cell drawn sets AllowGroup on its own column, so every column that gets drawn
            // becomes groupable.
            e.Column.OptionsColumn.AllowGroup = DefaultBoolean.True;
            if (e.Column.FieldName == "Name")
            {
                // Works only while the Name column keeps a RepositoryItemTextEdit as its editor;
                // otherwise the default image stays.
                if (e.Column.ColumnEdit is RepositoryItemTextEdit info)
                {
                    SetImageAndText(info, e.RowHandle);
                }
            }
            else if (e.Column.FieldName == "IndexStatus")
            {
                ((e.Cell as GridCellInfo).ViewInfo as TextEditViewInfo).ContextImage = GetImageByStatus(e.CellValue as IndexStatus?);
            }
        }

        private void SetImageAndText(RepositoryItemTextEdit info, int rowHandle)
        {
            // Acts only on data rows bound to IndexViewModel; GetImageByIndexType checks the row
            // type again itself.
            if (GridView.GetRow(rowHandle) is IndexViewModel indexItem)
            {
                info.ContextImage = GetImageByIndexType(rowHandle);
            }
        }

        private void GridView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.FieldName == "IsDuplicate")
            {
                // Only IndexDuplicateUnused.Yes shows "Yes"; every other value shows "No".
                var val = (IndexDuplicateUnused)(Convert.ToInt32(e.Value));
                e.DisplayText = val == IndexDuplicateUnused.Yes ? "Yes" : "No";
            }
            else if (e.Column.FieldName == "IsUnused")
            {
                var val = (IndexDuplicateUnused)(Convert.ToInt32(e.Value));
                e.DisplayText = val == IndexDuplicateUnused.Yes ? "Yes" : "No";
            }
            else if(e.Column.FieldName == "FillFactor")
            {
                var val = Convert.ToInt32(e.Value);
                // A fill factor of 100 is shown as "0", while any other value such as 80 shows as
                // "80".
                e.DisplayText = val == 100 ? "0" : val.ToString();
            }
        }

        private Image GetImageByIndexType(int rowHandle)
        {
            if (GridView.GetRow(rowHandle) is IndexViewModel indexItem)
            {
                // Names starting with "PK" get the catalog icon whatever their index type. A null
                // Name would throw here.
                if (indexItem.Name.StartsWith("PK"))
                {
                    return Icons.ControllerCatalogs.Small();
                }
                else
                {
                    // Clustered, nonclustered columnstore and clustered columnstore indexes each
                    // get their own icon, and every other type gets the Upload icon.
                    switch (indexItem.IndexType)
                    {
                        case IndexType.Clustered:
                            return Icons.Preferences.Small();
                        case IndexType.NonclusteredColumnstoreIndex:
                            return Icons.Script.Small();
                        case IndexType.ClusteredColumnstoreIndex:
                            return Icons.IncorrectResult.Small();
                        default:
                            return Icons.Upload.Small();
                    }
                }            
            }
            // Rows that are not IndexViewModel, such as group rows, get no image.
            return null;
        }

        private Image GetImageByStatus(IndexStatus? status)
        {
            // A missing status draws no image.
            if (!status.HasValue)
            {
                return null;
            }

            switch (status.Value)
            {
                case IndexStatus.Fragmented:
                    return Icons.RefreshYellow.Small();
                case IndexStatus.Corrupted:
                    return Icons.Yes.Small();
                case IndexStatus.TimeOut:
                    return Icons.Clock.Small();
                case IndexStatus.Completed:
                    return Icons.No.Small();
                default:
                    // Statuses not listed above draw no image.
                    return null;   
            }

        }

        /// <summary>
        /// Gets SelsaRen Index grid main view
        /// </summary>
        public GridView GridView => gridView1;

        private void PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // e.Allow is set to false, and every column header menu item is then sentence-cased
            // and enabled.
            if (e.MenuType == GridMenuType.Column)
            {
                e.Allow = false;
                var colMenu = e.Menu as GridViewColumnMenu;
                for (int i = 0; i < colMenu.Items.Count; i++)
                {
                    colMenu.Items[i].Caption = CapitalizeSentence(colMenu.Items[i].Caption);
                    colMenu.Items[i].Enabled = true;
                }
                // The group-by-box entry is treated as a submenu, and its second child is
                // sentence-cased; this assumes the submenu has at least two items.
                DXMenuItem item = e.Menu.Find(GridStringId.GridGroupByBoxMenuRemoveBox);
                if (item != null)
                {
                    ((DXSubMenuItem)item).Items[1].Caption = CapitalizeSentence(((DXSubMenuItem)item).Items[1].Caption);
                }
            }
            else if (e.MenuType == GridMenuType.Group)
            {
                // Group panel menu items are only sentence-cased; their enabled state is left
                // unchanged.
                e.Allow = false;
                var GroupMenu = e.Menu as GridViewGroupPanelMenu;
                for (int i = 0; i < GroupMenu.Items.Count; i++)
                {
                    GroupMenu.Items[i].Caption = CapitalizeSentence(GroupMenu.Items[i].Caption);
                }
            }
        }

        private void GridView_ShowFilterPopupListBox(object sender, FilterPopupListBoxEventArgs e)
        {
            // Handles blank entries that are added after this handler runs; the loop below removes
            // any that are already present.
            e.ComboBox.Items.CollectionChanged += Items_CollectionChanged;
            Size newSize = new Size();
            string blanksText = GridLocalizer.Active.GetLocalizedString(GridStringId.PopupFilterBlanks);
            // Removes the first FilterItem whose text is the localized blanks caption. The loop
            // skips "-" separators and stops at the first other non-FilterItem, and it breaks
            // right after Remove so the modified collection is never enumerated again.
            foreach (object item in e.ComboBox.Items)
            {
                if (item is FilterItem)
                {
                    if (((FilterItem)item).Text == blanksText)
                    {
                        e.ComboBox.Items.Remove(item);
                        break;
                    }
                }
                else if (item.ToString() != "-")
                {
                    break;
                }
            }

            // The width comes from the longest item text, not from measured pixels.
            foreach (object item in e.ComboBox.Items)
            {
                if (newSize.Width < item.ToString().Length)
                {
                    newSize.Width = item.ToString().Length;
                }
            }
            newSize.Height = 100;
            // A longest text of 12 characters gives 40 + 12 × 5 = 100 pixels; the height is fixed
            // at 100.
            newSize.Width = 40 + newSize.Width * 5;
            e.ComboBox.PopupFormMinSize = newSize;
        }

        private void Items_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            String blanksText = GridLocalizer.Active.GetLocalizedString(GridStringId.PopupFilterBlanks);
            // Removes only newly added FilterItems whose text is the localized blanks caption.
            if (e.Action == CollectionChangeAction.Add && e.Element is FilterItem && ((FilterItem)e.Element).Text == blanksText)
            {
                ((ComboBoxItemCollection)sender).Remove(e.Element);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container only when called from Dispose rather than a
            // finalizer, and only when the container exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base GridControl is always disposed, whether or not the components container
            // was.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.agentConnectionControl1 = new SelsaRen.Defrag.UI.Controls.AgentConnectionControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this;
            this.gridView1.Name = "gridView1";
            // 
            // agentConnectionControl1
            // 
            this.agentConnectionControl1.Location = new System.Drawing.Point(0, 0);
            this.agentConnectionControl1.Name = "agentConnectionControl1";
            this.agentConnectionControl1.NeedsToInstall = false;
            this.agentConnectionControl1.Size = new System.Drawing.Size(308, 148);
            this.agentConnectionControl1.TabIndex = 0;
            // 
            // FragmentationGridControl
            // 
            this.MainView = this.gridView1;
            this.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
										#endregion
    }
}
