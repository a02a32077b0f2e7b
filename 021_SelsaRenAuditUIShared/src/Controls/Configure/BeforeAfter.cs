/*
 * A DevExpress user control that edits the before-after settings for one database under a server
 * item. It chooses which table columns get insert, update and delete operations, and it holds an
 * advanced filter. SetDataSource binds a ServersTreeItemWrapper whose BeforeAfterViewModel builds
 * two lists of BeforeAfterItemWrapper trees. AllTables comes from the live schema and feeds the
 * add-table grid; DataSource comes from the stored configuration and feeds the tree list through
 * BeforeAfterDataSource. Each user edit ends in SettingsChanged, which shows the apply/cancel bar
 * and marks the model dirty. Apply writes the model into the shared configuration object and sends
 * it, while Cancel rebuilds the model from that configuration.
 */
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Classes.ViewModel;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using PleaseWait = SelsaRen.Audit.UI.Shared.Classes.PleaseWait;

namespace SelsaRen.Audit.UI.Shared.Controls.Configure
{
    public class BeforeAfter : XtraUserControl
    {
        #region Main class routine

        /// <summary>
        /// True while another part of the application edits the selected server; the EditMode
        /// setter swaps the visible page accordingly.
        /// </summary>
        private bool m_editMode = false;
        /// <summary>
        /// Set by SetDataSource around the initial bind so that the check-box events it triggers do
        /// not reach SettingsChanged and mark the fresh model dirty.
        /// </summary>
        private bool m_isLoading = false;
        /// <summary>
        /// Page that was visible when edit mode began, restored when edit mode ends; it stays null
        /// until edit mode has been entered once.
        /// </summary>
        private INavigationPage m_previousPage = null;
        /// <summary>
        /// Guards grdvAddTable_SelectionChanged while AddTableRefreshDataSource selects rows in
        /// code, so those selections do not add or remove tables from the model.
        /// </summary>
        private bool m_refreshingTables = false;
        /// <summary>
        /// Server tree item whose view model is being edited; it is replaced only when
        /// SetDataSource receives a database item.
        /// </summary>
        private ServersTreeItemWrapper m_serverItem = null;

        /// <summary>
        /// Reports unsaved changes only when an item is bound and its view model exists and has
        /// been marked dirty; with nothing bound it is false.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return m_serverItem != null && m_serverItem.BeforeAfterViewModel != null && m_serverItem.BeforeAfterViewModel.IsDirty;
            }
        }

        /// <summary>
        /// Gives null when no item is bound or the item is not a before-after item. Public methods
        /// such as Apply call it without a check, so they must only run after a successful
        /// SetDataSource.
        /// </summary>
        private BeforeAfterViewModel ViewModel
        {
            get
            {
                if (m_serverItem == null || !m_serverItem.IsBeforeAfter)
                    return null;
                return m_serverItem.BeforeAfterViewModel;
            }
        }

        /// <summary>
        /// The order of the two images matters: tlMain_GetStateImage uses index 0 for table rows
        /// and index 1 for column rows.
        /// </summary>
        public BeforeAfter()
        {
            InitializeComponent();
            ilMain.Images.Add(ImageResources.Object_Table_Small);
            ilMain.Images.Add(Resources.Column_16);
        }

        /// <summary>
        /// Entering edit mode remembers the current page and shows the empty page with an "is being
        /// edited" message. Leaving it restores the remembered page, or the empty page if none was
        /// ever stored, and puts back the default prompt text.
        /// </summary>
        public bool EditMode
        {
            get
            {
                return m_editMode;
            }
            set
            {
                m_editMode = value;
                if (m_editMode)
                {
                    m_previousPage = nfMain.SelectedPage;
                    lblEmpty.Text = GuiStrings.SelectedServerIsBeingEdited;
                    nfMain.SelectedPage = npEmpty;
                }
                else
                {
                    lblEmpty.Text = GuiStrings.PleaseSelectDatabaseToBeforeAfter;
                    nfMain.SelectedPage = m_previousPage ?? npEmpty;
                }
            }
        }

        /// <summary>
        /// Returns true only when the view model saved and sent the configuration; on success the
        /// bar is hidden. On a failure reply or an exception, the message replaces the bar caption
        /// and the bar stays visible. The wait form is hidden in every case.
        /// </summary>
        public bool Apply()
        {
            try
            {
                PleaseWait.Show(GuiStrings.ApplyingBeforeAfterConfiguration, GuiStrings.PleaseWait);
                // ViewModel.Apply signals success with null; any other value is the failure text
                // to show.
                string response = ViewModel.Apply();
                if (response != null)
                {
                    barApplyCancel.Caption = response;
                    return false;
                }
                lciApplyCancelBar.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                return true;
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
                barApplyCancel.Caption = string.Format(GuiStrings.FailureSavingConfig, exc.Message);
                return false;
            }
            finally
            {
                PleaseWait.Hide();
            }
        }

        /// <summary>
        /// Discards unsaved edits: the model rebuilds its table list from the stored configuration,
        /// and SetDataSource rebinds every view to it. The newlines in a failure message are turned
        /// into spaces so the text stays on the bar's single caption line.
        /// </summary>
        public bool RefreshBeforeAfter()
        {
            try
            {
                PleaseWait.Show(GuiStrings.ReloadingBeforeAfterConfiguration, GuiStrings.PleaseWait);
                ViewModel.Refresh();
                SetDataSource(m_serverItem);
                lciApplyCancelBar.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                return true;
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
                barApplyCancel.Caption = string.Format(GuiStrings.ReloadingBeforeAfterConfigurationFailed, exc.Message.Replace(Environment.NewLine, " "));
                return false;
            }
            finally
            {
                PleaseWait.Hide();
            }
        }

        /// <summary>
        /// Binds a server tree item. Any item that is not a database shows the empty page and hides
        /// both side panels, leaving the previous binding in m_serverItem. Any exception is logged
        /// and ends on the empty page with a warning box.
        /// </summary>
        public void SetDataSource(ServersTreeItemWrapper item)
        {
            try
            {
                if (item == null || item.Type != ServerItemType.Database)
                {
                    nfMain.SelectedPage = npEmpty;
                    hideContainerBottom.Visible = false;
                    hideContainerRight.Visible = false;
                    return;
                }
                EditMode = false;
                m_serverItem = item;
                // Both refreshes set check boxes whose change events call SettingsChanged. The
                // flag makes those calls no-ops and lets RefreshDataSource reload the advanced
                // filter from the configuration, which it does only during loading.
                m_isLoading = true;
                RefreshDataSource();
                AddTableRefreshDataSource();
                m_isLoading = false;
                // These delegates hand the control's own Apply and RefreshBeforeAfter to the view
                // model, so code that holds only the model can trigger the GUI paths.
                ViewModel.ApplyInGui = Apply;
                ViewModel.RefreshInGui = RefreshBeforeAfter;
                nfMain.SelectedPage = npMain;
                hideContainerBottom.Visible = true;
                hideContainerRight.Visible = true;
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
                nfMain.SelectedPage = npEmpty;
                hideContainerBottom.Visible = false;
                hideContainerRight.Visible = false;
                MetroMessage.Warning(FindForm(), GuiStrings.ErrorLoadingBeforeAfter, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Central hook for every user edit: it shows the apply/cancel bar with the "settings
        /// changed" caption and marks the model dirty. While m_isLoading is set it returns at once.
        /// </summary>
        public void SettingsChanged()
        {
            if (m_isLoading) return;
            barApplyCancel.Caption = GuiStrings.BeforeAfterSettingsChanged;
            lciApplyCancelBar.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            ViewModel.IsDirty = true;
        }
        #endregion

        #region Private routine

        /// <summary>
        /// Folds child check states into a tri-state value: all true gives true, all false gives
        /// false, and any mix or any null gives null. For example, [true, false] gives null. An
        /// empty list gives true, because the first All test holds for no items.
        /// </summary>
        private static bool? GetParentState(List<bool?> items)
        {
            if (items.All(s => s == true))
                return true;
            if (items.All(s => s == false))
                return false;
            return null;
        }

        /// <summary>
        /// Rebinds the add-table grid to every schema table and ticks the rows whose Text matches a
        /// table already in the model. For example, with "dbo.Orders" configured, that grid row
        /// becomes selected. The flag keeps these selections from reaching the selection handler.
        /// </summary>
        private void AddTableRefreshDataSource()
        {
            m_refreshingTables = true;
            grdAddTable.DataSource = null;
            grdAddTable.DataSource = ViewModel.AllTables;
            for (int i = 0; i < grdvAddTable.DataRowCount; i++)
                if (ViewModel.DataSource.Count(j => j.Text == Convert.ToString(grdvAddTable.GetRowCellValue(i, colText))) > 0)
                    grdvAddTable.SelectRow(i);
            m_refreshingTables = false;
        }

        private void advancedFilter_SettingsChanged()
        {
            SettingsChanged();
        }

        /// <summary>
        /// The apply/cancel bar's Apply button saves and sends through Apply.
        /// </summary>
        private void barApplyCancel_ApplyClick()
        {
            Apply();
        }

        /// <summary>
        /// The bar's Cancel button throws away edits by reloading from the stored configuration.
        /// </summary>
        private void barApplyCancel_CancelClick()
        {
            RefreshBeforeAfter();
        }

        /// <summary>
        /// Keeps the add-table dock panel in step with the toggle button;
        /// dpAddTable_VisibilityChanged syncs the other way.
        /// </summary>
        private void btnAddTable_DownChanged(object sender, ItemClickEventArgs e)
        {
            if (btnAddTable.Down)
                dpAddTable.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
            else
                dpAddTable.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
        }

        /// <summary>
        /// The expand/collapse handlers are detached while ExpandAll or CollapseAll runs, so the
        /// button is not updated once per node. The caption and glyph are set once afterwards, then
        /// the handlers are reattached.
        /// </summary>
        private void btnExpandCollapse_ItemClick(object sender, ItemClickEventArgs e)
        {
            tlMain.AfterExpand -= tlMain_AfterExpand;
            tlMain.AfterCollapse -= tlMain_AfterCollapse;
            if (IsExpanded())
                tlMain.CollapseAll();
            else
                tlMain.ExpandAll();
            FixExpandCollapseButton();
            tlMain.AfterExpand += tlMain_AfterExpand;
            tlMain.AfterCollapse += tlMain_AfterCollapse;
        }

        /// <summary>
        /// If ReloadSchema reports no difference, including when no schema could be read, an info
        /// box is shown and nothing changes. Otherwise both lists are rebound and the change is
        /// marked unsaved.
        /// </summary>
        private void btnReloadSchema_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!ViewModel.ReloadSchema())
                {
                    MetroMessage.Info(FindForm(), GuiStrings.SchemaHasNotBeenModified);
                    return;
                }
                AddTableRefreshDataSource();
                RefreshDataSource();
                SettingsChanged();
            }
            catch (Exception exc)
            {
                Exception(exc, GuiStrings.ErrorChangingConfiguration);
            }
        }

        /// <summary>
        /// Only top-level table wrappers are items of DataSource, so removing a column row's
        /// wrapper finds nothing to remove. The grid refresh afterwards unticks the removed table
        /// in the add-table list.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                // The focused node is the row whose remove button was clicked; a node without a
                // BeforeAfterItemWrapper ends the handler.
                BeforeAfterItemWrapper wrapper = tlMain.GetDataRecordByNode(tlMain.FocusedNode) as BeforeAfterItemWrapper;
                if (wrapper == null)
                    return;
                ViewModel.DataSource.Remove(wrapper);
                AddTableRefreshDataSource();
                RefreshDataSource();
                SettingsChanged();
            }
            catch (Exception exc)
            {
                Exception(exc, GuiStrings.ErrorChangingConfiguration);
            }
        }

        /// <summary>
        /// Shows the 18-pixel spacer at the right end of the secondary toolbar only while the tree
        /// shows a vertical scrollbar; tree layout updates and resizes trigger this check.
        /// </summary>
        private void CalculateToolbarEmptySpace()
        {
            if (VScrollVisible())
                esEmpty.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            else
                esEmpty.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        /// <summary>
        /// Copies the Enabled box into the model and enables the filter editor to match, then marks
        /// the change unsaved.
        /// </summary>
        private void chkAdvancedFilter_CheckedChanged(object sender, EventArgs e)
        {
            ViewModel.AdvancedFilterEnabled = (bool)chkAdvancedFilter.EditValue;
            advancedFilter.Enabled = ViewModel.AdvancedFilterEnabled;
            SettingsChanged();
        }

        /// <summary>
        /// Toolbar Delete box: a true or false value is written to every table and to each of its
        /// columns. A null value, which RefreshColumnCheckBoxes sets for a mixed state, changes
        /// nothing. The tree and header boxes are then redrawn from the model.
        /// </summary>
        private void chkDelete_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                ViewModel.DataSource.ForEach(i =>
                {
                    if (chkDelete.EditValue != null)
                    {
                        i.Delete = (bool)chkDelete.EditValue;
                        i.Children.ForEach(c => c.Delete = i.Delete);
                    }
                });
                RefreshDataSource();
                SettingsChanged();
            }
            catch (Exception exc)
            {
                Exception(exc, GuiStrings.ErrorChangingConfiguration);
            }
        }

        /// <summary>
        /// Same as the Delete box, but for the Insert flag of every table and column.
        /// </summary>
        private void chkInsert_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                ViewModel.DataSource.ForEach(i =>
                {
                    if (chkInsert.EditValue != null)
                    {
                        i.Insert = (bool)chkInsert.EditValue;
                        i.Children.ForEach(c => c.Insert = i.Insert);
                    }
                });
                RefreshDataSource();
                SettingsChanged();
            }
            catch (Exception exc)
            {
                Exception(exc, GuiStrings.ErrorChangingConfiguration);
            }
        }

        /// <summary>
        /// Runs after a check in the tree. PostEditor commits the value into the wrapper through
        /// BeforeAfterDataSource. The parent node is refreshed so a table row re-reads its derived
        /// tri-state, and an expanded table is collapsed and re-expanded so its column rows redraw
        /// the value it pushed down.
        /// </summary>
        private void chkTree_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                tlMain.PostEditor();
                tlMain.RefreshNode(tlMain.FocusedNode?.ParentNode);
                if (tlMain.FocusedNode != null && tlMain.FocusedNode.HasChildren && tlMain.FocusedNode.Expanded)
                {
                    tlMain.FocusedNode.Expanded = false;
                    tlMain.FocusedNode.Expanded = true;
                }
                // With drawing suspended, focus is cleared and the top visible row is put back, so
                // the list does not scroll while the focus leaves the edited cell.
                DrawingControl.SuspendDrawing(this);
                var topVisibleNodeIndex = tlMain.TopVisibleNodeIndex;
                tlMain.FocusedNode = null;
                tlMain.TopVisibleNodeIndex = topVisibleNodeIndex;
                DrawingControl.ResumeDrawing(this);
                RefreshColumnCheckBoxes();
                SettingsChanged();
            }
            catch (Exception exc)
            {
                Exception(exc, GuiStrings.ErrorChangingConfiguration);
            }
        }

        /// <summary>
        /// Same as the Delete box, but for the Update flag of every table and column.
        /// </summary>
        private void chkUpdate_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                ViewModel.DataSource.ForEach(i =>
                {
                    if (chkUpdate.EditValue != null)
                    {
                        i.Update = (bool)chkUpdate.EditValue;
                        i.Children.ForEach(c => c.Update = i.Update);
                    }
                });
                RefreshDataSource();
                SettingsChanged();
            }
            catch (Exception exc)
            {
                Exception(exc, GuiStrings.ErrorChangingConfiguration);
            }
        }

        /// <summary>
        /// Cancelling every docking start keeps both dock panels in their designed places.
        /// </summary>
        private void dmMain_StartDocking(object sender, DevExpress.XtraBars.Docking.DockPanelCancelEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Mirrors the panel's visibility back onto the Add table toggle button, so hiding the
        /// panel by other means also releases the button.
        /// </summary>
        private void dpAddTable_VisibilityChanged(object sender, DevExpress.XtraBars.Docking.VisibilityChangedEventArgs e)
        {
            btnAddTable.Down = dpAddTable.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible;
        }

        /// <summary>
        /// Shared error path, also wired to the advanced filter's Exception event. It logs the
        /// error and shows the message, then reloads the configuration, which discards all unsaved
        /// edits.
        /// </summary>
        private void Exception(Exception ex, string message)
        {
            Logger.Exception(ex);
            MetroMessage.Warning(FindForm(), message, System.Windows.Forms.MessageBoxButtons.OK);
            RefreshBeforeAfter();
        }

        /// <summary>
        /// The button offers Collapse all while any top-level node is expanded, and Expand all
        /// otherwise.
        /// </summary>
        private void FixExpandCollapseButton()
        {
            if (IsExpanded())
            {
                btnExpandCollapse.Caption = GuiStrings.CollapseAll;
                btnExpandCollapse.Glyph = Resources.Colapse_all_16;
            }
            else
            {
                btnExpandCollapse.Caption = GuiStrings.ExpandAll;
                btnExpandCollapse.Glyph = Resources.Expand_all_16;
            }
        }

        /// <summary>
        /// A click on a table whose FirstTriggerExists flag is set is marked handled and answered
        /// with a warning, so the grid does not act on the click and that table is not added
        /// through it.
        /// </summary>
        private void grdAddTable_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                var info = grdvAddTable.CalcHitInfo(e.Location);
                var wrapper = grdvAddTable.GetRow(info.RowHandle) as BeforeAfterItemWrapper;
                if (wrapper == null || !wrapper.FirstTriggerExists) return;
                (e as DXMouseEventArgs).Handled = true;
                MetroMessage.Warning(FindForm(), GuiStrings.TableContainsFirstTrigger, System.Windows.Forms.MessageBoxButtons.OK);
            }
            catch (Exception exc)
            {
                Exception(exc, GuiStrings.ErrorChangingConfiguration);
            }
        }

        /// <summary>
        /// Fills the two unbound grid columns: colImage always gets the table icon, and
        /// colFirstTrigger gets a warning icon or an empty image depending on FirstTriggerExists.
        /// </summary>
        private void grdvAddTable_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            if (e.Column == colImage)
            {
                e.Value = ImageResources.Object_Table_Small;
                return;
            }
            if (e.Column == colFirstTrigger)
            {
                var wrapper = e.Row as BeforeAfterItemWrapper;
                if (wrapper == null) return;
                if (wrapper.FirstTriggerExists)
                    e.Value = Resources.Warning_16;
                else
                    e.Value = Resources.Empty_1;
            }
        }

        /// <summary>
        /// Each selection change toggles one table: RemoveAll by Text returns 0 when it was absent,
        /// and then the grid's own wrapper is added. The added wrapper is the same instance held in
        /// AllTables, so later edits in the tree change that object too.
        /// </summary>
        private void grdvAddTable_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            try
            {
                if (m_refreshingTables) return;
                var item = grdvAddTable.GetRow(e.ControllerRow) as BeforeAfterItemWrapper;
                if (item == null)
                    return;
                if (ViewModel.DataSource.RemoveAll(i => i.Text == item.Text) == 0)
                    ViewModel.DataSource.Add(item);
                RefreshDataSource();
                SettingsChanged();
            }
            catch (Exception exc)
            {
                Exception(exc, GuiStrings.ErrorChangingConfiguration);
            }
        }

        /// <summary>
        /// Looks only at top-level nodes; it is true when at least one of them is expanded.
        /// </summary>
        private bool IsExpanded()
        {
            return tlMain.Nodes.Where(node => node.Expanded).Count() > 0;
        }

        /// <summary>
        /// Sets each toolbar box to the tri-state of all tables, where each table's value is
        /// already derived from its columns. For example, tables with Insert true and null give
        /// null, which shows as an indeterminate box.
        /// </summary>
        private void RefreshColumnCheckBoxes()
        {
            if (ViewModel == null) return;
            chkInsert.EditValue = GetParentState(ViewModel.DataSource.Select(c => c.Insert).ToList());
            chkUpdate.EditValue = GetParentState(ViewModel.DataSource.Select(c => c.Update).ToList());
            chkDelete.EditValue = GetParentState(ViewModel.DataSource.Select(c => c.Delete).ToList());
        }

        /// <summary>
        /// Rebinds the tree to the model. With no tables, the tree, secondary toolbar and reload
        /// button are hidden, and pressing Add table opens the table panel. The tree is then
        /// expanded fully, the header boxes are recomputed, and the filter check box and editor are
        /// set from the model.
        /// </summary>
        private void RefreshDataSource()
        {
            if (ViewModel == null) return;
            if (ViewModel.DataSource.Any())
            {
                btnReloadSchema.Visibility = BarItemVisibility.Always;
                lciMain.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                lcgSecondaryToolbar.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
            else
            {
                btnAddTable.Down = true;
                btnReloadSchema.Visibility = BarItemVisibility.Never;
                lciMain.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                lcgSecondaryToolbar.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
            tlMain.DataSource = ViewModel.DataSource;
            tlMain.RefreshDataSource();
            tlMain.ExpandAll();
            RefreshColumnCheckBoxes();
            // The filter model is reloaded from the configuration only during SetDataSource; later
            // redraws keep the user's unsaved filter edits.
            if (m_isLoading)
                ViewModel.RefreshAdvancedFilter();
            chkAdvancedFilter.EditValue = ViewModel.AdvancedFilterEnabled;
            advancedFilter.Enabled = (bool)chkAdvancedFilter.EditValue;
            advancedFilter.SetModelView(ViewModel.AdvancedFilter, ViewModel.ServerItem.ConfigurationInfo);
        }

        private void tlMain_AfterCollapse(object sender, NodeEventArgs e)
        {
            FixExpandCollapseButton();
        }

        private void tlMain_AfterExpand(object sender, NodeEventArgs e)
        {
            FixExpandCollapseButton();
        }

        /// <summary>
        /// Marking the cell handled skips its normal drawing, so the remove button shows only on
        /// table rows.
        /// </summary>
        private void tlMain_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            var wrapper = tlMain.GetDataRecordByNode(e.Node) as BeforeAfterItemWrapper;
            if (wrapper != null && e.Column == colRemove && !wrapper.IsTable)
                e.Handled = true;
        }

        /// <summary>
        /// Chooses the state image by row kind, using the indexes filled in the constructor.
        /// </summary>
        private void tlMain_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            var wrapper = tlMain.GetDataRecordByNode(e.Node) as BeforeAfterItemWrapper;
            if (wrapper == null) return;
            if (wrapper.IsTable) e.NodeImageIndex = 0; else e.NodeImageIndex = 1;
        }

        private void tlMain_LayoutUpdated(object sender, EventArgs e)
        {
            CalculateToolbarEmptySpace();
        }

        private void tlMain_Resize(object sender, EventArgs e)
        {
            CalculateToolbarEmptySpace();
        }

        private void ttcFirstTrigger_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl != grdAddTable) return;
            var info = grdvAddTable.CalcHitInfo(e.ControlMousePosition);
            if (info.Column != colFirstTrigger) return;
            var wrapper = grdvAddTable.GetRow(info.RowHandle) as BeforeAfterItemWrapper;
            if (wrapper == null || !wrapper.FirstTriggerExists) return;
            e.Info = new DevExpress.Utils.ToolTipControlInfo(info.RowHandle, GuiStrings.TableContainsFirstTrigger);
        }

        /// <summary>
        /// Reads the tree's non-public scrollInfo field by reflection, because the vertical
        /// scrollbar state is taken from that internal object.
        /// </summary>
        private bool VScrollVisible()
        {
            return (typeof(TreeList).GetField("scrollInfo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(tlMain) as DevExpress.XtraTreeList.Scrolling.ScrollInfo).VScrollVisible;
        }
        #endregion

        /// <summary>
        /// Supplies tree data through IVirtualTreeListData: the list holds the table wrappers, and
        /// the tree asks it for children and cell values. Columns whose field name is not handled,
        /// such as "X" or the empty spacer columns, get no data.
        /// </summary>
        public class BeforeAfterDataSource : List<BeforeAfterItemWrapper>, TreeList.IVirtualTreeListData
        {
            /// <summary>
            /// Maps a column's FieldName to the matching wrapper property; for table rows the check
            /// values are the derived tri-states.
            /// </summary>
            void TreeList.IVirtualTreeListData.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo e)
            {
                var wrapper = e.Node as BeforeAfterItemWrapper;
                if (wrapper == null) return;
                switch (e.Column.FieldName)
                {
                    case "Text":
                        e.CellData = wrapper.Text;
                        break;

                    case "Insert":
                        e.CellData = wrapper.Insert;
                        break;

                    case "Update":
                        e.CellData = wrapper.Update;
                        break;

                    case "Delete":
                        e.CellData = wrapper.Delete;
                        break;
                }
            }

            /// <summary>
            /// Only table wrappers report children, so column rows are leaves.
            /// </summary>
            void TreeList.IVirtualTreeListData.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo e)
            {
                var wrapper = e.Node as BeforeAfterItemWrapper;
                if (wrapper != null && wrapper.IsTable)
                    e.Children = wrapper.Children;
            }

            /// <summary>
            /// Writes an edited check value into the wrapper; for a table row the property setter
            /// then pushes the value to all of its columns.
            /// </summary>
            void TreeList.IVirtualTreeListData.VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo e)
            {
                var wrapper = e.Node as BeforeAfterItemWrapper;
                if (wrapper == null) return;
                switch (e.Column.FieldName)
                {
                    case "Insert":
                        wrapper.Insert = (bool)e.NewCellData;
                        break;

                    case "Update":
                        wrapper.Update = (bool)e.NewCellData;
                        break;

                    case "Delete":
                        wrapper.Delete = (bool)e.NewCellData;
                        break;
                }
            }
        }

        /// <summary>
        /// One tree row, for either a table or one of its columns. A table's Insert, Update and
        /// Delete are derived from its children, while a column keeps its own stored values.
        /// </summary>
        public class BeforeAfterItemWrapper
        {
            /// <summary>
            /// Replaced by the IsTable setter with a new empty list for tables and null for
            /// columns, so IsTable must be set before any child is added.
            /// </summary>
            public List<BeforeAfterItemWrapper> Children { get; set; }
            public bool? m_delete = false;

            /// <summary>
            /// A table reads the tri-state of its columns and ignores m_delete. Setting true or
            /// false stores the value and copies it to every child; setting null only stores it.
            /// </summary>
            public bool? Delete
            {
                get
                {
                    if (IsTable)
                        return BeforeAfter.GetParentState(Children.Select(c => c.Delete).ToList());
                    return m_delete;
                }
                set
                {
                    m_delete = value;
                    if (!m_delete.HasValue) return;
                    Children?.ForEach(c => c.Delete = m_delete);
                }
            }

            /// <summary>
            /// Set from the schema's table list in GetAllTables; a table with this flag cannot be
            /// added through the add-table grid.
            /// </summary>
            public bool FirstTriggerExists { get; set; }
            public bool? m_insert = false;

            /// <summary>
            /// Same rule as Delete: derived for tables, stored for columns, and a non-null value
            /// set on a table cascades to its children.
            /// </summary>
            public bool? Insert
            {
                get
                {
                    if (IsTable)
                        return BeforeAfter.GetParentState(Children.Select(c => c.Insert).ToList());
                    return m_insert;
                }
                set
                {
                    m_insert = value;
                    if (!m_insert.HasValue) return;
                    Children?.ForEach(c => c.Insert = m_insert);
                }
            }

            /// <summary>
            /// Setting this property resets Children, so setting it again on a table that already
            /// has columns drops them.
            /// </summary>
            public bool IsTable
            {
                get
                {
                    return m_isTable;
                }
                set
                {
                    m_isTable = value;
                    if (m_isTable)
                        Children = new List<BeforeAfterItemWrapper>();
                    else
                        Children = null;
                }
            }

            public string Text { get; set; }
            public bool? m_update = false;

            /// <summary>
            /// Same rule as Delete, for the Update flag.
            /// </summary>
            public bool? Update
            {
                get
                {
                    if (IsTable)
                        return BeforeAfter.GetParentState(Children.Select(c => c.Update).ToList());
                    return m_update;
                }
                set
                {
                    m_update = value;
                    if (!m_update.HasValue) return;
                    Children?.ForEach(c => c.Update = m_update);
                }
            }

            public bool m_isTable;
        }

        /// <summary>
        /// Holds one database's before-after settings. It keeps the schema tables, the editable
        /// table list, the filter model and a dirty flag, and it reads from and writes back to the
        /// server item's shared BeforeAfterConfiguration.
        /// </summary>
        public class BeforeAfterViewModel
        {
            #region Public routine

            public AdvancedFilter.AdvancedFilterModelView AdvancedFilter { get; set; } = new AdvancedFilter.AdvancedFilterModelView();

            public bool AdvancedFilterEnabled { get; set; }

            public BeforeAfterDataSource AllTables { get; private set; }

            /// <summary>
            /// Finds the stored settings for the named database. When that entry is missing, it
            /// returns null unless isNew is set. With isNew it starts an empty database entry that
            /// enters the configuration only when Save runs. It then loads the schema tables and
            /// builds the editable list.
            /// </summary>
            public static BeforeAfterViewModel GetBeforeAfterViewModel(ServersTreeItemWrapper serverItem, string database, bool isNew = false)
            {
                var dataSource = new BeforeAfterViewModel() { ServerItem = serverItem };
                dataSource.m_database = dataSource.ServerItem.ConfigurationInfo.Config.BeforeAfterConfiguration?.BeforeAfterDatabases
                    ?.Where(d => d.Name == database)?.FirstOrDefault();
                if (!isNew && dataSource.m_database == null) return null;
                if (isNew)
                {
                    dataSource.m_database = new BeforeAfterDatabase();
                    dataSource.m_database.Name = database;
                    dataSource.m_database.Tables = new BeforeAfterTable[] { };
                }
                dataSource.AllTables = dataSource.GetAllTables();
                dataSource.Refresh();
                return dataSource;
            }

            /// <summary>
            /// Save writes the model into the shared configuration first, then the whole
            /// before-after configuration is sent with the session info. On success the server
            /// item's child for this database gets a newly built view model, and null is returned.
            /// On failure the reason is returned, and the configuration object keeps the saved
            /// values.
            /// </summary>
            public string Apply()
            {
                Save();
                var reply = Communication.Instance.SendMessage(new CommBeforeAfterSendConfiguration(ServerItem.ConfigurationInfo.Config.BeforeAfterConfiguration, ServerItem.ConfigurationInfo.SessionInfo), 30000);
                if (reply.Success)
                {
                    var child = ServerItem.Children.Find(w => w.Text.Equals(m_database.Name));
                    if (child != null)
                        child.BeforeAfterViewModel = GetBeforeAfterViewModel(ServerItem, m_database.Name);
                    IsDirty = false;
                    return null;
                }
                return string.Format(GuiStrings.FailureSavingConfig, reply.FailureReason);
            }

            public BeforeAfterDataSource DataSource { get; private set; }

            public bool IsDirty { get; set; }

            /// <summary>
            /// Rebuilds the editable list from the stored tables: each column's checks come from
            /// whether its Operations contain Insert, Update or Delete, and each table then takes
            /// the tri-state of its columns. The filter is reloaded and the dirty flag cleared.
            /// </summary>
            public void Refresh()
            {
                var dataSource = new BeforeAfterDataSource();
                foreach (var table in m_database.Tables)
                {
                    var tableWrapper = new BeforeAfterItemWrapper();
                    tableWrapper.Text = table.FullName;
                    tableWrapper.IsTable = true;
                    foreach (var column in table.ColumnDefinitions)
                    {
                        tableWrapper.Children.Add(new BeforeAfterItemWrapper()
                        {
                            Text = column.Column,
                            Insert = column.Operations.Contains(OperationType.Insert),
                            Update = column.Operations.Contains(OperationType.Update),
                            Delete = column.Operations.Contains(OperationType.Delete)
                        });
                    }
                    // A non-null result cascades to columns that already hold that value; a null
                    // result is stored and the columns keep their values.
                    tableWrapper.Insert = GetParentState(tableWrapper.Children.Select(c => c.Insert).ToList());
                    tableWrapper.Update = GetParentState(tableWrapper.Children.Select(c => c.Update).ToList());
                    tableWrapper.Delete = GetParentState(tableWrapper.Children.Select(c => c.Delete).ToList());
                    dataSource.Add(tableWrapper);
                }
                DataSource = dataSource;
                RefreshAdvancedFilter();
                IsDirty = false;
            }

            /// <summary>
            /// Creates an empty BeforeAfterConfiguration when none exists, which Save relies on
            /// because it reads that object without a null check. Then it loads the filter switch
            /// and conditions from it.
            /// </summary>
            public void RefreshAdvancedFilter()
            {
                if (ServerItem.ConfigurationInfo.Config.BeforeAfterConfiguration == null)
                    ServerItem.ConfigurationInfo.Config.BeforeAfterConfiguration = new BeforeAfterConfiguration();
                AdvancedFilterEnabled = ServerItem.ConfigurationInfo.Config.BeforeAfterConfiguration.IsFilterApplied;
                AdvancedFilter.Refresh(ServerItem.ConfigurationInfo.Config.BeforeAfterConfiguration.FilterConditions);
            }

            /// <summary>
            /// Compares each configured table with the current schema. Columns that vanished are
            /// collected in toAdd and removed after the loop, because Children cannot change while
            /// being enumerated. New columns are appended with all operations off. For example,
            /// {Id, Name} against {Id, Total} drops Name, adds Total and returns true.
            /// </summary>
            public bool ReloadSchema()
            {
                var currentSchema = ServersTreeViewModel.GetAllColumns(ServerItem, m_database.Name);
                if (currentSchema == null) return false;
                var allColumns = currentSchema.Item1;
                bool changed = false;
                foreach (var table in DataSource)
                {
                    var toRemove = false;
                    var toAdd = new List<BeforeAfterItemWrapper>();
                    // Tables are matched on "schema.table" text; a table missing from the schema
                    // matches nothing, so all of its columns are removed.
                    var dataSchema = allColumns.Where(c => $"{c.TableSchema}.{c.TableName}" == table.Text).ToList();
                    foreach (var columnWrapper in table.Children)
                        if (!dataSchema.Any(ec => ec.Name == columnWrapper.Text))
                        {
                            toAdd.Add(columnWrapper);
                            toRemove = true;
                        }
                    foreach (var freshColumn in dataSchema)
                        if (!table.Children.Any(c => c.Text == freshColumn.Name))
                        {
                            table.Children.Add(new BeforeAfterItemWrapper()
                            {
                                Text = freshColumn.Name,
                                IsTable = false
                            });
                            toRemove = true;
                        }
                    foreach (var wrapper in toAdd)
                        table.Children.Remove(wrapper);
                    changed = changed || toRemove;
                }
                return changed;
            }

            /// <summary>
            /// Writes the editable list into the shared configuration. Each table Text is split on
            /// '.' into schema and name, so "dbo.Orders" gives Schema "dbo" and Name "Orders". Each
            /// column's true flags become its Operations array. A table with no columns gets no
            /// ColumnDefinitions array.
            /// </summary>
            public void Save()
            {
                var configuration = ServerItem.ConfigurationInfo.Config.BeforeAfterConfiguration;
                configuration.IsFilterApplied = AdvancedFilterEnabled;
                configuration.FilterConditions = AdvancedFilter.GetAuditingConfiguration().FilterConditions;
                var tables = new BeforeAfterTable[DataSource.Count];
                for (int i = 0; i < DataSource.Count; i++)
                {
                    tables[i] = new BeforeAfterTable();
                    tables[i].DatabaseName = m_database.Name;
                    tables[i].ObjectType = SqlObjectType.Table;
                    tables[i].FullName = DataSource[i].Text;
                    tables[i].Schema = DataSource[i].Text.Split('.')[0];
                    tables[i].Name = DataSource[i].Text.Split('.')[1];
                    tables[i].FullExtendedName = $"{SqlObjectType.Table}.{tables[i].Schema ?? string.Empty}.{DataSource[i].Text.Split('.')[1] ?? string.Empty}";
                    if (DataSource[i].Children.Count >= 1)
                    {
                        tables[i].ColumnDefinitions = new BeforeAfterColumnDefinition[DataSource[i].Children.Count];
                        for (int z = 0; z < DataSource[i].Children.Count; z++)
                        {
                            tables[i].ColumnDefinitions[z] = new BeforeAfterColumnDefinition();
                            tables[i].ColumnDefinitions[z].Column = DataSource[i].Children[z].Text;
                            var operations = new List<OperationType>();
                            if (DataSource[i].Children[z].Insert.Value) operations.Add(OperationType.Insert);
                            if (DataSource[i].Children[z].Update.Value) operations.Add(OperationType.Update);
                            if (DataSource[i].Children[z].Delete.Value) operations.Add(OperationType.Delete);
                            tables[i].ColumnDefinitions[z].Operations = operations.ToArray();
                        }
                    }
                }
                // The database entry is looked up by name. If it is missing, the array is copied
                // to a list, extended with a new entry and written back, because arrays cannot
                // grow.
                var existingDatabase = ServerItem.ConfigurationInfo.Config.BeforeAfterConfiguration.BeforeAfterDatabases
                    ?.Where(d => d.Name == m_database.Name)?.FirstOrDefault();
                if (existingDatabase == null)
                {
                    existingDatabase = new BeforeAfterDatabase();
                    var databaseList = ServerItem.ConfigurationInfo.Config.BeforeAfterConfiguration.BeforeAfterDatabases == null ? new List<BeforeAfterDatabase>() : ServerItem.ConfigurationInfo.Config.BeforeAfterConfiguration.BeforeAfterDatabases.ToList();
                    databaseList.Add(existingDatabase);
                    ServerItem.ConfigurationInfo.Config.BeforeAfterConfiguration.BeforeAfterDatabases = databaseList.ToArray();
                }
                existingDatabase.Name = m_database.Name;
                existingDatabase.Tables = tables;
            }

            /// <summary>
            /// Assigned by the BeforeAfter control in SetDataSource to its Apply method.
            /// </summary>
            public Func<bool> ApplyInGui;

            /// <summary>
            /// Assigned by the BeforeAfter control in SetDataSource to its RefreshBeforeAfter
            /// method.
            /// </summary>
            public Func<bool> RefreshInGui;
            #endregion

            #region Private routine
            /// <summary>
            /// Stored settings entry for this database, or the unsaved one from
            /// GetBeforeAfterViewModel; its Name keys every lookup and save.
            /// </summary>
            private SelsaRen.Audit.Shared.BeforeAfterDatabase m_database;

            public ServersTreeItemWrapper ServerItem { get; set; }

            /// <summary>
            /// Instances are made only through GetBeforeAfterViewModel, which fills ServerItem and
            /// m_database before any use.
            /// </summary>
            private BeforeAfterViewModel()
            {
            }

            /// <summary>
            /// Builds the add-table list from the schema columns (Item1), grouping them under
            /// "schema.table" wrappers with every operation off. FirstTriggerExists is set when
            /// Item2 holds a table with that full name. The SortedDictionary returns the tables in
            /// key order.
            /// </summary>
            private BeforeAfterDataSource GetAllTables()
            {
                var result = ServersTreeViewModel.GetAllColumns(ServerItem, m_database.Name);
                var columnList = result.Item1;
                var tableList = result.Item2;
                var dataSource = new BeforeAfterDataSource();
                var tables = new SortedDictionary<string, BeforeAfterItemWrapper>();
                foreach (var column in columnList)
                {
                    var fullTableName = $"{column.TableSchema}.{column.TableName}";
                    BeforeAfterItemWrapper tableWrapper;
                    if (!tables.TryGetValue(fullTableName, out tableWrapper))
                    {
                        tableWrapper = new BeforeAfterItemWrapper()
                        {
                            Text = fullTableName,
                            IsTable = true,
                            FirstTriggerExists = tableList.Where(t => t.FullName == fullTableName).Any(),
                            Insert = false,
                            Update = false,
                            Delete = false
                        };
                        tables[fullTableName] = tableWrapper;
                    }
                    tableWrapper.Children.Add(new BeforeAfterItemWrapper()
                    {
                        Text = column.Name,
                        IsTable = false,
                        Insert = false,
                        Update = false,
                        Delete = false
                    });
                }
                dataSource.AddRange(tables.Values);
                return dataSource;
            }
            #endregion
        }

        #region Designer generated code
        /// <summary>
        /// Container for the components created with it, such as the image list and the bar, dock
        /// and tooltip managers; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Main tree of configured tables and columns, bound to a BeforeAfterDataSource by
        /// RefreshDataSource.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList tlMain;
        private TreeListColumn colTextInfo;
        private TreeListColumn colInsert;
        /// <summary>
        /// One check editor shared by the Insert, Update and Delete tree columns; its
        /// CheckedChanged event drives chkTree_CheckedChanged.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkTree;
        private TreeListColumn colUpdate;
        private TreeListColumn colDelete;
        private TreeListColumn colRemove;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btnRemove;
        private DevExpress.XtraLayout.LayoutControl lcMain;
        private ApplyCancelBar barApplyCancel;
        private DevExpress.XtraLayout.LayoutControl lcColumns;
        private DevExpress.XtraBars.StandaloneBarDockControl sbTreeBar;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraBars.StandaloneBarDockControl sbMainBar;
        private DevExpress.XtraLayout.LayoutControlGroup lcgMain;
        private DevExpress.XtraLayout.LayoutControlItem lciMain;
        private DevExpress.XtraBars.BarManager bmMain;
        private DevExpress.XtraBars.Bar barMainToolbar;
        private DevExpress.XtraBars.BarButtonItem btnAddTable;
        private DevExpress.XtraBars.BarButtonItem btnReloadSchema;
        private DevExpress.XtraBars.Bar barTreeBar;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rchkInsert;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rchkUpdate;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rchkDelete;
        private DevExpress.XtraBars.BarButtonItem btnExpandCollapse;
        /// <summary>
        /// Spacer columns with no field name, so BeforeAfterDataSource supplies no values for them.
        /// </summary>
        private TreeListColumn colInsertEmpty;
        private TreeListColumn colUpdateEmpty;
        private TreeListColumn colDeleteEmpty;
        private DevExpress.XtraLayout.LayoutControlItem lciMainBar;
        /// <summary>
        /// Starts hidden; SettingsChanged shows it, and a successful apply or reload hides it
        /// again.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem lciApplyCancelBar;
        private System.Windows.Forms.ImageList ilMain;
        private AdvancedFilter advancedFilter;
        private DevExpress.XtraLayout.LayoutControl lcAdvancedFilter;
        private DevExpress.XtraLayout.LayoutControlGroup lcgAdvancedFilter;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.CheckEdit chkAdvancedFilter;
        private DevExpress.XtraBars.Docking.DockManager dmMain;
        private DevExpress.XtraBars.Docking.DockPanel dpAdvancedFilter;
        private DevExpress.XtraBars.Docking.ControlContainer dpcAdvancedFilter;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.LabelControl lblInsert;
        private DevExpress.XtraEditors.CheckEdit chkInsert;
        private DevExpress.XtraEditors.CheckEdit chkDelete;
        private DevExpress.XtraEditors.LabelControl lblDelete;
        private DevExpress.XtraEditors.LabelControl lblUpdate;
        private DevExpress.XtraBars.Docking.DockPanel dpAddTable;
        private DevExpress.XtraBars.Docking.ControlContainer dpcAddTable;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        /// <summary>
        /// Auto-hide strips for the advanced filter panel and the add-table panel; SetDataSource
        /// shows them only for a database item.
        /// </summary>
        private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerBottom;
        private DevExpress.XtraGrid.GridControl grdAddTable;
        /// <summary>
        /// Check-box row selection grid, so ticking a row raises SelectionChanged, which adds or
        /// removes that table.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView grdvAddTable;
        private DevExpress.XtraGrid.Columns.GridColumn colImage;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit picIcon;
        private DevExpress.XtraGrid.Columns.GridColumn colText;
        private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerRight;
        /// <summary>
        /// Switches between the editor page and the empty page with its message label.
        /// </summary>
        private DevExpress.XtraBars.Navigation.NavigationFrame nfMain;
        private DevExpress.XtraBars.Navigation.NavigationPage npMain;
        private DevExpress.XtraBars.Navigation.NavigationPage npEmpty;
        private DevExpress.XtraLayout.LayoutControl lcEmpty;
        private DevExpress.XtraLayout.LayoutControlGroup lcgEmpty;
        private DevExpress.XtraEditors.LabelControl lblEmpty;
        private DevExpress.XtraLayout.LayoutControlItem lciEmpty;
        private DevExpress.XtraLayout.LayoutControl lcSecondaryToolbar;
        private DevExpress.XtraLayout.LayoutControlGroup lcgSecondaryToolbar;
        private DevExpress.XtraLayout.LayoutControlItem lciExpandCollapse;
        private DevExpress.XtraLayout.LayoutControlItem lciChkInsert;
        private DevExpress.XtraLayout.LayoutControlItem lciInsert;
        private DevExpress.XtraLayout.LayoutControlItem lciUpdate;
        private DevExpress.XtraLayout.LayoutControlItem lciChkDelete;
        private DevExpress.XtraLayout.LayoutControlItem lciDelete;
        private DevExpress.XtraLayout.EmptySpaceItem esSecondaryToolbar;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.EmptySpaceItem esEmpty;
        private DevExpress.XtraEditors.CheckEdit chkUpdate;
        private DevExpress.XtraLayout.LayoutControlItem lciChkUpdate;
        /// <summary>
        /// Unbound column whose warning icon and tooltip mark tables with FirstTriggerExists set.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colFirstTrigger;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit picFirstTrigger;
        private DevExpress.Utils.ToolTipController ttcFirstTrigger;

        /// <summary>
        /// Standard designer disposal: the components container is released only on an explicit
        /// dispose, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: it creates the controls, sets their look and wires each event
        /// handler above. Both dock panels start hidden, and the editor page is selected first.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.tlMain = new DevExpress.XtraTreeList.TreeList();
            this.colTextInfo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colInsert = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.chkTree = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colInsertEmpty = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colUpdate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colUpdateEmpty = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colDelete = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colDeleteEmpty = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colRemove = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.btnRemove = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.ilMain = new System.Windows.Forms.ImageList(this.components);
            this.lcMain = new DevExpress.XtraLayout.LayoutControl();
            this.barApplyCancel = new ApplyCancelBar();
            this.lcColumns = new DevExpress.XtraLayout.LayoutControl();
            this.lcSecondaryToolbar = new DevExpress.XtraLayout.LayoutControl();
            this.chkUpdate = new DevExpress.XtraEditors.CheckEdit();
            this.bmMain = new DevExpress.XtraBars.BarManager(this.components);
            this.barMainToolbar = new DevExpress.XtraBars.Bar();
            this.btnAddTable = new DevExpress.XtraBars.BarButtonItem();
            this.btnReloadSchema = new DevExpress.XtraBars.BarButtonItem();
            this.sbMainBar = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barTreeBar = new DevExpress.XtraBars.Bar();
            this.btnExpandCollapse = new DevExpress.XtraBars.BarButtonItem();
            this.sbTreeBar = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.dmMain = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.hideContainerBottom = new DevExpress.XtraBars.Docking.AutoHideContainer();
            this.dpAdvancedFilter = new DevExpress.XtraBars.Docking.DockPanel();
            this.dpcAdvancedFilter = new DevExpress.XtraBars.Docking.ControlContainer();
            this.lcAdvancedFilter = new DevExpress.XtraLayout.LayoutControl();
            this.chkAdvancedFilter = new DevExpress.XtraEditors.CheckEdit();
            this.advancedFilter = new SelsaRen.Audit.UI.Shared.Controls.Configure.AdvancedFilter();
            this.lcgAdvancedFilter = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.hideContainerRight = new DevExpress.XtraBars.Docking.AutoHideContainer();
            this.dpAddTable = new DevExpress.XtraBars.Docking.DockPanel();
            this.dpcAddTable = new DevExpress.XtraBars.Docking.ControlContainer();
            this.grdAddTable = new DevExpress.XtraGrid.GridControl();
            this.grdvAddTable = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colImage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.picIcon = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.colText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFirstTrigger = new DevExpress.XtraGrid.Columns.GridColumn();
            this.picFirstTrigger = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.ttcFirstTrigger = new DevExpress.Utils.ToolTipController(this.components);
            this.rchkInsert = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.rchkUpdate = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.rchkDelete = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.chkInsert = new DevExpress.XtraEditors.CheckEdit();
            this.lblInsert = new DevExpress.XtraEditors.LabelControl();
            this.lblUpdate = new DevExpress.XtraEditors.LabelControl();
            this.chkDelete = new DevExpress.XtraEditors.CheckEdit();
            this.lblDelete = new DevExpress.XtraEditors.LabelControl();
            this.lcgSecondaryToolbar = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciExpandCollapse = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciChkInsert = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciInsert = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciUpdate = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciChkDelete = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciDelete = new DevExpress.XtraLayout.LayoutControlItem();
            this.esSecondaryToolbar = new DevExpress.XtraLayout.EmptySpaceItem();
            this.esEmpty = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciChkUpdate = new DevExpress.XtraLayout.LayoutControlItem();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciMain = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciMainBar = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgMain = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciApplyCancelBar = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.nfMain = new DevExpress.XtraBars.Navigation.NavigationFrame();
            this.npMain = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.npEmpty = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.lcEmpty = new DevExpress.XtraLayout.LayoutControl();
            this.lblEmpty = new DevExpress.XtraEditors.LabelControl();
            this.lcgEmpty = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciEmpty = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.tlMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRemove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).BeginInit();
            this.lcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcColumns)).BeginInit();
            this.lcColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcSecondaryToolbar)).BeginInit();
            this.lcSecondaryToolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkUpdate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dmMain)).BeginInit();
            this.hideContainerBottom.SuspendLayout();
            this.dpAdvancedFilter.SuspendLayout();
            this.dpcAdvancedFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcAdvancedFilter)).BeginInit();
            this.lcAdvancedFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAdvancedFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAdvancedFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            this.hideContainerRight.SuspendLayout();
            this.dpAddTable.SuspendLayout();
            this.dpcAddTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdAddTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdvAddTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFirstTrigger)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rchkInsert)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rchkUpdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rchkDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkInsert.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDelete.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgSecondaryToolbar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciExpandCollapse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciChkInsert)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciInsert)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUpdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciChkDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.esSecondaryToolbar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.esEmpty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciChkUpdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMainBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciApplyCancelBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nfMain)).BeginInit();
            this.nfMain.SuspendLayout();
            this.npMain.SuspendLayout();
            this.npEmpty.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcEmpty)).BeginInit();
            this.lcEmpty.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgEmpty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEmpty)).BeginInit();
            this.SuspendLayout();
            // 
            // tlMain
            // 
            this.tlMain.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colTextInfo,
            this.colInsert,
            this.colInsertEmpty,
            this.colUpdate,
            this.colUpdateEmpty,
            this.colDelete,
            this.colDeleteEmpty,
            this.colRemove});
            this.tlMain.Cursor = System.Windows.Forms.Cursors.Default;
            this.tlMain.Location = new System.Drawing.Point(0, 63);
            this.tlMain.Name = "tlMain";
            this.tlMain.OptionsBehavior.AllowExpandOnDblClick = false;
            this.tlMain.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tlMain.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.tlMain.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.tlMain.OptionsView.ShowColumns = false;
            this.tlMain.OptionsView.ShowHorzLines = false;
            this.tlMain.OptionsView.ShowIndicator = false;
            this.tlMain.OptionsView.ShowVertLines = false;
            this.tlMain.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.chkTree,
            this.btnRemove});
            this.tlMain.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            this.tlMain.Size = new System.Drawing.Size(835, 458);
            this.tlMain.StateImageList = this.ilMain;
            this.tlMain.TabIndex = 0;
            this.tlMain.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.tlMain_GetStateImage);
            this.tlMain.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.tlMain_AfterExpand);
            this.tlMain.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.tlMain_AfterCollapse);
            this.tlMain.CustomDrawNodeCell += new CustomDrawNodeCellEventHandler(tlMain_CustomDrawNodeCell);
            this.tlMain.LayoutUpdated += new EventHandler(tlMain_LayoutUpdated);
            this.tlMain.Resize += new EventHandler(tlMain_Resize);
            // 
            // colTextInfo
            // 
            this.colTextInfo.Caption = "Text";
            this.colTextInfo.FieldName = "Text";
            this.colTextInfo.MinWidth = 34;
            this.colTextInfo.Name = "colTextInfo";
            this.colTextInfo.OptionsColumn.AllowEdit = false;
            this.colTextInfo.OptionsColumn.AllowMove = false;
            this.colTextInfo.OptionsColumn.AllowSize = false;
            this.colTextInfo.Visible = true;
            this.colTextInfo.VisibleIndex = 0;
            this.colTextInfo.Width = 236;
            // 
            // colInsert
            // 
            this.colInsert.AppearanceCell.Options.UseTextOptions = true;
            this.colInsert.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colInsert.Caption = "I";
            this.colInsert.ColumnEdit = this.chkTree;
            this.colInsert.FieldName = "Insert";
            this.colInsert.Name = "colInsert";
            this.colInsert.OptionsColumn.AllowMove = false;
            this.colInsert.OptionsColumn.FixedWidth = true;
            this.colInsert.Visible = true;
            this.colInsert.VisibleIndex = 1;
            this.colInsert.Width = 20;
            // 
            // chkTree
            // 
            this.chkTree.AutoHeight = false;
            this.chkTree.Name = "chkTree";
            this.chkTree.CheckedChanged += new System.EventHandler(this.chkTree_CheckedChanged);
            // 
            // colInsertEmpty
            // 
            this.colInsertEmpty.Name = "colInsertEmpty";
            this.colInsertEmpty.OptionsColumn.AllowFocus = false;
            this.colInsertEmpty.OptionsColumn.AllowMove = false;
            this.colInsertEmpty.OptionsColumn.AllowSize = false;
            this.colInsertEmpty.OptionsColumn.FixedWidth = true;
            this.colInsertEmpty.Visible = true;
            this.colInsertEmpty.VisibleIndex = 2;
            this.colInsertEmpty.Width = 67;
            // 
            // colUpdate
            // 
            this.colUpdate.Caption = "U";
            this.colUpdate.ColumnEdit = this.chkTree;
            this.colUpdate.FieldName = "Update";
            this.colUpdate.Name = "colUpdate";
            this.colUpdate.OptionsColumn.AllowMove = false;
            this.colUpdate.OptionsColumn.FixedWidth = true;
            this.colUpdate.Visible = true;
            this.colUpdate.VisibleIndex = 3;
            this.colUpdate.Width = 20;
            // 
            // colUpdateEmpty
            // 
            this.colUpdateEmpty.Name = "colUpdateEmpty";
            this.colUpdateEmpty.OptionsColumn.AllowFocus = false;
            this.colUpdateEmpty.OptionsColumn.AllowMove = false;
            this.colUpdateEmpty.OptionsColumn.AllowSize = false;
            this.colUpdateEmpty.OptionsColumn.FixedWidth = true;
            this.colUpdateEmpty.Visible = true;
            this.colUpdateEmpty.VisibleIndex = 4;
            this.colUpdateEmpty.Width = 76;
            // 
            // colDelete
            // 
            this.colDelete.Caption = "D";
            this.colDelete.ColumnEdit = this.chkTree;
            this.colDelete.FieldName = "Delete";
            this.colDelete.Name = "colDelete";
            this.colDelete.OptionsColumn.AllowMove = false;
            this.colDelete.OptionsColumn.FixedWidth = true;
            this.colDelete.Visible = true;
            this.colDelete.VisibleIndex = 5;
            this.colDelete.Width = 20;
            // 
            // colDeleteEmpty
            // 
            this.colDeleteEmpty.Name = "colDeleteEmpty";
            this.colDeleteEmpty.OptionsColumn.AllowFocus = false;
            this.colDeleteEmpty.OptionsColumn.AllowMove = false;
            this.colDeleteEmpty.OptionsColumn.AllowSize = false;
            this.colDeleteEmpty.OptionsColumn.FixedWidth = true;
            this.colDeleteEmpty.Visible = true;
            this.colDeleteEmpty.VisibleIndex = 6;
            this.colDeleteEmpty.Width = 67;
            // 
            // colRemove
            // 
            this.colRemove.Caption = "X";
            this.colRemove.ColumnEdit = this.btnRemove;
            this.colRemove.FieldName = "X";
            this.colRemove.Name = "colRemove";
            this.colRemove.OptionsColumn.AllowSize = false;
            this.colRemove.OptionsColumn.FixedWidth = true;
            this.colRemove.Visible = true;
            this.colRemove.VisibleIndex = 7;
            this.colRemove.Width = 24;
            // 
            // btnRemove
            // 
            this.btnRemove.AutoHeight = false;
            serializableAppearanceObject1.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject1.BackColor2 = System.Drawing.Color.Transparent;
            serializableAppearanceObject1.Options.UseBackColor = true;
            serializableAppearanceObject2.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject2.BackColor2 = System.Drawing.Color.Transparent;
            serializableAppearanceObject2.Options.UseBackColor = true;
            serializableAppearanceObject3.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject3.BackColor2 = System.Drawing.Color.Transparent;
            serializableAppearanceObject3.Options.UseBackColor = true;
            serializableAppearanceObject4.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject4.BackColor2 = System.Drawing.Color.Transparent;
            serializableAppearanceObject4.Options.UseBackColor = true;
            this.btnRemove.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleLeft, global::SelsaRen.Audit.UI.Shared.Properties.Resources.Delete_16, "", new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, true)});
            this.btnRemove.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // ilMain
            // 
            this.ilMain.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilMain.ImageSize = new System.Drawing.Size(16, 16);
            this.ilMain.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // lcMain
            // 
            this.lcMain.AllowCustomization = false;
            this.lcMain.Controls.Add(this.barApplyCancel);
            this.lcMain.Controls.Add(this.lcColumns);
            this.lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcMain.Location = new System.Drawing.Point(0, 0);
            this.lcMain.Name = "lcMain";
            this.lcMain.Root = this.lcgMain;
            this.lcMain.Size = new System.Drawing.Size(839, 561);
            this.lcMain.TabIndex = 1;
            this.lcMain.Text = "lcMain";
            // 
            // barApplyCancel
            // 
            this.barApplyCancel.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(200)))), ((int)(((byte)(126)))));
            this.barApplyCancel.Appearance.Options.UseBackColor = true;
            this.barApplyCancel.Caption = "Before-After settings changed";
            this.barApplyCancel.Location = new System.Drawing.Point(4, 2);
            this.barApplyCancel.MaximumSize = new System.Drawing.Size(0, 32);
            this.barApplyCancel.MinimumSize = new System.Drawing.Size(154, 32);
            this.barApplyCancel.Name = "barApplyCancel";
            this.barApplyCancel.Size = new System.Drawing.Size(831, 32);
            this.barApplyCancel.TabIndex = 7;
            this.barApplyCancel.ApplyClick += new System.Action(this.barApplyCancel_ApplyClick);
            this.barApplyCancel.CancelClick += new System.Action(this.barApplyCancel_CancelClick);
            // 
            // lcColumns
            // 
            this.lcColumns.AllowCustomization = false;
            this.lcColumns.Controls.Add(this.lcSecondaryToolbar);
            this.lcColumns.Controls.Add(this.tlMain);
            this.lcColumns.Controls.Add(this.sbMainBar);
            this.lcColumns.Location = new System.Drawing.Point(2, 38);
            this.lcColumns.Name = "lcColumns";
            this.lcColumns.Root = this.Root;
            this.lcColumns.Size = new System.Drawing.Size(835, 521);
            this.lcColumns.TabIndex = 2;
            this.lcColumns.Text = "layoutControl1";
            // 
            // lcSecondaryToolbar
            // 
            this.lcSecondaryToolbar.AllowCustomization = false;
            this.lcSecondaryToolbar.Controls.Add(this.chkUpdate);
            this.lcSecondaryToolbar.Controls.Add(this.chkInsert);
            this.lcSecondaryToolbar.Controls.Add(this.sbTreeBar);
            this.lcSecondaryToolbar.Controls.Add(this.lblInsert);
            this.lcSecondaryToolbar.Controls.Add(this.lblUpdate);
            this.lcSecondaryToolbar.Controls.Add(this.chkDelete);
            this.lcSecondaryToolbar.Controls.Add(this.lblDelete);
            this.lcSecondaryToolbar.Location = new System.Drawing.Point(0, 31);
            this.lcSecondaryToolbar.Name = "lcSecondaryToolbar";
            this.lcSecondaryToolbar.Root = this.lcgSecondaryToolbar;
            this.lcSecondaryToolbar.Size = new System.Drawing.Size(835, 32);
            this.lcSecondaryToolbar.TabIndex = 20;
            this.lcSecondaryToolbar.Text = "layoutControl1";
            // 
            // chkUpdate
            // 
            this.chkUpdate.Location = new System.Drawing.Point(607, 6);
            this.chkUpdate.MenuManager = this.bmMain;
            this.chkUpdate.Name = "chkUpdate";
            this.chkUpdate.Properties.Caption = "";
            this.chkUpdate.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkUpdate.Size = new System.Drawing.Size(23, 19);
            this.chkUpdate.StyleController = this.lcSecondaryToolbar;
            this.chkUpdate.TabIndex = 18;
            this.chkUpdate.EditValueChanged += new EventHandler(chkUpdate_EditValueChanged);
            // 
            // bmMain
            // 
            this.bmMain.AllowCustomization = false;
            this.bmMain.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barMainToolbar,
            this.barTreeBar});
            this.bmMain.DockControls.Add(this.barDockControlTop);
            this.bmMain.DockControls.Add(this.barDockControlBottom);
            this.bmMain.DockControls.Add(this.barDockControlLeft);
            this.bmMain.DockControls.Add(this.barDockControlRight);
            this.bmMain.DockControls.Add(this.sbMainBar);
            this.bmMain.DockControls.Add(this.sbTreeBar);
            this.bmMain.DockManager = this.dmMain;
            this.bmMain.Form = this;
            this.bmMain.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnAddTable,
            this.btnReloadSchema,
            this.btnExpandCollapse});
            this.bmMain.MaxItemId = 20;
            this.bmMain.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rchkInsert,
            this.rchkUpdate,
            this.rchkDelete});
            // 
            // barMainToolbar
            // 
            this.barMainToolbar.BarName = "Tools";
            this.barMainToolbar.DockCol = 0;
            this.barMainToolbar.DockRow = 0;
            this.barMainToolbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.barMainToolbar.FloatLocation = new System.Drawing.Point(495, 118);
            this.barMainToolbar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnAddTable, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnReloadSchema, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.barMainToolbar.OptionsBar.AllowQuickCustomization = false;
            this.barMainToolbar.OptionsBar.DisableClose = true;
            this.barMainToolbar.OptionsBar.DisableCustomization = true;
            this.barMainToolbar.OptionsBar.DrawDragBorder = false;
            this.barMainToolbar.OptionsBar.UseWholeRow = true;
            this.barMainToolbar.StandaloneBarDockControl = this.sbMainBar;
            this.barMainToolbar.Text = "Tools";
            // 
            // btnAddTable
            // 
            this.btnAddTable.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnAddTable.Caption = "Add table";
            this.btnAddTable.Id = 0;
            this.btnAddTable.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Table_add_16;
            this.btnAddTable.Name = "btnAddTable";
            this.btnAddTable.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAddTable_DownChanged);
            // 
            // btnReloadSchema
            // 
            this.btnReloadSchema.Caption = "Reload schema";
            this.btnReloadSchema.Id = 1;
            this.btnReloadSchema.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Table_refresh_16;
            this.btnReloadSchema.Name = "btnReloadSchema";
            this.btnReloadSchema.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnReloadSchema_ItemClick);
            // 
            // sbMainBar
            // 
            this.sbMainBar.CausesValidation = false;
            this.sbMainBar.Location = new System.Drawing.Point(0, 0);
            this.sbMainBar.Manager = this.bmMain;
            this.sbMainBar.Name = "sbMainBar";
            this.sbMainBar.Size = new System.Drawing.Size(835, 31);
            this.sbMainBar.Text = "standaloneBarDockControl2";
            // 
            // barTreeBar
            // 
            this.barTreeBar.BarName = "Custom 6";
            this.barTreeBar.DockCol = 0;
            this.barTreeBar.DockRow = 0;
            this.barTreeBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.barTreeBar.FloatLocation = new System.Drawing.Point(656, 250);
            this.barTreeBar.FloatSize = new System.Drawing.Size(46, 29);
            this.barTreeBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnExpandCollapse, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.barTreeBar.OptionsBar.AllowQuickCustomization = false;
            this.barTreeBar.OptionsBar.DisableClose = true;
            this.barTreeBar.OptionsBar.DisableCustomization = true;
            this.barTreeBar.OptionsBar.DrawDragBorder = false;
            this.barTreeBar.StandaloneBarDockControl = this.sbTreeBar;
            this.barTreeBar.Text = "Custom 6";
            // 
            // btnExpandCollapse
            // 
            this.btnExpandCollapse.Caption = "Collapse all";
            this.btnExpandCollapse.Id = 19;
            this.btnExpandCollapse.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Colapse_all_16;
            this.btnExpandCollapse.Name = "btnExpandCollapse";
            this.btnExpandCollapse.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExpandCollapse_ItemClick);
            // 
            // sbTreeBar
            // 
            this.sbTreeBar.CausesValidation = false;
            this.sbTreeBar.Location = new System.Drawing.Point(0, 2);
            this.sbTreeBar.Manager = this.bmMain;
            this.sbTreeBar.Name = "sbTreeBar";
            this.sbTreeBar.Size = new System.Drawing.Size(119, 30);
            this.sbTreeBar.Text = "standaloneBarDockControl4";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.bmMain;
            this.barDockControlTop.Size = new System.Drawing.Size(858, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 580);
            this.barDockControlBottom.Manager = this.bmMain;
            this.barDockControlBottom.Size = new System.Drawing.Size(858, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.bmMain;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 580);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(858, 0);
            this.barDockControlRight.Manager = this.bmMain;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 580);
            // 
            // dmMain
            // 
            this.dmMain.AutoHideContainers.AddRange(new DevExpress.XtraBars.Docking.AutoHideContainer[] {
            this.hideContainerBottom,
            this.hideContainerRight});
            this.dmMain.Form = this;
            this.dmMain.MenuManager = this.bmMain;
            this.dmMain.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl",
            "DevExpress.XtraBars.Navigation.OfficeNavigationBar",
            "DevExpress.XtraBars.Navigation.TileNavPane",
            "DevExpress.XtraBars.TabFormControl"});
            this.dmMain.StartDocking += new DevExpress.XtraBars.Docking.DockPanelCancelEventHandler(this.dmMain_StartDocking);
            // 
            // hideContainerBottom
            // 
            this.hideContainerBottom.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.hideContainerBottom.Controls.Add(this.dpAdvancedFilter);
            this.hideContainerBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hideContainerBottom.Location = new System.Drawing.Point(0, 561);
            this.hideContainerBottom.Name = "hideContainerBottom";
            this.hideContainerBottom.Size = new System.Drawing.Size(839, 19);
            // 
            // dpAdvancedFilter
            // 
            this.dpAdvancedFilter.Controls.Add(this.dpcAdvancedFilter);
            this.dpAdvancedFilter.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this.dpAdvancedFilter.ID = new System.Guid("cc742dda-ce08-40e2-b856-aea21041d521");
            this.dpAdvancedFilter.Location = new System.Drawing.Point(0, 0);
            this.dpAdvancedFilter.Name = "dpAdvancedFilter";
            this.dpAdvancedFilter.Options.AllowDockAsTabbedDocument = false;
            this.dpAdvancedFilter.Options.AllowDockFill = false;
            this.dpAdvancedFilter.Options.AllowDockLeft = false;
            this.dpAdvancedFilter.Options.AllowDockRight = false;
            this.dpAdvancedFilter.Options.AllowDockTop = false;
            this.dpAdvancedFilter.Options.AllowFloating = false;
            this.dpAdvancedFilter.Options.FloatOnDblClick = false;
            this.dpAdvancedFilter.Options.ResizeDirection = DevExpress.XtraBars.Docking.Helpers.ResizeDirection.Top;
            this.dpAdvancedFilter.Options.ShowCloseButton = false;
            this.dpAdvancedFilter.Options.ShowMaximizeButton = false;
            this.dpAdvancedFilter.OriginalSize = new System.Drawing.Size(200, 200);
            this.dpAdvancedFilter.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this.dpAdvancedFilter.SavedIndex = 0;
            this.dpAdvancedFilter.Size = new System.Drawing.Size(835, 200);
            this.dpAdvancedFilter.Text = "Advanced filter";
            this.dpAdvancedFilter.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            // 
            // dpcAdvancedFilter
            // 
            this.dpcAdvancedFilter.Controls.Add(this.lcAdvancedFilter);
            this.dpcAdvancedFilter.Location = new System.Drawing.Point(4, 39);
            this.dpcAdvancedFilter.Name = "dpcAdvancedFilter";
            this.dpcAdvancedFilter.Size = new System.Drawing.Size(827, 157);
            this.dpcAdvancedFilter.TabIndex = 0;
            // 
            // lcAdvancedFilter
            // 
            this.lcAdvancedFilter.AllowCustomization = false;
            this.lcAdvancedFilter.Controls.Add(this.chkAdvancedFilter);
            this.lcAdvancedFilter.Controls.Add(this.advancedFilter);
            this.lcAdvancedFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcAdvancedFilter.Location = new System.Drawing.Point(0, 0);
            this.lcAdvancedFilter.Name = "lcAdvancedFilter";
            this.lcAdvancedFilter.Root = this.lcgAdvancedFilter;
            this.lcAdvancedFilter.Size = new System.Drawing.Size(827, 157);
            this.lcAdvancedFilter.TabIndex = 1;
            this.lcAdvancedFilter.Text = "layoutControl1";
            // 
            // chkAdvancedFilter
            // 
            this.chkAdvancedFilter.Location = new System.Drawing.Point(3, 3);
            this.chkAdvancedFilter.MenuManager = this.bmMain;
            this.chkAdvancedFilter.Name = "chkAdvancedFilter";
            this.chkAdvancedFilter.Properties.Caption = "Enabled";
            this.chkAdvancedFilter.Size = new System.Drawing.Size(821, 19);
            this.chkAdvancedFilter.StyleController = this.lcAdvancedFilter;
            this.chkAdvancedFilter.TabIndex = 6;
            this.chkAdvancedFilter.CheckedChanged += new System.EventHandler(this.chkAdvancedFilter_CheckedChanged);
            // 
            // advancedFilter
            // 
            this.advancedFilter.CustomApplications = null;
            this.advancedFilter.CustomDatabases = null;
            this.advancedFilter.CustomLogins = null;
            this.advancedFilter.CustomObjects = null;
            this.advancedFilter.CustomSchemas = null;
            this.advancedFilter.CustomServers = null;
            this.advancedFilter.Location = new System.Drawing.Point(3, 26);
            this.advancedFilter.Mode = SelsaRen.Audit.UI.Shared.Controls.Configure.AdvancedFilterMode.BeforeAfter;
            this.advancedFilter.Name = "advancedFilter";
            this.advancedFilter.Size = new System.Drawing.Size(821, 128);
            this.advancedFilter.TabIndex = 0;
            this.advancedFilter.Exception += new System.Action<System.Exception, string>(this.Exception);
            this.advancedFilter.SettingsChanged += new System.Action(this.advancedFilter_SettingsChanged);
            // 
            // lcgAdvancedFilter
            // 
            this.lcgAdvancedFilter.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgAdvancedFilter.GroupBordersVisible = false;
            this.lcgAdvancedFilter.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem4});
            this.lcgAdvancedFilter.Location = new System.Drawing.Point(0, 0);
            this.lcgAdvancedFilter.Name = "lcgAdvancedFilter";
            this.lcgAdvancedFilter.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 1);
            this.lcgAdvancedFilter.Size = new System.Drawing.Size(827, 157);
            this.lcgAdvancedFilter.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.advancedFilter;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 23);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(825, 132);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.chkAdvancedFilter;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(825, 23);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // hideContainerRight
            // 
            this.hideContainerRight.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.hideContainerRight.Controls.Add(this.dpAddTable);
            this.hideContainerRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.hideContainerRight.Location = new System.Drawing.Point(839, 0);
            this.hideContainerRight.Name = "hideContainerRight";
            this.hideContainerRight.Size = new System.Drawing.Size(19, 580);
            // 
            // dpAddTable
            // 
            this.dpAddTable.Controls.Add(this.dpcAddTable);
            this.dpAddTable.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dpAddTable.ID = new System.Guid("51666db4-4010-4666-b434-efb7be888da2");
            this.dpAddTable.Location = new System.Drawing.Point(0, 0);
            this.dpAddTable.Name = "dpAddTable";
            this.dpAddTable.Options.AllowDockAsTabbedDocument = false;
            this.dpAddTable.Options.AllowDockBottom = false;
            this.dpAddTable.Options.AllowDockFill = false;
            this.dpAddTable.Options.AllowDockLeft = false;
            this.dpAddTable.Options.AllowDockTop = false;
            this.dpAddTable.Options.AllowFloating = false;
            this.dpAddTable.Options.FloatOnDblClick = false;
            this.dpAddTable.Options.ResizeDirection = DevExpress.XtraBars.Docking.Helpers.ResizeDirection.Left;
            this.dpAddTable.Options.ShowCloseButton = false;
            this.dpAddTable.Options.ShowMaximizeButton = false;
            this.dpAddTable.OriginalSize = new System.Drawing.Size(287, 200);
            this.dpAddTable.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dpAddTable.SavedIndex = 0;
            this.dpAddTable.Size = new System.Drawing.Size(287, 557);
            this.dpAddTable.Text = "Add table";
            this.dpAddTable.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            this.dpAddTable.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dpAddTable_VisibilityChanged);
            // 
            // dpcAddTable
            // 
            this.dpcAddTable.Controls.Add(this.grdAddTable);
            this.dpcAddTable.Location = new System.Drawing.Point(5, 38);
            this.dpcAddTable.Name = "dpcAddTable";
            this.dpcAddTable.Size = new System.Drawing.Size(278, 515);
            this.dpcAddTable.TabIndex = 0;
            // 
            // grdAddTable
            // 
            this.grdAddTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdAddTable.Location = new System.Drawing.Point(0, 0);
            this.grdAddTable.MainView = this.grdvAddTable;
            this.grdAddTable.Name = "grdAddTable";
            this.grdAddTable.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.picIcon,
            this.picFirstTrigger});
            this.grdAddTable.Size = new System.Drawing.Size(278, 515);
            this.grdAddTable.TabIndex = 8;
            this.grdAddTable.ToolTipController = this.ttcFirstTrigger;
            this.grdAddTable.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdvAddTable});
            this.grdAddTable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grdAddTable_MouseDown);
            // 
            // grdvAddTable
            // 
            this.grdvAddTable.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.grdvAddTable.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colImage,
            this.colText,
            this.colFirstTrigger});
            this.grdvAddTable.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.grdvAddTable.GridControl = this.grdAddTable;
            this.grdvAddTable.Name = "grdvAddTable";
            this.grdvAddTable.OptionsFind.AlwaysVisible = true;
            this.grdvAddTable.OptionsFind.FindMode = DevExpress.XtraEditors.FindMode.Always;
            this.grdvAddTable.OptionsFind.ShowCloseButton = false;
            this.grdvAddTable.OptionsFind.ShowFindButton = false;
            this.grdvAddTable.OptionsSelection.CheckBoxSelectorColumnWidth = 22;
            this.grdvAddTable.OptionsSelection.MultiSelect = true;
            this.grdvAddTable.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.grdvAddTable.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.grdvAddTable.OptionsView.ShowColumnHeaders = false;
            this.grdvAddTable.OptionsView.ShowDetailButtons = false;
            this.grdvAddTable.OptionsView.ShowGroupedColumns = true;
            this.grdvAddTable.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.grdvAddTable.OptionsView.ShowGroupPanel = false;
            this.grdvAddTable.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.grdvAddTable.OptionsView.ShowIndicator = false;
            this.grdvAddTable.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.grdvAddTable.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.grdvAddTable_SelectionChanged);
            this.grdvAddTable.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.grdvAddTable_CustomUnboundColumnData);
            // 
            // colImage
            // 
            this.colImage.Caption = "colImage";
            this.colImage.ColumnEdit = this.picIcon;
            this.colImage.FieldName = "colImage";
            this.colImage.MaxWidth = 18;
            this.colImage.MinWidth = 18;
            this.colImage.Name = "colImage";
            this.colImage.OptionsColumn.AllowEdit = false;
            this.colImage.OptionsColumn.AllowFocus = false;
            this.colImage.OptionsColumn.AllowIncrementalSearch = false;
            this.colImage.OptionsColumn.AllowMove = false;
            this.colImage.OptionsColumn.AllowShowHide = false;
            this.colImage.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            this.colImage.Visible = true;
            this.colImage.VisibleIndex = 1;
            this.colImage.Width = 18;
            // 
            // picIcon
            // 
            this.picIcon.Name = "picIcon";
            this.picIcon.ZoomAccelerationFactor = 1D;
            // 
            // colText
            // 
            this.colText.Caption = "Text";
            this.colText.FieldName = "Text";
            this.colText.Name = "colText";
            this.colText.OptionsColumn.AllowEdit = false;
            this.colText.OptionsColumn.AllowFocus = false;
            this.colText.Visible = true;
            this.colText.VisibleIndex = 2;
            this.colText.Width = 220;
            // 
            // colFirstTrigger
            // 
            this.colFirstTrigger.Caption = "FirstTrigger";
            this.colFirstTrigger.ColumnEdit = this.picFirstTrigger;
            this.colFirstTrigger.FieldName = "colFirstTrigger";
            this.colFirstTrigger.MaxWidth = 18;
            this.colFirstTrigger.MinWidth = 18;
            this.colFirstTrigger.Name = "colFirstTrigger";
            this.colFirstTrigger.OptionsColumn.AllowEdit = false;
            this.colFirstTrigger.OptionsColumn.AllowMove = false;
            this.colFirstTrigger.OptionsColumn.AllowSize = false;
            this.colFirstTrigger.OptionsColumn.FixedWidth = true;
            this.colFirstTrigger.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            this.colFirstTrigger.Visible = true;
            this.colFirstTrigger.VisibleIndex = 3;
            this.colFirstTrigger.Width = 18;
            // 
            // picFirstTrigger
            // 
            this.picFirstTrigger.Name = "picFirstTrigger";
            this.picFirstTrigger.ZoomAccelerationFactor = 1D;
            // 
            // ttcFirstTrigger
            // 
            this.ttcFirstTrigger.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.ttcFirstTrigger_GetActiveObjectInfo);
            // 
            // rchkInsert
            // 
            this.rchkInsert.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rchkInsert.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.rchkInsert.Appearance.Options.UseBackColor = true;
            this.rchkInsert.AppearanceDisabled.BackColor = System.Drawing.Color.Transparent;
            this.rchkInsert.AppearanceDisabled.BackColor2 = System.Drawing.Color.Transparent;
            this.rchkInsert.AppearanceDisabled.Options.UseBackColor = true;
            this.rchkInsert.AppearanceFocused.BackColor = System.Drawing.Color.Transparent;
            this.rchkInsert.AppearanceFocused.BackColor2 = System.Drawing.Color.Transparent;
            this.rchkInsert.AppearanceFocused.Options.UseBackColor = true;
            this.rchkInsert.AppearanceReadOnly.BackColor = System.Drawing.Color.Transparent;
            this.rchkInsert.AppearanceReadOnly.BackColor2 = System.Drawing.Color.Transparent;
            this.rchkInsert.AppearanceReadOnly.Options.UseBackColor = true;
            this.rchkInsert.AutoHeight = false;
            this.rchkInsert.Name = "rchkInsert";
            // 
            // rchkUpdate
            // 
            this.rchkUpdate.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rchkUpdate.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.rchkUpdate.Appearance.Options.UseBackColor = true;
            this.rchkUpdate.AppearanceDisabled.BackColor = System.Drawing.Color.Transparent;
            this.rchkUpdate.AppearanceDisabled.BackColor2 = System.Drawing.Color.Transparent;
            this.rchkUpdate.AppearanceDisabled.Options.UseBackColor = true;
            this.rchkUpdate.AppearanceFocused.BackColor = System.Drawing.Color.Transparent;
            this.rchkUpdate.AppearanceFocused.BackColor2 = System.Drawing.Color.Transparent;
            this.rchkUpdate.AppearanceFocused.Options.UseBackColor = true;
            this.rchkUpdate.AppearanceReadOnly.BackColor = System.Drawing.Color.Transparent;
            this.rchkUpdate.AppearanceReadOnly.BackColor2 = System.Drawing.Color.Transparent;
            this.rchkUpdate.AppearanceReadOnly.Options.UseBackColor = true;
            this.rchkUpdate.AutoHeight = false;
            this.rchkUpdate.Name = "rchkUpdate";
            // 
            // rchkDelete
            // 
            this.rchkDelete.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rchkDelete.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.rchkDelete.Appearance.Options.UseBackColor = true;
            this.rchkDelete.AppearanceDisabled.BackColor = System.Drawing.Color.Transparent;
            this.rchkDelete.AppearanceDisabled.BackColor2 = System.Drawing.Color.Transparent;
            this.rchkDelete.AppearanceDisabled.Options.UseBackColor = true;
            this.rchkDelete.AppearanceFocused.BackColor = System.Drawing.Color.Transparent;
            this.rchkDelete.AppearanceFocused.BackColor2 = System.Drawing.Color.Transparent;
            this.rchkDelete.AppearanceFocused.Options.UseBackColor = true;
            this.rchkDelete.AppearanceReadOnly.BackColor = System.Drawing.Color.Transparent;
            this.rchkDelete.AppearanceReadOnly.BackColor2 = System.Drawing.Color.Transparent;
            this.rchkDelete.AppearanceReadOnly.Options.UseBackColor = true;
            this.rchkDelete.AutoHeight = false;
            this.rchkDelete.Name = "rchkDelete";
            // 
            // chkInsert
            // 
            this.chkInsert.Location = new System.Drawing.Point(520, 6);
            this.chkInsert.MenuManager = this.bmMain;
            this.chkInsert.Name = "chkInsert";
            this.chkInsert.Properties.Caption = "";
            this.chkInsert.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkInsert.Size = new System.Drawing.Size(23, 19);
            this.chkInsert.StyleController = this.lcSecondaryToolbar;
            this.chkInsert.TabIndex = 6;
            this.chkInsert.EditValueChanged += new EventHandler(chkInsert_EditValueChanged);
            // 
            // lblInsert
            // 
            this.lblInsert.Appearance.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Play_blue_16;
            this.lblInsert.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblInsert.Appearance.Options.UseImage = true;
            this.lblInsert.Appearance.Options.UseImageAlign = true;
            this.lblInsert.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.lblInsert.Location = new System.Drawing.Point(545, 2);
            this.lblInsert.Name = "lblInsert";
            this.lblInsert.Padding = new System.Windows.Forms.Padding(2);
            this.lblInsert.Size = new System.Drawing.Size(60, 28);
            this.lblInsert.StyleController = this.lcSecondaryToolbar;
            this.lblInsert.TabIndex = 7;
            this.lblInsert.Text = "Insert";
            // 
            // lblUpdate
            // 
            this.lblUpdate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblUpdate.Appearance.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Check_16;
            this.lblUpdate.Appearance.Options.UseImage = true;
            this.lblUpdate.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.lblUpdate.Location = new System.Drawing.Point(632, 2);
            this.lblUpdate.Name = "lblUpdate";
            this.lblUpdate.Size = new System.Drawing.Size(69, 28);
            this.lblUpdate.StyleController = this.lcSecondaryToolbar;
            this.lblUpdate.TabIndex = 16;
            this.lblUpdate.Text = "Update";
            // 
            // chkDelete
            // 
            this.chkDelete.Location = new System.Drawing.Point(703, 6);
            this.chkDelete.MenuManager = this.bmMain;
            this.chkDelete.Name = "chkDelete";
            this.chkDelete.Properties.Caption = "";
            this.chkDelete.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkDelete.Size = new System.Drawing.Size(23, 19);
            this.chkDelete.StyleController = this.lcSecondaryToolbar;
            this.chkDelete.TabIndex = 10;
            this.chkDelete.EditValueChanged += new EventHandler(chkDelete_EditValueChanged);
            // 
            // lblDelete
            // 
            this.lblDelete.Appearance.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Delete_16;
            this.lblDelete.Appearance.Options.UseImage = true;
            this.lblDelete.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.lblDelete.Location = new System.Drawing.Point(728, 2);
            this.lblDelete.Name = "lblDelete";
            this.lblDelete.Size = new System.Drawing.Size(87, 28);
            this.lblDelete.StyleController = this.lcSecondaryToolbar;
            this.lblDelete.TabIndex = 17;
            this.lblDelete.Text = "Delete";
            // 
            // lcgSecondaryToolbar
            // 
            this.lcgSecondaryToolbar.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgSecondaryToolbar.GroupBordersVisible = false;
            this.lcgSecondaryToolbar.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciExpandCollapse,
            this.lciChkInsert,
            this.lciInsert,
            this.lciUpdate,
            this.lciChkDelete,
            this.lciDelete,
            this.esSecondaryToolbar,
            this.esEmpty,
            this.lciChkUpdate});
            this.lcgSecondaryToolbar.Location = new System.Drawing.Point(0, 0);
            this.lcgSecondaryToolbar.Name = "lcgSecondaryToolbar";
            this.lcgSecondaryToolbar.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgSecondaryToolbar.Size = new System.Drawing.Size(835, 32);
            this.lcgSecondaryToolbar.TextVisible = false;
            // 
            // lciExpandCollapse
            // 
            this.lciExpandCollapse.Control = this.sbTreeBar;
            this.lciExpandCollapse.Location = new System.Drawing.Point(0, 0);
            this.lciExpandCollapse.MinSize = new System.Drawing.Size(118, 28);
            this.lciExpandCollapse.Name = "lciExpandCollapse";
            this.lciExpandCollapse.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 2, 0);
            this.lciExpandCollapse.Size = new System.Drawing.Size(119, 32);
            this.lciExpandCollapse.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciExpandCollapse.TextSize = new System.Drawing.Size(0, 0);
            this.lciExpandCollapse.TextVisible = false;
            // 
            // lciChkInsert
            // 
            this.lciChkInsert.Control = this.chkInsert;
            this.lciChkInsert.Location = new System.Drawing.Point(520, 0);
            this.lciChkInsert.MaxSize = new System.Drawing.Size(23, 32);
            this.lciChkInsert.MinSize = new System.Drawing.Size(23, 32);
            this.lciChkInsert.Name = "lciChkInsert";
            this.lciChkInsert.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 6, 2);
            this.lciChkInsert.Size = new System.Drawing.Size(23, 32);
            this.lciChkInsert.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciChkInsert.TextSize = new System.Drawing.Size(0, 0);
            this.lciChkInsert.TextVisible = false;
            // 
            // lciInsert
            // 
            this.lciInsert.Control = this.lblInsert;
            this.lciInsert.Location = new System.Drawing.Point(543, 0);
            this.lciInsert.MaxSize = new System.Drawing.Size(64, 32);
            this.lciInsert.MinSize = new System.Drawing.Size(64, 32);
            this.lciInsert.Name = "lciInsert";
            this.lciInsert.Size = new System.Drawing.Size(64, 32);
            this.lciInsert.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciInsert.TextSize = new System.Drawing.Size(0, 0);
            this.lciInsert.TextVisible = false;
            // 
            // lciUpdate
            // 
            this.lciUpdate.Control = this.lblUpdate;
            this.lciUpdate.Location = new System.Drawing.Point(630, 0);
            this.lciUpdate.MaxSize = new System.Drawing.Size(73, 32);
            this.lciUpdate.MinSize = new System.Drawing.Size(73, 32);
            this.lciUpdate.Name = "lciUpdate";
            this.lciUpdate.Size = new System.Drawing.Size(73, 32);
            this.lciUpdate.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciUpdate.TextSize = new System.Drawing.Size(0, 0);
            this.lciUpdate.TextVisible = false;
            // 
            // lciChkDelete
            // 
            this.lciChkDelete.Control = this.chkDelete;
            this.lciChkDelete.Location = new System.Drawing.Point(703, 0);
            this.lciChkDelete.MaxSize = new System.Drawing.Size(23, 32);
            this.lciChkDelete.MinSize = new System.Drawing.Size(23, 32);
            this.lciChkDelete.Name = "lciChkDelete";
            this.lciChkDelete.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 6, 2);
            this.lciChkDelete.Size = new System.Drawing.Size(23, 32);
            this.lciChkDelete.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciChkDelete.TextSize = new System.Drawing.Size(0, 0);
            this.lciChkDelete.TextVisible = false;
            this.lciChkDelete.TrimClientAreaToControl = false;
            // 
            // lciDelete
            // 
            this.lciDelete.Control = this.lblDelete;
            this.lciDelete.Location = new System.Drawing.Point(726, 0);
            this.lciDelete.MaxSize = new System.Drawing.Size(91, 32);
            this.lciDelete.MinSize = new System.Drawing.Size(91, 32);
            this.lciDelete.Name = "lciDelete";
            this.lciDelete.Size = new System.Drawing.Size(91, 32);
            this.lciDelete.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciDelete.TextSize = new System.Drawing.Size(0, 0);
            this.lciDelete.TextVisible = false;
            // 
            // esSecondaryToolbar
            // 
            this.esSecondaryToolbar.AllowHotTrack = false;
            this.esSecondaryToolbar.Location = new System.Drawing.Point(119, 0);
            this.esSecondaryToolbar.Name = "esSecondaryToolbar";
            this.esSecondaryToolbar.Size = new System.Drawing.Size(401, 32);
            this.esSecondaryToolbar.TextSize = new System.Drawing.Size(0, 0);
            // 
            // esEmpty
            // 
            this.esEmpty.AllowHotTrack = false;
            this.esEmpty.Location = new System.Drawing.Point(817, 0);
            this.esEmpty.MaxSize = new System.Drawing.Size(18, 32);
            this.esEmpty.MinSize = new System.Drawing.Size(18, 32);
            this.esEmpty.Name = "esEmpty";
            this.esEmpty.Size = new System.Drawing.Size(18, 32);
            this.esEmpty.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.esEmpty.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciChkUpdate
            // 
            this.lciChkUpdate.Control = this.chkUpdate;
            this.lciChkUpdate.Location = new System.Drawing.Point(607, 0);
            this.lciChkUpdate.MaxSize = new System.Drawing.Size(23, 32);
            this.lciChkUpdate.MinSize = new System.Drawing.Size(23, 32);
            this.lciChkUpdate.Name = "lciChkUpdate";
            this.lciChkUpdate.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 6, 2);
            this.lciChkUpdate.Size = new System.Drawing.Size(23, 32);
            this.lciChkUpdate.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciChkUpdate.TextSize = new System.Drawing.Size(0, 0);
            this.lciChkUpdate.TextVisible = false;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciMain,
            this.lciMainBar,
            this.layoutControlItem10});
            this.Root.Location = new System.Drawing.Point(0, 0);
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(835, 521);
            this.Root.TextVisible = false;
            // 
            // lciMain
            // 
            this.lciMain.Control = this.tlMain;
            this.lciMain.Location = new System.Drawing.Point(0, 63);
            this.lciMain.Name = "lciMain";
            this.lciMain.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciMain.Size = new System.Drawing.Size(835, 458);
            this.lciMain.TextSize = new System.Drawing.Size(0, 0);
            this.lciMain.TextVisible = false;
            // 
            // lciMainBar
            // 
            this.lciMainBar.Control = this.sbMainBar;
            this.lciMainBar.Location = new System.Drawing.Point(0, 0);
            this.lciMainBar.Name = "lciMainBar";
            this.lciMainBar.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciMainBar.Size = new System.Drawing.Size(835, 31);
            this.lciMainBar.TextSize = new System.Drawing.Size(0, 0);
            this.lciMainBar.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.lcSecondaryToolbar;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 31);
            this.layoutControlItem10.MaxSize = new System.Drawing.Size(0, 32);
            this.layoutControlItem10.MinSize = new System.Drawing.Size(385, 32);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem10.Size = new System.Drawing.Size(835, 32);
            this.layoutControlItem10.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // lcgMain
            // 
            this.lcgMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgMain.GroupBordersVisible = false;
            this.lcgMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciApplyCancelBar,
            this.layoutControlItem9});
            this.lcgMain.Location = new System.Drawing.Point(0, 0);
            this.lcgMain.Name = "lcgMain";
            this.lcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 0);
            this.lcgMain.Size = new System.Drawing.Size(839, 561);
            this.lcgMain.TextVisible = false;
            // 
            // lciApplyCancelBar
            // 
            this.lciApplyCancelBar.Control = this.barApplyCancel;
            this.lciApplyCancelBar.Location = new System.Drawing.Point(0, 0);
            this.lciApplyCancelBar.Name = "lciApplyCancelBar";
            this.lciApplyCancelBar.Size = new System.Drawing.Size(835, 36);
            this.lciApplyCancelBar.TextSize = new System.Drawing.Size(0, 0);
            this.lciApplyCancelBar.TextVisible = false;
            this.lciApplyCancelBar.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.lcColumns;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 36);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 2, 2);
            this.layoutControlItem9.Size = new System.Drawing.Size(835, 525);
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // nfMain
            // 
            this.nfMain.Controls.Add(this.npMain);
            this.nfMain.Controls.Add(this.npEmpty);
            this.nfMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nfMain.Location = new System.Drawing.Point(0, 0);
            this.nfMain.Name = "nfMain";
            this.nfMain.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.npMain,
            this.npEmpty});
            this.nfMain.SelectedPage = this.npMain;
            this.nfMain.Size = new System.Drawing.Size(839, 561);
            this.nfMain.TabIndex = 20;
            this.nfMain.Text = "navigationFrame1";
            this.nfMain.TransitionAnimationProperties.FrameCount = 0;
            this.nfMain.TransitionAnimationProperties.FrameInterval = 0;
            // 
            // npMain
            // 
            this.npMain.Controls.Add(this.lcMain);
            this.npMain.Name = "npMain";
            this.npMain.Size = new System.Drawing.Size(839, 561);
            // 
            // npEmpty
            // 
            this.npEmpty.Controls.Add(this.lcEmpty);
            this.npEmpty.Name = "npEmpty";
            this.npEmpty.Size = new System.Drawing.Size(839, 561);
            // 
            // lcEmpty
            // 
            this.lcEmpty.AllowCustomization = false;
            this.lcEmpty.Controls.Add(this.lblEmpty);
            this.lcEmpty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcEmpty.Location = new System.Drawing.Point(0, 0);
            this.lcEmpty.Name = "lcEmpty";
            this.lcEmpty.Root = this.lcgEmpty;
            this.lcEmpty.Size = new System.Drawing.Size(839, 561);
            this.lcEmpty.TabIndex = 0;
            this.lcEmpty.Text = "layoutControl1";
            // 
            // lblEmpty
            // 
            this.lblEmpty.Appearance.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Information_32;
            this.lblEmpty.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblEmpty.Appearance.Options.UseImage = true;
            this.lblEmpty.Appearance.Options.UseImageAlign = true;
            this.lblEmpty.Appearance.Options.UseTextOptions = true;
            this.lblEmpty.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblEmpty.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.lblEmpty.IndentBetweenImageAndText = 5;
            this.lblEmpty.Location = new System.Drawing.Point(273, 262);
            this.lblEmpty.Name = "lblEmpty";
            this.lblEmpty.Size = new System.Drawing.Size(293, 36);
            this.lblEmpty.StyleController = this.lcEmpty;
            this.lblEmpty.TabIndex = 4;
            this.lblEmpty.Text = "Please select a database to set Before-after settings";
            // 
            // lcgEmpty
            // 
            this.lcgEmpty.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgEmpty.GroupBordersVisible = false;
            this.lcgEmpty.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciEmpty});
            this.lcgEmpty.Location = new System.Drawing.Point(0, 0);
            this.lcgEmpty.Name = "lcgEmpty";
            this.lcgEmpty.Size = new System.Drawing.Size(839, 561);
            this.lcgEmpty.TextVisible = false;
            // 
            // lciEmpty
            // 
            this.lciEmpty.Control = this.lblEmpty;
            this.lciEmpty.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.lciEmpty.Location = new System.Drawing.Point(0, 0);
            this.lciEmpty.Name = "lciEmpty";
            this.lciEmpty.Size = new System.Drawing.Size(819, 541);
            this.lciEmpty.TextSize = new System.Drawing.Size(0, 0);
            this.lciEmpty.TextVisible = false;
            this.lciEmpty.TrimClientAreaToControl = false;
            // 
            // BeforeAfter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.nfMain);
            this.Controls.Add(this.hideContainerBottom);
            this.Controls.Add(this.hideContainerRight);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "BeforeAfter";
            this.Size = new System.Drawing.Size(858, 580);
            ((System.ComponentModel.ISupportInitialize)(this.tlMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRemove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).EndInit();
            this.lcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcColumns)).EndInit();
            this.lcColumns.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcSecondaryToolbar)).EndInit();
            this.lcSecondaryToolbar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkUpdate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dmMain)).EndInit();
            this.hideContainerBottom.ResumeLayout(false);
            this.dpAdvancedFilter.ResumeLayout(false);
            this.dpcAdvancedFilter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcAdvancedFilter)).EndInit();
            this.lcAdvancedFilter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkAdvancedFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAdvancedFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            this.hideContainerRight.ResumeLayout(false);
            this.dpAddTable.ResumeLayout(false);
            this.dpcAddTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdAddTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdvAddTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFirstTrigger)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rchkInsert)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rchkUpdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rchkDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkInsert.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDelete.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgSecondaryToolbar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciExpandCollapse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciChkInsert)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciInsert)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUpdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciChkDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.esSecondaryToolbar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.esEmpty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciChkUpdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMainBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciApplyCancelBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nfMain)).EndInit();
            this.nfMain.ResumeLayout(false);
            this.npMain.ResumeLayout(false);
            this.npEmpty.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcEmpty)).EndInit();
            this.lcEmpty.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcgEmpty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEmpty)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
