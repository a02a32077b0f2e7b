/*
 * A user control for choosing which database objects a configuration covers. A radio group picks
 * All, Exclude system objects, Include or Exclude, and only the last two reveal a check-box grid
 * of objects, a grouping button and a text box for adding names by hand. The host passes an
 * ObjectsWrapper to SetDataSource, and the grid binds directly to its CheckList. Each item's
 * IsSelected flag is kept in step with the grid's checked rows both ways: RefreshSelectedRows
 * copies flags into the grid when the data source or filter changes, and the SelectionChanged
 * handler copies the user's checks back. Condition changes, check changes and added names raise
 * SettingsChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Properties;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace SelsaRen.Audit.UI.Shared.Controls.Configure
{
    public partial class Objects : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Raised with the caught exception and a message text when Add fails; the exception is not
        /// rethrown.
        /// </summary>
        public event Action<Exception, string> Exception;
        public event Action SettingsChanged;

        /// <summary>
        /// True only when the box holds no characters, so whitespace counts as non-empty here even
        /// though Add treats whitespace-only text as blank.
        /// </summary>
        public bool IsCustomEmpty
        {
            get
            {
                return txtCustom.Text.Length == 0 ? true : false;
            }
        }

        public bool IsCustomInFocus
        {
            get
            {
                return txtCustom.ContainsFocus;
            }
        }

        /// <summary>
        /// Hides or shows the radio group row in the layout; while it is hidden, the condition
        /// still comes from SetDataSource.
        /// </summary>
        public DevExpress.XtraLayout.Utils.LayoutVisibility ShowSelectionRadioButtons
        {
            get
            {
                return lciRgDatabaseObjects.Visibility;
            }
            set
            {
                lciRgDatabaseObjects.Visibility = value;
            }
        }

        public DevExpress.XtraLayout.Utils.LayoutVisibility ShowTitle
        {
            get
            {
                return lciTitle.Visibility;
            }
            set
            {
                lciTitle.Visibility = value;
            }
        }

        /// <summary>
        /// The model handed to SetDataSource. The grid binds to CheckList itself, so checks and
        /// added names made in the control land in this instance.
        /// </summary>
        public class ObjectsWrapper
        {
            public ObjectsCondition Selection { get; set; }
            public List<ObjectListItem> CheckList { get; set; } = new List<ObjectListItem>();

            public ObjectsWrapper()
            {

            }

            public ObjectsWrapper(ObjectsCondition selection, List<SqlObjectName> allObjects, List<SqlObjectName> selectedObjects)
            {
                Selection = selection;
                SetObjects(allObjects, selectedObjects);
            }

            /// <summary>
            /// Rebuilt on each read, in CheckList order: the name-sorted list from SetObjects
            /// followed by any names added later.
            /// </summary>
            public List<SqlObjectName> SelectedItems
            {
                get
                {
                    return CheckList.Where(item => item.IsSelected).Select(item => item.SqlObject).ToList();
                }
            }

            /// <summary>
            /// Replaces CheckList with one item per object, marked selected when any entry of
            /// selectedObjects compares equal to it with ==, then sorts by Name; e.g. all {b, a, c}
            /// and selected {c} give [a unchecked, b unchecked, c checked].
            /// </summary>
            public void SetObjects(List<SqlObjectName> allObjects, List<SqlObjectName> selectedObjects)
            {
                CheckList = allObjects.Select(obj => new ObjectListItem(selectedObjects.Where(selectedElement => selectedElement == obj).Count() > 0 ? true : false, obj)).OrderBy(p => p.Name).ToList();
            }
        }

        /// <summary>
        /// One grid row. Name, Schema and Type are bound by the columns' FieldName, and Image is
        /// read by grdvMain_CustomDrawCell.
        /// </summary>
        public class ObjectListItem
        {
            public ObjectListItem(bool isSelected, SqlObjectName sqlObject)
            {
                IsSelected = isSelected;
                SqlObject = sqlObject;
            }

            public Image Image
            {
                get
                {
                    return SqlImages.GetSqlImage(SqlObject.ObjectType);
                }
            }

            public bool IsSelected { get; set; }

            public string Name
            {
                get
                {
                    return SqlObject.Name;
                }
            }

            public string Schema
            {
                get
                {
                    return SqlObject.Schema;
                }
            }

            public SqlObjectName SqlObject { get; set; }

            public string Type
            {
                get
                {
                    return SqlObject.ObjectTypeText;
                }
            }
        }

        #region Protected methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Private fields

        /// <summary>
        /// The wrapper last passed to SetDataSource; null until then, and the radio and selection
        /// handlers use it without a null check, so SetDataSource must come first.
        /// </summary>
        private Objects.ObjectsWrapper m_dataSource;
        #endregion

        public Objects()
        {
            InitializeComponent();
        }

        #region Public methods

        /// <summary>
        /// Appends the typed text as a new, already checked item at the end of CheckList, clears
        /// the box, then focuses and scrolls to the last row. Blank or whitespace-only text only
        /// moves focus to the grid.
        /// </summary>
        public void Add()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(txtCustom.Text))
                {
                    grdMain.Focus();
                    return;
                }

                // Any exception from building the SqlObjectName out of the raw text is caught
                // below and reported through the Exception event.
                m_dataSource.CheckList.Add(new ObjectListItem(true, new SqlObjectName(txtCustom.Text)));
                txtCustom.Text = string.Empty;

                // CheckList is a plain List that sends no change notices, so the grid has to be
                // told to reread it before the row count is used.
                grdMain.RefreshDataSource();
                // Both properties get RowCount - 1; e.g. with 10 rows after the refresh, the
                // focused row handle and the top row index both become 9.
                grdvMain.FocusedRowHandle = grdvMain.TopRowIndex = grdvMain.RowCount - 1;
                grdMain.Focus();

                SettingsChanged?.Invoke();
            }
            catch (Exception uEx)
            {
                Exception?.Invoke(uEx, Properties.GuiStrings.ErrorChangingConfiguration);
            }
        }

        /// <summary>
        /// Passing null stores null and returns, leaving the grid bound to whatever list it had
        /// before.
        /// </summary>
        public void SetDataSource(ObjectsWrapper datasource)
        {
            m_dataSource = datasource;
            if (m_dataSource == null)
            {
                return;
            }

            grdMain.DataSource = m_dataSource.CheckList;
            // The enum's integer value is used as the radio index, so ObjectsCondition values must
            // follow the radio order All, ExcludeSystem, Include, Exclude used in
            // rgSelection_SelectedIndexChanged. A change of index raises that handler, which sets
            // the layout visibility.
            rgSelection.SelectedIndex = (int)m_dataSource.Selection;

            grdMain.RefreshDataSource();
            BestFitColumns();
        }

        #endregion

        #region Event handlers
        /// <summary>
        /// The header visibility doubles as the toggle state: hidden headers mean the rows are
        /// grouped by schema and then type.
        /// </summary>
        private void bbiGroupBySchemaAndType_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (grdvMain.OptionsView.ShowColumnHeaders)
            {
                grdvMain.OptionsView.ShowColumnHeaders = false;
                colSchema.Group();
                colType.Group();
            }
            else
            {
                grdvMain.OptionsView.ShowColumnHeaders = true;
                colSchema.UnGroup();
                colType.UnGroup();
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            Add();
        }

        private void grdMain_Resize(object sender, EventArgs e)
        {
            BestFitColumns();
        }

        private void grdvMain_ColumnFilterChanged(object sender, EventArgs e)
        {
            RefreshSelectedRows();
        }

        /// <summary>
        /// Only the Name column is handled: its editor's search context image is replaced by the
        /// image for the row's object type.
        /// </summary>
        private void grdvMain_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column.FieldName != colObjectName.FieldName)
            {
                return;
            }

            var cell = e.Cell as GridCellInfo;
            // GetRow can return something other than an ObjectListItem; such rows keep the default
            // image.
            var row = grdvMain.GetRow(e.RowHandle) as ObjectListItem;

            if (row != null)
            {
                var editInfo = cell.ViewInfo as TextEditViewInfo;
                editInfo.ContextImage = row.Image;
            }
        }

        private void grdvMain_DataSourceChanged(object sender, EventArgs e)
        {
            RefreshSelectedRows();
        }

        private void grdvMain_FilterEditorCreated(object sender, FilterControlEventArgs e)
        {
            e.FilterControl.FindForm().Text = "Filter editor";
        }

        /// <summary>
        /// Marks Ctrl+F as handled so the grid view does not act on that shortcut.
        /// </summary>
        private void grdvMain_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = sender is GridView && e.Control && e.KeyCode == Keys.F;
        }

        /// <summary>
        /// Copies a single check or uncheck into the row's item; Refresh and other actions change
        /// no flags, yet SettingsChanged is still raised.
        /// </summary>
        private void grdvMain_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case CollectionChangeAction.Add:
                    SelectRow(e.ControllerRow, true);
                    break;
                case CollectionChangeAction.Remove:
                    SelectRow(e.ControllerRow, false);
                    break;
                case CollectionChangeAction.Refresh:
                default:
                    break;
            }

            SettingsChanged?.Invoke();
        }

        /// <summary>
        /// Include and Exclude show the grid, the grouping bar, the custom box and the Add button;
        /// All and Exclude system objects hide them. Any other index changes nothing but still
        /// raises SettingsChanged.
        /// </summary>
        private void rgSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (rgSelection.SelectedIndex)
            {
                case 0:
                    m_dataSource.Selection = ObjectsCondition.All;
                    lciDatabaseObjects.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    barGroup.Visible = false;
                    lciAdd.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    lciCustom.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    break;
                case 1:
                    m_dataSource.Selection = ObjectsCondition.ExcludeSystem;
                    lciDatabaseObjects.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    barGroup.Visible = false;
                    lciAdd.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    lciCustom.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    break;
                case 2:
                    m_dataSource.Selection = ObjectsCondition.Include;
                    lciDatabaseObjects.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    barGroup.Visible = true;
                    lciAdd.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    lciCustom.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    break;
                case 3:
                    m_dataSource.Selection = ObjectsCondition.Exclude;
                    lciDatabaseObjects.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    barGroup.Visible = true;
                    lciAdd.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    lciCustom.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    break;
                default:
                    break;
            }

            SettingsChanged?.Invoke();
        }
        #endregion

        /// <summary>
        /// Runs when data is bound and on each grid resize, so the column widths follow the
        /// control's size.
        /// </summary>
        private void BestFitColumns()
        {
            grdvMain.BestFitColumns();
            colSchema.BestFit();
            colType.BestFit();
            colSchema.BestFit();
        }

        /// <summary>
        /// Rebuilds the grid's checked rows from the items' flags. It walks the visible row handles
        /// from 0 to RowCount - 1, so items hidden by a filter keep their flags but are not
        /// selected in the grid.
        /// </summary>
        private void RefreshSelectedRows()
        {
            grdvMain.ClearSelection();

            for (int rowHandle = 0; rowHandle < grdvMain.RowCount; rowHandle++)
            {
                var obj = grdvMain.GetRow(rowHandle) as ObjectListItem;

                if (obj == null)
                {
                    continue;
                }

                if (obj.IsSelected)
                {
                    grdvMain.SelectRow(rowHandle);
                }
            }
        }

        private void RefreshSelectionInDataSource()
        {
            int[] selectedRows = grdvMain.GetSelectedRows();
            m_dataSource.CheckList.ForEach(o => o.IsSelected = false);

            foreach (var rowHandle in selectedRows)
            {
                m_dataSource.CheckList[rowHandle].IsSelected = true;
            }
        }

        /// <summary>
        /// Resolves the item through the row handle, so it still finds the right item when the grid
        /// is sorted or filtered; rows that are not ObjectListItem are ignored.
        /// </summary>
        private void SelectRow(int row, bool select)
        {
            ObjectListItem obj = grdvMain.GetRow(row) as ObjectListItem;

            if (obj == null)
            {
                return;
            }

            obj.IsSelected = select;
        }
    }
}
