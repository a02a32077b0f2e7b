/*
 * A user control for choosing which database schemas and object types are included, through two
 * checked combo boxes, with an optional grid of the objects and an optional repository tab. The
 * constructor defers setup to Load, where Init prepares the view model, wires handlers and fills
 * both combo boxes on a worker thread through delegates run on the UI thread. Pressing OK in a
 * combo popup turns the checked values into exclusion lists (everything not checked), copies them
 * to the repository model when there is one, checks the matching grid objects and refreshes both
 * grids. A custom row filter hides any row whose schema or type is excluded. Save commits through
 * UpdateModel, which unchecks objects in excluded schemas and types before both models update.
 */
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.SC.Enums;
using SelsaRen.Common.SourceControl.Domain;
using SelsaRen.Common.SourceControl.Domain.Domain;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.Common.SourceControl.UI.Forms;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.Services.Import;
using SelsaRen.SourceControl.Domain.Util;
using SelsaRen.SourceControl.Presentation.Options.ViewModels;
using SelsaRen.SourceControl.Presentation.Options.Views.Databases.Compare;
using SelsaRen.SourceControl.Presentation.Options.Views.Databases.Linking;
using SelsaRen.SourceControl.Presentation.Properties;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Presentation.Options.Views.Filtering
{
    public partial class ObjectFilter : DevExpress.XtraEditors.XtraUserControl, ILinkingWizard
    {
        /// <summary>
        /// These keys are also stored in each combo box's Tag, so OkButton_Click can tell whether a
        /// popup edits schemas or types; each matches a grid column's field name.
        /// </summary>
        const string SCHEMA = "Schema";
        const string TYPE = "TypeName";
        /// <summary>
        /// Grid that the context menu's select and check-selected commands act on; set by a tab
        /// switch, a click, or a mouse down on the database grid.
        /// </summary>
        private GridView m_activeGridView;
        /// <summary>
        /// Model whose SqlObjects the check-all and uncheck-all commands change; it becomes
        /// m_repoModel while the repository tab is shown.
        /// </summary>
        private FilterViewModel m_activeViewModel;
        /// <summary>
        /// Background load of the repository model, started in InitView only when the repository
        /// tab is shown, and awaited when that tab is opened.
        /// </summary>
        private Task m_repoInit;
        private RepositoryFilterViewModel m_repoModel;
        /// <summary>
        /// Built in InitEventsAndTags and invoked on the UI thread from the worker task in
        /// InitView.
        /// </summary>
        private Action<DevExpress.XtraEditors.CheckedComboBoxEdit, string, List<string>, List<string>> m_setComboBoxDataSource;
        /// <summary>
        /// Binds the database grid to the view model's objects and refreshes; invoked when the
        /// objects panel is shown.
        /// </summary>
        private Action m_setGridDataSource;
        private FilterViewModel m_viewModel;
        /// <summary>
        /// Values checked when a popup opened; SyncGrid compares the values checked after OK
        /// against it, and OkButton_Click clears it afterwards.
        /// </summary>
        private List<string> m_beforePopup = new List<string>();
        private List<string> m_schemas = new List<string>(); //saving schemas because excluded schemas use all schemas as comparer for unchecking schemas selected to be excluded

        /// <summary>
        /// Builds the designer controls and icons; the public constructor chains here before any
        /// model exists.
        /// </summary>
        private ObjectFilter()
        {
            InitializeComponent();
            InitIcons();
        }

        /// <summary>
        /// Falls back to a new ObjectFilterViewModel when no model is passed; Init runs on Load,
        /// after the control is created, since it marshals work back through Invoke.
        /// </summary>
        public ObjectFilter(MsSQLConnectionInfo currentSession, FilterViewModel model = null) : this()
        {
            m_viewModel = model ?? new ObjectFilterViewModel();
            m_activeViewModel = m_viewModel;
            m_activeGridView = gridVObjects;

            Load += (sender, args) =>
            {
                Init(currentSession);
            };

            // Forwards the new database model into the view model, where OkButton_Click reads it
            // to decide whether global exclusions are checked.
            DatabaseModelChanged += SetDatabaseModel;

            cbeSchema.IsSchemaList = true;

            // The row filter stays attached except while OkButton_Click rewrites the exclusion
            // lists.
            EnableFilter();
        }

        public EventHandler<DatabaseModel> DatabaseModelChanged { get; set; }

        /// <summary>
        /// Commits the current choices through UpdateModel.
        /// </summary>
        public void Save()
        {
            UpdateModel();
        }

        private void BtnExport_Click(object sender, EventArgs e)
        {
            // The default export name is built from the current session's server and database.
            string defaultFileName = GetDefaultSaveFileName(m_viewModel);
            FilterService.Create(this, m_viewModel, defaultFileName).Export();
        }

        private void BtnImport_Click(object sender, EventArgs e)
        {
            FilterService.Create(this, m_viewModel).Import();
            // Refreshing makes the row filter run again against whatever the import changed in the
            // view model.
            RefreshFilter();
        }

        private void BtnShowObjects_Click(object sender, EventArgs e)
        {
            // The toggle is decided by the caption, so SHOW_OBJECTS must contain "Show" and
            // HIDE_OBJECTS must not, or the button stays stuck in one state.
            if (btnShowObjects.Text.Contains("Show"))
            {
                layoutControlItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                gridCObjects.Invoke(m_setGridDataSource);
                btnShowObjects.Text = GUIStrings.HIDE_OBJECTS;
            }
            else
            {
                tabObjects.Visible = false;
                layoutControlItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                btnShowObjects.Text = GUIStrings.SHOW_OBJECTS;
            }
        }

        private void Cbe_CloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
        {
            // Only the popup's OK button commits the edited checks; any other way of closing
            // discards them.
            e.AcceptValue = e.PressedButton == BlobSimpleButtonType.Ok;
        }

        private void CheckAllToolStripMenuItemOnClick(object sender, EventArgs e)
        {
            // Checks every object in the active model, including rows the filter currently hides.
            m_activeViewModel.SqlObjects.ForEach(x => x.Checked = true);
            RefreshFilter();
        }

        /// <summary>
        /// Shared by both combo boxes: records the checked values, sizes the drop-down and routes
        /// the popup's OK button to OkButton_Click.
        /// </summary>
        private void CheckedComboBoxEdit_BeforePopup(object sender, EventArgs e)
        {
            var ctrl = (DevExpress.XtraEditors.CheckedComboBoxEdit)sender;
            CheckedPopupContainerForm form = (CheckedPopupContainerForm)ctrl.GetPopupEditForm();
            

            m_beforePopup = ctrl.Properties.Items.GetCheckedValues().Cast<string>().ToList();

            // For example, 10 checked values give 11 rows, while 40 are capped at 25.
            if (m_beforePopup.Count > 25) //max box height
                cbeSchema.Properties.DropDownRows = 25;
            else //show everything in one column
                cbeSchema.Properties.DropDownRows = m_beforePopup.Count + 1;

            cbeSchema.Properties.EndUpdate(); //relayout / rebuild combobox - fix wrong combobox placement bug - ALM#2927


            // OkButton_Click recovers which combo box it serves from the button's Tag.
            form.OkButton.Tag = ctrl; //control to update tag
            
            // Removing before adding keeps a single handler when the same popup form is opened
            // again, so one OK press runs OkButton_Click once.
            form.OkButton.Click -= OkButton_Click;
            form.OkButton.Click += OkButton_Click;
        }

        private void CheckSelectedToolStripMenuItemOnClick(object sender, EventArgs e)
        {
            // Only the selected rows of the active grid change; no refresh follows here.
            int[] rowHandles = m_activeGridView.GetSelectedRows();
            SetCheckStateForRows(rowHandles, true);
        }

        /// <summary>
        /// Sends one count under the given key; the feature group is local or global depending on
        /// the view model's type.
        /// </summary>
        private void ComboboxTelemetry(int count, string additionalDataName, string featureName)
        {
            Dictionary<string, string> telemetryData = new Dictionary<string, string>
            {
                { additionalDataName, count.ToString() },
            };

            var feature = m_viewModel is ObjectFilterViewModel ? "Filters.Local" : "Filters.Global";

            Telemetry.Instance.FeatureClick(feature, featureName, telemetryData);
        }

        private void DisableFilter()
        {
            gridVObjects.CustomRowFilter -= GridView_CustomRowFilter;
            gridVSCObjects.CustomRowFilter -= GridView_CustomRowFilter;
        }

        private void EnableFilter()
        {
            gridVObjects.CustomRowFilter += GridView_CustomRowFilter;
            gridVSCObjects.CustomRowFilter += GridView_CustomRowFilter;
        }

        /// <summary>
        /// Raised when the view model's exclusion lists change; each combo is rechecked as the
        /// complement. For example, schemas {dbo, sales, hr} with hr excluded check dbo and sales.
        /// </summary>
        private void ExcludeFiltered(object sender, EventArgs e)
        {
            List<string> includedSchemas = m_schemas.Except(m_viewModel.ExcludedSchemas).ToList();
            List<string> includedTypes = ObjectType.Dictionary.ObjectTypeNames().Except(m_viewModel.ExcludedTypes).ToList();

            SetView(cbeSchema, includedSchemas);
            SetView(cbeType, includedTypes);
            RefreshFilter();
        }

        private static string GetDefaultSaveFileName(FilterViewModel viewModel)
        {
            // For example, server "HOST\SQL1" and database "Db" give
            // "ObjectFiltering_HOST_SQL1_Db"; the backslash cannot appear in a file name.
            return "ObjectFiltering_" + viewModel.CurrentSession.ServerName.Replace("\\", "_") + "_" + viewModel.CurrentSession.DatabaseName;
        }

        /// <summary>
        /// Handled is set only when a row is hidden; visible rows are left to the grid's own
        /// filtering, such as the find panel.
        /// </summary>
        private void GridView_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
            var view = sender as GridView;
            e.Visible = !IsFiltered(view, e.ListSourceRow);
            e.Handled = !e.Visible;
        }

        /// <summary>
        /// Draws the Type cell itself: the type icon at the left and the type name 20 DPI-scaled
        /// pixels to its right. A null cell is marked handled and stays blank.
        /// </summary>
        private void GridVObjectDrawTypeIcons(object sender, RowCellCustomDrawEventArgs e)
        {
            if (gridVObjects.IsDataRow(e.RowHandle))
            {
                if (e.Column.FieldName == TYPE)
                {
                    if (e.CellValue == null)
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        var item = (FilterInfoModel)((GridView)sender).GetRow(e.RowHandle);
                        var image = UIHelper.Instance.GetTypeImage(item.Type);
                        e.Graphics.DrawImage(image, e.Bounds.X, e.Bounds.Y);

                        var titleSize = e.Graphics.MeasureString(item.TypeName, e.Appearance.GetFont()).ToSize();
                        // Vertical centring, for example a 20-pixel cell and 13-pixel text give
                        // floor(3.5) = 3.
                        var classNameYCoordinate = (int)Math.Floor((e.Bounds.Height - titleSize.Height) / 2d);

                        var classNamePosition = new Point(e.Bounds.X + HighDpi.GetSizeDpiScaled(20), e.Bounds.Y + HighDpi.GetSizeDpiScaled(classNameYCoordinate));
                        var textRectangle = new Rectangle(classNamePosition, titleSize);

                        e.Cache.DrawString(item.TypeName, e.Appearance.GetFont(), e.Appearance.GetForeBrush(e.Cache), textRectangle, e.Appearance.GetStringFormat());
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Shared by both grids' Click, so clicking either grid makes it the target of the context
        /// menu.
        /// </summary>
        private void gridVObjects_Click(object sender, EventArgs e)
        {
            m_activeGridView = (GridView)sender;
        }

        private void gridVObjects_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the database grid raises this, so a right-click there retargets the menu before
            // it opens.
            m_activeGridView = (GridView)sender;
        }

        /// <summary>
        /// Blocks editing the check box of an object excluded globally and tells the user why.
        /// </summary>
        private void GridVObjectsOnShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            FilterInfoModel item = gridVObjects.GetFocusedRow().CastTo<FilterInfoModel>();
            if (m_viewModel.CheckIfObjectExcludedGlobally(item))
            {
                MetroMessage.Info(this, GUIStrings.OBJECT_IS_EXCLUDED);
                e.Cancel = true;
            }
        }

        private void gridVSCObjects_CustomDrawEmptyForeground(object sender, DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs e)
        {
            GridView grdDummyOrders = sender as GridView;

            // A grid that has rows keeps its normal drawing; only an empty one gets the centred
            // placeholder text.
            if (grdDummyOrders != null && grdDummyOrders.RowCount != 0)
            {
                return;
            }

            var stringFormat = new StringFormat
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center,
            };

            e.Graphics.DrawString(GUIStrings.NO_ITEMS_EXIST_IN_THIS_VIEW, e.Appearance.Font, SystemBrushes.ControlDark, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height),
                stringFormat);
        }

        private void Init(MsSQLConnectionInfo currentSession)
        {
            // The view model must be initialised first, since InitView reads its schemas and
            // exclusion lists.
            m_viewModel.Init(currentSession);
            InitEventsAndTags();

            InitView(currentSession);
        }

        /// <summary>
        /// Runs once on Load, wiring buttons, model events, grid drawing and both combo boxes.
        /// </summary>
        private void InitEventsAndTags()
        {
            tabDBObjects.Tag = new ObjectFilterViewModel();
            
            btnExport.Click += BtnExport_Click;
            btnImport.Click += BtnImport_Click;
            btnShowObjects.Click += BtnShowObjects_Click;

            m_viewModel.ExcludedSchemasChanged += ExcludeFiltered;
            m_viewModel.ExcludedTypesChanged += ExcludeFiltered;

            gridVObjects.CustomDrawCell += GridVObjectDrawTypeIcons;
            gridVObjects.ShowingEditor += GridVObjectsOnShowingEditor;

            cbeSchema.BeforePopup += CheckedComboBoxEdit_BeforePopup;
            cbeSchema.CloseUp += Cbe_CloseUp;
            cbeSchema.Tag = SCHEMA;

            cbeType.BeforePopup += CheckedComboBoxEdit_BeforePopup;
            cbeType.CloseUp += Cbe_CloseUp;
            cbeType.Tag = TYPE;

            // The full list becomes the data source, and everything not excluded is checked; for
            // example, types {Table, View, Proc} with View excluded check Table and Proc.
            m_setComboBoxDataSource = (ctrl, columnName, data, excluded) =>
            {
                ctrl.Properties.DataSource = data;
                var checkList = data.Except(excluded).ToList();
                SetView(ctrl, checkList);
            };

            m_setGridDataSource = () =>
            {
                gridCObjects.DataSource = m_viewModel.SqlObjects;
                RefreshFilter();
            };
        }

        private void InitIcons()
        {
            btnExport.Image = Icons.Export.Small();
            btnImport.Image = Icons.Import.Small();
            btnShowObjects.Image = Icons.Panel.Small();

            uncheckSelectedToolStripMenuItem.Image = Icons.UncheckAll.Small();
            checkSelectedToolStripMenuItem.Image = Icons.Check.Small();
            uncheckAllToolStripMenuItem.Image = Icons.UncheckVisible.Small();
            checkAllToolStripMenuItem.Image = Icons.CheckAll.Small();
            selectAllToolStripMenuItem.Image = Icons.SelectAll.Small();
        }

        /// <summary>
        /// The repository model loads in the background without being awaited here; the combo boxes
        /// fill on a worker thread, with the control updates run on the UI thread through Invoke,
        /// while a waiting indicator covers the grid.
        /// </summary>
        private async void InitView(MsSQLConnectionInfo session)
        {
            Dock = DockStyle.Fill;

            lciExport.Visibility = m_viewModel.ShowImportExport ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            lciImport.Visibility = m_viewModel.ShowImportExport ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            tabSCObjects.PageVisible = m_viewModel.ShowRepoTab;
            if (m_viewModel.ShowRepoTab)
            {
                m_repoModel = new RepositoryFilterViewModel();
                m_repoInit = Task.Run(() => m_repoModel.Init(session));
            }

            using (new WaitingOperation(gridCObjects))
            {
                await Task.Run(() =>
                {
                    // Keeps a full copy of the schemas, since exclusion lists are computed as all
                    // schemas minus the checked ones.
                    m_schemas.Clear();
                    m_schemas.AddRange(m_viewModel.m_schemas);
                    cbeSchema.Invoke(m_setComboBoxDataSource, new object[] { cbeSchema, SCHEMA, m_schemas, m_viewModel.ExcludedSchemas });
                    cbeType.Invoke(m_setComboBoxDataSource, new object[] { cbeType, TYPE, ObjectType.Dictionary.ObjectTypeNames(), m_viewModel.ExcludedTypes });
                });
            }
        }

        /// <summary>
        /// A row that cannot be read as FilterInfoModel is not filtered. The lists always come from
        /// m_viewModel, for the repository grid as well.
        /// </summary>
        private bool IsFiltered(GridView view, int sourceRowIndex)
        {
            FilterInfoModel filterInfo;
            if (!view.GetDataRow<FilterInfoModel>(sourceRowIndex, out filterInfo))
                return false;

            List<string> excludedTypes = m_viewModel.ExcludedTypes;
            List<string> excludedSchemas = m_viewModel.ExcludedSchemas;

            return excludedSchemas.Contains(filterInfo.Schema) || excludedTypes.Contains(filterInfo.TypeName);
        }

        /// <summary>
        /// Reads the checked values of the combo box that owns the OK button and rebuilds the
        /// exclusion lists, grid checks and telemetry from them.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        { 

            DevExpress.XtraEditors.CheckedComboBoxEdit ctrl =
                (DevExpress.XtraEditors.CheckedComboBoxEdit) ((DevExpress.XtraEditors.SimpleButton) sender).Tag; //tag on the OK button, control edit box this form is attached to from CheckedComboBoxEdit_BeforePopup
            


            List<string> selectedGridItems = ctrl.Properties.Items.GetCheckedValues().Cast<string>().ToList(); //list of selected items
            string popupType = ctrl.Tag.ToString(); //SCHEMA | TYPE -> schema|type exclude popup
            
            //handles global filter checks -> local filters should not be limited by global filter: ALM#2926

            var model = m_viewModel as ObjectFilterViewModel;
            // With a local model and a dedicated database, values checked here that are excluded
            // globally are unchecked, the user is told, and nothing further is saved in this call.
            if (model != null && m_viewModel.DatabaseModel == DatabaseModel.Dedicated) //if Local AND own database filters we show warning if item is already exluded in the global
            {
                if (popupType == SCHEMA) //we are dealing with SCHEMAS
                {
                    var itemsExistingInGlobalExclusionList = selectedGridItems
                        .Intersect(model.GlobalFilters.GlobalExcludedSchemas).ToList(); //used for alert
                    if (itemsExistingInGlobalExclusionList.Any()) //probe and stop execution if any exist
                    {
                        MetroMessage.Info(this, GUIStrings.SOME_SCHEMAS_EXCLUDED);
                        ctrl.SetEditValue(ColumnFilterHelper.GetCheckedFor(selectedGridItems.Except(itemsExistingInGlobalExclusionList).ToList())); //remove the globally excluded items from the selection
                        
                        return;
                    }
                }
                else //we are dealing with Types
                {
                    var itemsExistingInGlobalExclusionList = selectedGridItems
                        .Intersect(model.GlobalFilters.ExcludedTypes).ToList();//used for alert
                    if (itemsExistingInGlobalExclusionList.Any())//probe and stop execution if any exist
                    {
                        MetroMessage.Info(this, GUIStrings.SOME_TYPES_EXCLUDED);
                        ctrl.SetEditValue(ColumnFilterHelper.GetCheckedFor(selectedGridItems.Except( itemsExistingInGlobalExclusionList).ToList())); //remove the globally excluded items from the selection
                        return;
                    }
                }
            }            

            DisableFilter();


            // Unchecked values, counted for telemetry; for example, data {dbo, sales, hr} with dbo
            // checked give 2.
            List<string> list = ((List<string>)ctrl.Properties.DataSource).Except(selectedGridItems).ToList();

            ComboboxTelemetry(list.Count, $"NumberOfExcluded{popupType}s", $"Excluded{popupType}s");

            // The filter is detached while the lists and check states change, then reattached
            // before a single refresh.
            SetExcludedList(selectedGridItems, popupType);
            SyncGrid(selectedGridItems, popupType);
            EnableFilter();
            RefreshFilter();
            m_beforePopup.Clear();
        }

        private void RefreshFilter()
        {
            // Null-conditional calls allow this to run before the grids exist or after they are
            // cleared.
            gridVObjects?.RefreshData();
            gridVSCObjects?.RefreshData();
        }

        private void SelectAllToolStripMenuItemOnClick(object sender, EventArgs e)
        {
            m_activeGridView.SelectAll();
        }

        /// <summary>
        /// Compares every listed value with every object, so the cost is list size times object
        /// count; only m_viewModel's objects change.
        /// </summary>
        private void SetCheckedState(Func<FilterInfoModel, string, bool> equal, IEnumerable<string> list, bool isChecked)
        {
            foreach (string item in list)
            {
                foreach (FilterInfoModel filterInfo in m_viewModel.SqlObjects)
                {
                    if (equal(filterInfo, item))
                        filterInfo.Checked = isChecked;
                }
            }
        }

        private void SetCheckStateForRows(IEnumerable<int> rows, bool isChecked)
        {
            // Handles come from the active grid, so its rows must be FilterInfoModel instances.
            foreach (int handle in rows)
                ((FilterInfoModel)m_activeGridView.GetRow(handle)).Checked = isChecked;
        }

        private void SetDatabaseModel(object sender, DatabaseModel e)
        {
            m_viewModel.DatabaseModel = e;
        }

        /// <summary>
        /// An excluded list is everything not checked; the repository model, when present, receives
        /// the same list. Any other column name changes nothing.
        /// </summary>
        private void SetExcludedList(List<string> list, string columnName)
        {
            if (columnName == SCHEMA)
            {
                m_viewModel.ExcludedSchemas = m_schemas.Except(list).ToList();
                if (m_repoModel != null)
                    m_repoModel.ExcludedSchemas = m_schemas.Except(list).ToList();
                return;
            }
            if (columnName == TYPE)
            {
                m_viewModel.ExcludedTypes = ObjectType.Dictionary.ObjectTypeNames().Except(list).ToList();
                if (m_repoModel != null)
                    m_repoModel.ExcludedTypes = ObjectType.Dictionary.ObjectTypeNames().Except(list).ToList();
            }
        }

        private static void SetView(DevExpress.XtraEditors.CheckedComboBoxEdit ctrl, List<string> checkList)
        {
            ctrl.SetEditValue(ColumnFilterHelper.GetCheckedFor(checkList));
        }

        private void SyncGrid(List<string> list, string columnName)
        {
            // Only values newly checked since the popup opened get their objects checked; for
            // example, before {dbo} and after {dbo, sales} check only sales objects. Unchecked
            // values are left to UpdateModel on Save.
            IEnumerable<string> different = list.Except(m_beforePopup);
            if (columnName == SCHEMA)
            {
                SetCheckedState((x, y) => x.Schema.Equals(y), different, true);
                return;
            }

            SetCheckedState((x, y) => x.TypeName.Equals(y), different, true);
        }

        private async void tabObjects_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // The repository tab is recognised by page name; opening it waits for the background
            // load behind a loading panel before binding.
            if (((DevExpress.XtraTab.XtraTabControl) sender).SelectedTabPage.Name == "tabSCObjects")
            {
                m_activeViewModel = m_repoModel;
                m_activeGridView = gridVSCObjects;
                gridVSCObjects.LoadingPanelVisible = true;
                await m_repoInit;
                gridCSCObjects.DataSource = m_repoModel.SqlObjects;
                gridVSCObjects.LoadingPanelVisible = false;
            }
            else
            {
                m_activeViewModel = m_viewModel;
                m_activeGridView = gridVObjects;
            }

            RefreshFilter();
        }

        private void UncheckAllToolStripMenuItemOnClick(object sender, EventArgs e)
        {
            // Unchecks every object in the active model, including hidden rows.
            m_activeViewModel.SqlObjects.ForEach(x => x.Checked = false);
            RefreshFilter();
        }

        private void UncheckSelectedToolStripMenuItemOnClick(object sender, EventArgs e)
        {
            int[] rowHandles = m_activeGridView.GetSelectedRows();
            SetCheckStateForRows(rowHandles, false);
        }

        /// <summary>
        /// Objects in excluded schemas or types are forced unchecked first, so the telemetry count
        /// includes them, and then both models commit.
        /// </summary>
        private void UpdateModel()
        {
            SetCheckedState((x, y) => x.Schema.Equals(y), m_viewModel.ExcludedSchemas, false);
            SetCheckedState((x, y) => x.TypeName.Equals(y), m_viewModel.ExcludedTypes, false);

            int excludedCount = m_viewModel.SqlObjects.Count(x => !x.Checked);
            ComboboxTelemetry(excludedCount, "NumberOfExcludedObjects", "ExcludedObjects");

            m_viewModel?.UpdateModel();
            m_repoModel?.UpdateModel();
        }
    }
}
