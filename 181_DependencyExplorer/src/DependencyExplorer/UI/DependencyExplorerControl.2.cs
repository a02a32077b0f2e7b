/*
 * Ribbon and toolbar handlers for the dependency explorer control. Most handlers pass straight
 * through to Controller, sometimes inside a try/catch that reports failures through ErrorOccured.
 * Project handlers run the project dialog and then either log in to a database or reload metadata
 * from the current session. The visibility handlers show, hide, dock or float the object browser,
 * graph overview and dependencies panels inside BeginUpdate/EndUpdate pairs on barManager1 and
 * dockManager1. The zoom combo text is turned into an integer for TrackBarZoom. ApplyUiLanguage
 * fills captions and tooltips from the GuiStrings resources.
 */
using SelsaRen.Common.Db;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using DependencyExplorer.Model;
using DependencyExplorer.Properties;
using DependencyExplorer.View.UI;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraTreeList;
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace DependencyExplorer.UI
{
    public partial class DependencyExplorerControl
    {
        #region Ribbon clicks

        #region Project, export and print

        private void btnNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The false argument opens the dialog for a new project; BtnEdit_ItemClick passes true
            // for the current one. ShowDialog blocks, so DialogResult is final when it is read.
            EditProjectForm newIfm = new EditProjectForm(false);
            newIfm.ShowDialog();
            if (newIfm.DialogResult == DialogResult.OK)
            {
                // The session comes from the shared DeContext singleton. Its SourceType picks
                // between a live database connection and loading from a script.
                CurrentSession newCs = DeContext.Instance.CurrentProject.CurrentSession;
                if (newCs.SourceType == DataSourceType.Database)
                {
                    try
                    {
                        // The connection is opened with the session's own connection string before
                        // LoginDatabase runs, so an unreachable or unsupported server fails here.
                        // Only UnsupportedSqlServerException is caught; any other exception leaves
                        // this handler.
                        Database newDb = new Database(Model.CurrentProject.CurrentSession);
                        newDb.Connection.ConnectionString = newDb.DatabaseInfo.ConnectionString;
                        newDb.Connection.Open();
                        LoginDatabase(Model.CurrentProject.CurrentSession);
                    }
                    catch (UnsupportedSqlServerException Ex)
                    {
                        // The exception builds the user-facing product text, and the status is
                        // then set to not connected.
                        MetroMessage.Message(this, Ex.ConstructProductMessage(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Controller.SetStatusNotConnected();
                    }
                }
                else if (newCs.SourceType == DataSourceType.Script)
                {
                    IDatabaseInfo newDi = Model.CurrentProject.CurrentSession;
                    // A script source needs no connection test, so its metadata is loaded straight
                    // from the session.
                    LoadMetadata(newDi, false);
                }
            }
            else if (newIfm.DialogResult == DialogResult.Cancel)
            {
                // Only Cancel resets the status. Any other non-OK result leaves the status
                // unchanged.
                this.Controller.SetStatusNotConnected();
            }
        }

        /// <summary>
        /// Pushes localized strings from the GuiStrings resources onto the ribbon items, groups and
        /// tooltips. Call it again after the UI culture changes so every text is refreshed.
        /// </summary>
        private void ApplyUiLanguage()
        {
            NewButton.Caption = Properties.GuiStrings.NewProjectMain;
            btnOpen.Caption = Properties.GuiStrings.OpenProjectMain;
            btnSave.Caption = Properties.GuiStrings.SaveMain;
            btnSaveAs.Caption = Properties.GuiStrings.SaveAsMain;
            btnRefresh.Caption = Properties.GuiStrings.RefreshMain;
            ExportButton.Caption = Properties.GuiStrings.ExportMain;
            btnExportPart.Caption = Properties.GuiStrings.ExportPartMain;
            ExportButtonPdf.Caption = Properties.GuiStrings.ExportPdf;
            btnExportDocx.Caption = Properties.GuiStrings.ExportDocx;
            btnExportXml.Caption = Properties.GuiStrings.ExportXml;
            PrintButton.Caption = Properties.GuiStrings.Print;
            btnBack.Caption = Properties.GuiStrings.BackMain;
            btnForward.Caption = Properties.GuiStrings.ForwardMain;
            btnHideUnreferenced.Caption = Properties.GuiStrings.HideUnreferencedMain;
            btnShowHidden.Caption = Properties.GuiStrings.ShowHiddenMain;
            ShowColumns.Caption = Properties.GuiStrings.ShowColumnsMain;
            ShowLabels.Caption = Properties.GuiStrings.ShowLabelsMain;
            btnObjectFilter.Caption = Properties.GuiStrings.ObjectBrowserMain;
            btnGraphPreview.Caption = Properties.GuiStrings.GraphOverviewMain;
            btnDependencies.Caption = Properties.GuiStrings.DependenciesMain;
            btnOptions.Caption = Properties.GuiStrings.OptionsMain;
            cbShow.Caption = Properties.GuiStrings.ShowMain;

            // Only the action group has its Text set. The other ribbon groups receive their
            // strings through Name.
            ribbonPageGroupAction.Text = Properties.GuiStrings.ActionRibbonGroup;
            ribbonExport.Name = Properties.GuiStrings.ExportMainP;
            ribbonHistory.Name = Properties.GuiStrings.NavigationMain;
            ribbonProject.Name = Properties.GuiStrings.ProjectMain;
            ribbonTools.Name = Properties.GuiStrings.ToolsMain;
            ribbonDisplay.Name = Properties.GuiStrings.DisplayMain;
            ribbonShowPanels.Name = Properties.GuiStrings.ShowPanelsMain;

            SetToolTip(NewButton, Properties.GuiStrings.NewProjectTolltip);
            SetToolTip(btnOpen, Properties.GuiStrings.OpenProjectTolltip);
            SetToolTip(btnSave, Properties.GuiStrings.SaveCurrentTolltip);
            SetToolTip(btnSaveAs, Properties.GuiStrings.SaveAsTolltip);
            SetToolTip(btnRefresh, Properties.GuiStrings.RefreshToolTip);
            SetToolTip(ExportButton, Properties.GuiStrings.ExportTolltip);
            SetToolTip(ExportButtonPdf, Properties.GuiStrings.ExportToPdfTolitip);
            SetToolTip(btnExportDocx, Properties.GuiStrings.ExportToDocxTolitip);
            SetToolTip(btnExportXml, Properties.GuiStrings.ExportToXmlTolitip);
            SetToolTip(PrintButton, Properties.GuiStrings.PrintTooltip);
            SetToolTip(btnBack, Properties.GuiStrings.BackTooltip);
            SetToolTip(btnForward, Properties.GuiStrings.ForwardTooltip);
            SetToolTip(btnHideUnreferenced, Properties.GuiStrings.HideUnreferencedTooltip);
            SetToolTip(btnShowHidden, Properties.GuiStrings.ShowHIddenTooltip);
            SetToolTip(ShowColumns, Properties.GuiStrings.ShowColumnsTooltip);
            SetToolTip(ShowLabels, Properties.GuiStrings.ShowLabelsTooltip);
            SetToolTip(btnObjectFilter, Properties.GuiStrings.HideObjectBrowserTooltip);
            SetToolTip(btnGraphPreview, Properties.GuiStrings.HideOverviewGraphTooltip);
            SetToolTip(btnDependencies, Properties.GuiStrings.HideDependenciesTooltip);
            SetToolTip(btnOptions, Properties.GuiStrings.OptionsTooltip);
            SetToolTip(cbShow, Properties.GuiStrings.ShowDepTypeTooltip);
            // cbLayout, btnFullScreen, btnFitToWindow, btnExpand and btnCollapse get a tooltip
            // here but no caption.
            SetToolTip(cbLayout, Properties.GuiStrings.LayoutTooltip);
            SetToolTip(btnFullScreen, Properties.GuiStrings.FullScreenTooltip);
            SetToolTip(btnFitToWindow, Properties.GuiStrings.FitToWindowTooltip);
            SetToolTip(btnExpand, Properties.GuiStrings.ExpandTooltip);
            SetToolTip(btnCollapse, Properties.GuiStrings.ColapseTooltip);
        }

        private void btnOpen_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The filter description is built from the application's project name and extension,
            // and the dialog starts in the application's documents folder.
            string fileName = DialogHelper.ShowOpenFileDialog(this, Properties.GuiStrings.OpenProject,
                "SelsaRen " + AppSettings.Instance.ProjectName + " project " + AppSettings.Instance.ProjectExtension, string.Empty,
                AppSettings.DEMyDocumentsFolder);

            // A blank or whitespace name means the user cancelled, so no project is loaded.
            if (string.IsNullOrWhiteSpace(fileName))
            {
                return;
            }

            LoadProject(fileName);
        }

        private void btnSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Errors from saving are shown through ErrorOccured and do not escape the event
                // handler.
                Save();
            }
            catch (Exception ex)
            {
                ErrorOccured(ex);
            }
        }

        private void btnSaveAs_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // SaveAs failures are reported the same way as Save failures.
                SaveAs();
            }
            catch (Exception ex)
            {
                ErrorOccured(ex);
            }
        }

        private void BtnRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {

            // Refresh rereads metadata for the current session, with the same false flag used by
            // the edit and script paths.
            IDatabaseInfo newDi = Model.CurrentProject.CurrentSession;
            LoadMetadata(newDi, false);
        }

        private void btnExportGraph_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The content rectangle is recomputed first, so the export covers the graph's current
            // bounds.
            GraphControl.UpdateContentRect();
            this.Controller.ExportGraphToFile(this.GraphControl.ContentRect);
        }
        private void btnExportPdf_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The graph is hidden while the dependency list is exported in the chosen format and
            // then shown again. It receives ContentRect as it stands, without UpdateContentRect.
            this.GraphControl.Visible = false;
            this.Controller.ExportDependecyList("pdf", this.GraphControl.ContentRect);
            this.GraphControl.Visible = true;
        }

        private void btnExportDocx_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Same sequence as the PDF export, with the docx format key.
            this.GraphControl.Visible = false;
            this.Controller.ExportDependecyList("docx", this.GraphControl.ContentRect);
            this.GraphControl.Visible = true;
        }

        private void btnExportXml_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Same sequence as the PDF export, with the xml format key.
            this.GraphControl.Visible = false;
            this.Controller.ExportDependecyList("xml", this.GraphControl.ContentRect);
            this.GraphControl.Visible = true;
        }

        private void btnPrint_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The graph is hidden before the print form opens, and this handler does not show it
            // again.
            GraphControl.Hide();
            OpenPrintForm();
        }

        private void btnExportPart_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Nothing is exported here. The handler only sets m_exportMode and shows a message
            // telling the user to pick the part to export.
            m_exportMode = true;
            MetroMessage.Message(this, Properties.GuiStrings.MessageExportAsPart, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion


        #region Navigation

        private void btnBack_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The flag is true only while Undo and SetStyle run. Code that checks it therefore
            // sees true only while a history step is being applied.
            m_enableUpdateDependenciesForNode = true;

            this.GraphControl.Undo();
            // SetStyle(true) restyles the graph after the undo step has replaced its state.
            this.Controller.SetStyle(true);

            m_enableUpdateDependenciesForNode = false;
        }

        private void btnForward_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Mirrors btnBack: the flag is raised only for the span of Redo and restyling.
            m_enableUpdateDependenciesForNode = true;

            this.GraphControl.Redo();
            this.Controller.SetStyle(true);

            m_enableUpdateDependenciesForNode = false;
        }

        private void btnHideUnreferenced_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                this.Controller.HideUnreferenced();
                // After the controller hides nodes, the filtered graph wrapper is told that its
                // node predicate changed, so the filtered view re-evaluates which nodes pass.
                m_filteredGraphWrapper.NodePredicateChanged();
            }
            catch (Exception ex)
            {
                ErrorOccured(ex);
            }
        }

        private void btnShowHidden_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                this.Controller.ShowHiddenObjects();
            }
            catch (Exception ex)
            {
                ErrorOccured(ex);
            }
        }

        private void btnShowColumns_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // The tooltip is switched to describe the next click: "hide" while columns are shown,
            // "show" while they are hidden.
            if (((BarCheckItem)sender).Checked)
            {
                SetToolTip(this.ShowColumns, Properties.GuiStrings.HIdeColumnsTooltip);
            }
            else
            {
                SetToolTip(this.ShowColumns, Properties.GuiStrings.ShowColumnsTooltip);
            }

            try
            {
                // The controller gets the item's new Checked state, and any failure goes to
                // ErrorOccured.
                this.Controller.ShowColumns(ShowColumns.Checked);
            }
            catch (Exception ex)
            {
                ErrorOccured(ex);
            }
        }

        private void btnShowLabels_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // Each branch changes the tooltip only after the controller call succeeds. If that
            // call throws, the old tooltip stays.
            if (((BarCheckItem)sender).Checked)
            {
                try
                {
                    this.Controller.ShowLabels();
                    SetToolTip(this.ShowLabels, Properties.GuiStrings.HideLabelsTooltip);
                }
                catch (Exception ex)
                {
                    ErrorOccured(ex);
                }
            }
            else
            {
                try
                {
                    this.Controller.HideLabels();
                    SetToolTip(this.ShowLabels, Properties.GuiStrings.ShowLabelsTooltip);
                }
                catch (Exception ex)
                {
                    ErrorOccured(ex);
                }
            }
        }

        private void btnShowConstraints_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // The tooltip describes the action the next click will take.
            if (((BarCheckItem)sender).Checked)
            {
                SetToolTip(this.btnShowConstraints, Properties.GuiStrings.HideConstraintsTooltip);
            }
            else
            {
                SetToolTip(this.btnShowConstraints, Properties.GuiStrings.ShowConstraintsTooltip);
            }

            try
            {
                // The checked state is passed as the on/off value for constraints on the graph.
                this.Controller.ShowConstraints(this.btnShowConstraints.Checked);
            }
            catch (Exception ex)
            {
                ErrorOccured(ex);
            }
        }

        private void btnColumnDependencies_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            if (((BarCheckItem)sender).Checked)
            {
                SetToolTip(this.ColumnDependencies, Properties.GuiStrings.HideColumnDependenciesTooltip);
            }
            else
            {
                SetToolTip(this.ColumnDependencies, Properties.GuiStrings.ShowColumnDependenciesTooltip);
            }

            // The choice is written to both the shared DeContext and AppSettings. This handler
            // does not redraw the graph.
            DependencyExplorer.Model.DeContext.Instance.ShowColumnDependencies = ColumnDependencies.Checked;
            AppSettings.Instance.ShowColumnDependencies = ColumnDependencies.Checked;
        }

        private void btnOptions_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The dialog receives the model and this control. Because it is modal, the lines after
            // ShowDialog run only once it closes.
            Form optionsForm = new DependencyExplorer.UI.Dialogs.OptionDialog(Model, this);
            optionsForm.Icon = this.ParentForm.Icon;
            optionsForm.ShowDialog();

            // Tooltip colors and graph style are reapplied whatever the dialog result, so any
            // option change shows up at once. SetStyle gets false here, while the navigation
            // handlers pass true.
            this.Controller.ChangeTooltipColors(m_tooltip);
            this.Controller.SetStyle(false);
        }

        #endregion


        #region Visibility

        /// <summary>
        /// Toggles the object browser panel. BeginUpdate on both managers batches the docking
        /// changes so layout is recalculated once at EndUpdate.
        /// </summary>
        private void barCheckItem1_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            this.barManager1.BeginUpdate();
            this.dockManager1.BeginUpdate();

            if (((BarCheckItem)sender).Checked)
            {
                this.dockPanelObjectBrowser.Restore();
                SetToolTip(this.btnObjectFilter, Properties.GuiStrings.HideObjectBrowserTooltip);

                // When the overview panel is also on, it is docked under the restored browser at
                // 240×173.
                if (this.btnGraphPreview.Checked)
                {
                    this.dockPanelGraphOverview.DockTo(this.dockPanelObjectBrowser, DockingStyle.Bottom);
                    this.dockPanelGraphOverview.Size = new Size(240, 173);
                }
            }
            else
            {
                // The overview panel is floated before the browser hides. Its float location is
                // the browser's screen top-left, captured while the browser is still on screen.
                if (this.btnGraphPreview.Checked)
                {
                    Point location = this.dockPanelObjectBrowser.PointToScreen(Point.Empty);
                    this.dockPanelGraphOverview.Dock = DockingStyle.Float;
                    this.dockPanelGraphOverview.Size = new Size(240, 173);
                    this.dockPanelGraphOverview.FloatLocation = location;
                }
                this.dockPanelObjectBrowser.Hide();
                SetToolTip(this.btnObjectFilter, Properties.GuiStrings.ShowObjectBrowserTooltip);
            }

            this.barManager1.EndUpdate();
            this.dockManager1.EndUpdate();

            // Focus goes back to the graph, so keyboard input goes to the diagram rather than the
            // ribbon item.
            this.GraphControl.Focus();
        }

        /// <summary>
        /// Toggles the graph overview panel. Its placement depends on whether the object browser is
        /// checked.
        /// </summary>
        private void barCheckItem2_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            this.barManager1.BeginUpdate();
            this.dockManager1.BeginUpdate();

            if (((BarCheckItem)sender).Checked)
            {
                // With the browser off, the overview floats at the graph's screen top-left at
                // 240×173. FloatLocation and Size are set before Dock becomes Float.
                if (!this.btnObjectFilter.Checked)
                {
                    this.dockPanelObjectBrowser.Hide();
                    Point location = this.GraphControl.PointToScreen(Point.Empty);
                    this.dockPanelGraphOverview.FloatLocation = location;
                    this.dockPanelGraphOverview.Size = new Size(240, 173);
                    this.dockPanelGraphOverview.Show();
                    this.dockPanelGraphOverview.Dock = DockingStyle.Float;
                }
                else
                {
                    // Dock it below the other tooling window
                    this.dockPanelGraphOverview.Show();
                    this.dockPanelGraphOverview.Size = new Size(240, 173);
                    this.dockPanelGraphOverview.DockTo(this.dockPanelObjectBrowser, DockingStyle.Bottom);
                }
                SetToolTip(this.btnGraphPreview, Properties.GuiStrings.HideOverviewGraphTooltip);
            }
            else
            {
                // Hiding uses Visibility rather than Hide, and the managers are ended in the
                // reverse order to the browser handler.
                this.dockPanelGraphOverview.Visibility = DockVisibility.Hidden;
                SetToolTip(this.btnGraphPreview, Properties.GuiStrings.ShowOverviewGraphTooltip);
            }

            this.dockManager1.EndUpdate();
            this.barManager1.EndUpdate();
            this.GraphControl.Focus();
        }

        /// <summary>
        /// Toggles the dependencies panel through its Visibility and keeps the tooltip in step with
        /// the state.
        /// </summary>
        private void barCheckItem3_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            this.barManager1.BeginUpdate();
            this.dockManager1.BeginUpdate();

            if (((DevExpress.XtraBars.BarCheckItem)sender).Checked)
            {
                SetToolTip(this.btnDependencies, Properties.GuiStrings.HideDependenciesTooltip);
                this.dockPanelDependencies.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
            }
            else
            {
                this.dockPanelDependencies.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                SetToolTip(this.btnDependencies, Properties.GuiStrings.ShowDependenciesTooltip);
            }

            this.dockManager1.EndUpdate();
            this.barManager1.EndUpdate();
            this.GraphControl.Focus();
        }

        /// <summary>
        /// Edits the current project and reloads its metadata
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void BtnEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The true argument opens the dialog for the current project. Only OK reloads
            // metadata; Cancel leaves the connection status untouched, unlike btnNew.
            EditProjectForm newIfm = new EditProjectForm(true);
            newIfm.ShowDialog();
            if (newIfm.DialogResult == DialogResult.OK)
            {
                IDatabaseInfo newDi = Model.CurrentProject.CurrentSession;
                LoadMetadata(newDi, false);
            }
        }

        /// <summary>
        /// Full-screen mode: the ribbon is hidden, spacing is adjusted, and the panel container and
        /// dependencies panel are auto-hidden to edge tabs inside one docking update.
        /// </summary>
        private void btnFullScreen_Click(object sender, EventArgs e)
        {
            this.barManager1.BeginUpdate();
            this.dockManager1.BeginUpdate();

            this.ribbonControl1.Hide();
            SetFullscreenSpacing(true);

            this.dockManager1.DockController.AutoHide(this.panelContainer1);
            this.dockManager1.DockController.AutoHide(this.dockPanelDependencies);

            this.dockManager1.EndUpdate();
            this.barManager1.EndUpdate();

            // The layout control is hidden after the docking batch ends and before GoToFullScreen.
            this.layoutControl1.Hide();

            GoToFullScreen();
            IsFullScreenMode = true;
            // FitToWindow runs last, so the graph is fitted to the enlarged area once the mode
            // flag is set.
            this.Controller.FitToWindow();
        }

        private void btnFitToWindow_ItemClick(object sender, EventArgs e)
        {
            this.Controller.FitToWindow();
        }

        private void btnExpand_Click(object sender, EventArgs e)
        {
            // The AfterExpand handler is detached during ExpandAll so it is not invoked once per
            // node, and it is reattached after the columns are fitted.
            this.ObjectBrowsertreeList.AfterExpand -= new NodeEventHandler(treeListObjectBrowser_AfterExpand_1);
            this.ObjectBrowsertreeList.ExpandAll();

            // With AutoWidth off, BestFitColumns can make columns wider than the view, so fully
            // expanded names are not squeezed.
            this.ObjectBrowsertreeList.OptionsView.AutoWidth = false;
            this.ObjectBrowsertreeList.BestFitColumns();
            this.ObjectBrowsertreeList.AfterExpand += new NodeEventHandler(treeListObjectBrowser_AfterExpand_1);
        }

        private void btnCollapse_Click(object sender, EventArgs e)
        {
            // The AfterCollapse handler is detached during CollapseAll for the same reason as in
            // expand, and AutoWidth goes back on so the columns fill the view again.
            this.ObjectBrowsertreeList.AfterCollapse -= new NodeEventHandler(treeListObjectBrowser_AfterColapse_1);
            this.ObjectBrowsertreeList.CollapseAll();

            this.ObjectBrowsertreeList.OptionsView.AutoWidth = true;
            this.ObjectBrowsertreeList.BestFitColumns();
            this.ObjectBrowsertreeList.AfterCollapse += new NodeEventHandler(treeListObjectBrowser_AfterColapse_1);
        }

        private void cbZoom_EditValueChanged(object sender, EventArgs e)
        {
            // Empty text and text starting with '%' are ignored. For example, "150%" loses its
            // trailing '%', leaving "150", which sets the trackbar to 150.
            if (!String.IsNullOrEmpty(this.CbZoom.Text) && !this.CbZoom.Text[0].Equals('%'))
            {
                String zoom = this.CbZoom.Text;
                if (zoom[zoom.Length - 1].Equals('%'))
                {
                    zoom = new string(zoom.Take(this.CbZoom.Text.Length - 1).ToArray());
                }
                // A four-character value has its fourth character replaced by '%'. For example,
                // "1250" becomes "125%", which makes Convert.ToInt32 throw and sends control to
                // the catch block.
                if (zoom.Length == 4 && !zoom[zoom.Length - 1].Equals("%"))
                {
                    StringBuilder str = new StringBuilder(zoom);
                    str[3] = '%';
                    zoom = str.ToString();
                }
                try
                {
                    this.TrackBarZoom.Value = Convert.ToInt32(zoom);
                }
                catch (FormatException)
                {
                    // The catch cuts the text at the first '%' when it is past position 0. In the
                    // example, "125%" becomes "125", the trackbar becomes 125 and the combo shows
                    // "125%". Text that still fails to parse throws from the catch.
                    int testFormat = zoom.IndexOf("%");
                    if (testFormat > 0)
                    {
                        zoom = zoom.Substring(0, testFormat);
                    }
                    this.TrackBarZoom.Value = Convert.ToInt32(zoom);
                    this.CbZoom.Text = zoom + "%";
                }
            }
        }

        private void btnZoom100_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Sets the trackbar to 100. Whatever reacts to TrackBarZoom changes then applies the
            // zoom.
            this.TrackBarZoom.Value = 100;
        }

        #endregion

        #region Main action

        private void btnHideObject_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Hides the objects currently selected in the graph.
            this.Controller.HideSelectedObjects();
        }


        #endregion

        #region Coloring

        /// <summary>
        /// The same-type handlers color every object sharing the selection's type: Tomato for red,
        /// LightGreen for green, Gold for yellow, SkyBlue for blue and White for white.
        /// </summary>
        private void btnRedSameType_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.ColorSameType(Color.Tomato);
        }

        private void btnGreenSameType_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.ColorSameType(Color.LightGreen);
        }

        private void btnYellowSameType_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.ColorSameType(Color.Gold);
        }

        private void btnBlueSameType_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.ColorSameType(Color.SkyBlue);
        }

        private void btnWhiteSameType_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.ColorSameType(Color.White);
        }

        /// <summary>
        /// The selected, referenced and referencing handlers use the same palette, except that blue
        /// selected and blue referenced use LightSkyBlue while blue referencing uses SkyBlue.
        /// </summary>
        private void btnColorRedSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.ColorSelectedObject(Color.Tomato);
        }

        private void btnColorRedReferenced_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.ColorReferenced(Color.Tomato);
        }

        private void btnColorRedReferencing_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.ColorReferencing(Color.Tomato);
        }

        private void btnColorGreenSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.ColorSelectedObject(Color.LightGreen);
        }

        private void btnColorGreenReferenced_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.ColorReferenced(Color.LightGreen);
        }

        private void btnColorGreenReferencing_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.ColorReferencing(Color.LightGreen);
        }

        private void btnColorYellowSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.ColorSelectedObject(Color.Gold);
        }

        private void btnColorYellowReferenced_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.ColorReferenced(Color.Gold);
        }

        private void btnColorYellowReferencing_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.ColorReferencing(Color.Gold);
        }

        private void btnColorBlueSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.ColorSelectedObject(Color.LightSkyBlue);
        }

        private void btnColorBlueReferenced_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.ColorReferenced(Color.LightSkyBlue);
        }

        private void btnColorBlueRefrencing_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.ColorReferencing(Color.SkyBlue);
        }

        private void btnColorWhiteSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.ColorSelectedObject(Color.White);
        }

        private void btnColorWhiteReferenced_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.ColorReferenced(Color.White);
        }

        private void btnColorWhiteReferencing_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.ColorReferencing(Color.White);
        }


        #endregion

        #region Selection

        /// <summary>
        /// The selection handlers pass straight to the controller, which changes the graph
        /// selection. No errors are caught here.
        /// </summary>
        private void btnSelectAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.SelectAll();
        }

        private void btnSelectInvert_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.SelectInvert();
        }

        private void btnSelectSameType_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.SelectSameType();
        }

        private void btnSelectReferencedObjects_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.SelectReferencedObjects();
        }

        private void btnSelectReferencingObjects_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.SelectReferencingObjects();
        }
        #endregion

        #region Remove

        /// <summary>
        /// The remove handlers drop referenced, referencing, same-type or selected objects through
        /// the controller.
        /// </summary>
        private void btnRemoveRefrencedObject_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.RemoveReferencedObjects();
        }

        private void btnRemoveReferencingObject_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.RemoveReferencingObjects();
        }

        private void btnRemoveSameType_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.RemoveSameType();
        }

        private void btnRemoveSelectedObject_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Controller.RemoveSelected();
        }

        private void btnShowScript_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The script is shown for the graph's CurrentItem at click time.
            this.Controller.ShowScript(this.GraphControl.CurrentItem);
        }
        #endregion
        #endregion
    }
}
