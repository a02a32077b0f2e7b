/*
 * Handles the ribbon, toolbar and context-menu commands of the dependency explorer, mostly by
 * forwarding each click to Controller, the graph's undo engine or the project load and save
 * routines, and logging feature use through Telemetry. The three panel check items share the
 * object browser and graph overview dock panels. They rearrange them inside paired barManager1 and
 * dockManager1 BeginUpdate and EndUpdate calls and swap each button's tooltip between its Hide and
 * Show text so it matches the new checked state. Project commands open modal dialogs and act only
 * when the dialog result allows it.
 */
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.DependencyExplorer.Model;
using SelsaRen.Common.DependencyExplorer.UI.Dialogs;
using SelsaRen.Common.DependencyExplorer.View.UI;
using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using DevExpress.XtraBars;
using yWorks.Graph;
using DevExpress.XtraBars.Docking;

namespace SelsaRen.Common.DependencyExplorer.UI
{
    /// <summary>
    /// DependencyExplorerControl provides visual interface for analyzing dependencies between database objects.
    /// </summary>
    public partial class DependencyExplorerControl
    {
        /// <summary>
        /// Fills every localized caption and tooltip from the GuiStrings resources. The three panel
        /// toggles start with their Hide tooltips, which assumes the panels are showing; the check
        /// handlers below switch to the Show text once a panel is turned off. The ribbon groups get
        /// their resource text through Name, except the action group, which gets it through Text.
        /// </summary>
        private void ApplyUiLanguage()
        {
            // Buttons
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
            ribbonPageGroupAction.Text = Properties.GuiStrings.ActionRibbonGroup;
            ribbonExport.Name = Properties.GuiStrings.ExportMainP;
            ribbonHistory.Name = Properties.GuiStrings.NavigationMain;
            ribbonProject.Name = Properties.GuiStrings.ProjectMain;
            ribbonTools.Name = Properties.GuiStrings.ToolsMain;
            ribbonDisplay.Name = Properties.GuiStrings.DisplayMain;
            ribbonShowPanels.Name = Properties.GuiStrings.ShowPanelsMain;

            //Tooltips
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
            SetToolTip(cbLayout, Properties.GuiStrings.LayoutTooltip);
            SetToolTip(btnFullScreen, Properties.GuiStrings.FullScreenTooltip);
            SetToolTip(btnFitToWindow, Properties.GuiStrings.FitToWindowTooltip);
            SetToolTip(btnExpand, Properties.GuiStrings.ExpandTooltip);
            SetToolTip(btnCollapse, Properties.GuiStrings.ColapseTooltip);
        }

        private void barCheckItem1_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // Both managers stay in update mode until the panels are rearranged, so the restore,
            // re-dock and resize below are applied as one layout change.
            barManager1.BeginUpdate();
            dockManager1.BeginUpdate();
            // Checked means the object browser panel should be visible; the graph overview panel
            // follows it when the overview toggle is on.
            if (((BarCheckItem)sender).Checked)
            {
                dockPanelObjectBrowser.Restore();
                SetToolTip(btnObjectFilter, Properties.GuiStrings.HideObjectBrowserTooltip);
                if (btnGraphPreview.Checked == true)
                {
                    // With both panels on, the overview is docked under the browser and reset to
                    // the same 240 by 173 size used wherever the overview is placed.
                    dockPanelGraphOverview.DockTo(dockPanelObjectBrowser, DockingStyle.Bottom);
                    dockPanelGraphOverview.Size = new Size(240, 173);
                }
            }
            else
            {
                if (btnGraphPreview.Checked == true)
                {
                    // Get dockPanelObjectBrowser current position on screen
                    Point dockPanelGraphOverviewPoint = dockPanelObjectBrowser.PointToScreen(Point.Empty);

                    // dockPanelGraphOverview windows must stay visible on screen also, when this control is hidden
                    // because of that we are setting "FloatLocation" of this control.
                    // After FloatLocation is set, we are also changing docking to "Float".
                    dockPanelGraphOverview.Dock = DockingStyle.Float;
                    dockPanelGraphOverview.Size = new Size(240, 173);
                    dockPanelGraphOverview.FloatLocation = dockPanelGraphOverviewPoint;
                }

                // The browser is hidden only after the overview has been moved out of it, so a
                // checked overview never disappears with its host panel.
                dockPanelObjectBrowser.Hide();
                SetToolTip(btnObjectFilter, Properties.GuiStrings.ShowObjectBrowserTooltip);
            }

            barManager1.EndUpdate();
            dockManager1.EndUpdate();
            // Focus goes back to the graph after every layout change, so keyboard input keeps
            // reaching the diagram.
            GraphControl.Focus();
        }

        /// <summary>
        /// Shows or hides the graph overview panel. Where it goes depends on the object browser
        /// toggle: it floats when the browser is off and docks under the browser when the browser
        /// is on.
        /// </summary>
        private void barCheckItem2_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            barManager1.BeginUpdate();
            dockManager1.BeginUpdate();
            if (((BarCheckItem)sender).Checked)
            {
                // With the browser off there is no panel to dock under, so the overview floats
                // with its corner on the graph control's top-left screen point, sized 240 by 173.
                if (btnObjectFilter.Checked == false)
                {
                    dockPanelObjectBrowser.Hide();
                    Point position = GraphControl.PointToScreen(Point.Empty);
                    dockPanelGraphOverview.FloatLocation = position;
                    dockPanelGraphOverview.Size = new Size(240, 173);
                    dockPanelGraphOverview.Show();
                    dockPanelGraphOverview.Dock = DockingStyle.Float;
                }
                else
                {
                    dockPanelGraphOverview.Show();
                    dockPanelGraphOverview.Size = new Size(240, 173);
                    // With the browser on, the overview is shown first and then docked to the
                    // bottom of the browser panel, which matches the layout the browser toggle
                    // builds.
                    dockPanelGraphOverview.DockTo(dockPanelObjectBrowser, DockingStyle.Bottom);
                }

                SetToolTip(btnGraphPreview, Properties.GuiStrings.HideOverviewGraphTooltip);
            }
            else
            {
                // Hiding only changes Visibility and leaves the dock position alone, so turning
                // the toggle on again starts from the branches above.
                dockPanelGraphOverview.Visibility = DockVisibility.Hidden;
                SetToolTip(btnGraphPreview, Properties.GuiStrings.ShowOverviewGraphTooltip);
            }

            dockManager1.EndUpdate();
            barManager1.EndUpdate();
            GraphControl.Focus();
        }

        /// <summary>
        /// Shows or hides the dependencies dock panel and keeps its tooltip in step. Unlike the
        /// other two toggles, it does not interact with any other panel.
        /// </summary>
        private void barCheckItem3_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            barManager1.BeginUpdate();
            dockManager1.BeginUpdate();
            if (((BarCheckItem)sender).Checked)
            {
                SetToolTip(btnDependencies, Properties.GuiStrings.HideDependenciesTooltip);
                dockPanelDependencies.Visibility = DockVisibility.Visible;
            }
            else
            {
                dockPanelDependencies.Visibility = DockVisibility.Hidden;
                SetToolTip(btnDependencies, Properties.GuiStrings.ShowDependenciesTooltip);
            }

            dockManager1.EndUpdate();
            barManager1.EndUpdate();
            GraphControl.Focus();
        }

        private void btnBack_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Back is graph undo. Nothing happens when the undo stack is empty.
            if (Graph.GetUndoEngine().CanUndo())
            {
                // The flag is raised only while the undo runs and the style is reapplied, and it
                // is lowered right after. Code that checks it can therefore tell the node changes
                // caused by history navigation apart from ordinary edits.
                m_enableUpdateDependenciesForNode = true;
                Graph.GetUndoEngine().Undo();
                // Styles are applied again after the undo, because the restored graph state does
                // not bring the current styling with it.
                Controller.SetStyle(true);
                m_enableUpdateDependenciesForNode = false;
            }
        }

        /// <summary>
        /// The same-type, referenced, referencing and selected colour commands below each pass one
        /// fixed colour to Controller. Blue maps to SkyBlue for same-type and referencing and to
        /// LightSkyBlue for referenced and selected. Green is LightGreen, red is Tomato, yellow is
        /// Gold and white is White.
        /// </summary>
        private void btnBlueSameType_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.ColorSameType(Color.SkyBlue);
        }

        private void btnCollapse_Click(object sender, EventArgs e)
        {
            // The per-node AfterCollapse handler is detached for the bulk collapse and attached
            // again afterwards, so later single-node collapses still reach it.
            ObjectBrowsertreeList.AfterCollapse -= treeListObjectBrowser_AfterColapse_1;
            ObjectBrowsertreeList.CollapseAll();
            // After collapsing, AutoWidth is turned on so the columns stretch to the view width.
            // BestFitColumns then sizes them to the now shorter content.
            ObjectBrowsertreeList.OptionsView.AutoWidth = true;
            ObjectBrowsertreeList.BestFitColumns();
            ObjectBrowsertreeList.AfterCollapse += treeListObjectBrowser_AfterColapse_1;
        }

        private void btnColorBlueReferenced_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.ColorReferenced(Color.LightSkyBlue);
        }

        private void btnColorBlueRefrencing_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.ColorReferencing(Color.SkyBlue);
        }

        private void btnColorBlueSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.ColorSelectedObject(Color.LightSkyBlue);
        }

        private void btnColorGreenReferenced_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.ColorReferenced(Color.LightGreen);
        }

        private void btnColorGreenReferencing_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.ColorReferencing(Color.LightGreen);
        }

        private void btnColorGreenSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.ColorSelectedObject(Color.LightGreen);
        }

        private void btnColorRedReferenced_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.ColorReferenced(Color.Tomato);
        }

        private void btnColorRedReferencing_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.ColorReferencing(Color.Tomato);
        }

        private void btnColorRedSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.ColorSelectedObject(Color.Tomato);
        }

        private void btnColorWhiteReferenced_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.ColorReferenced(Color.White);
        }

        private void btnColorWhiteReferencing_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.ColorReferencing(Color.White);
        }

        private void btnColorWhiteSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.ColorSelectedObject(Color.White);
        }

        private void btnColorYellowReferenced_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.ColorReferenced(Color.Gold);
        }

        private void btnColorYellowReferencing_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.ColorReferencing(Color.Gold);
        }

        private void btnColorYellowSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.ColorSelectedObject(Color.Gold);
        }

        private void btnColumnDependencies_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // The tooltip follows the sender's checked state. The same state is then copied to the
            // session context and to the application settings, so the display choice carries
            // beyond the current click.
            if (((BarCheckItem) sender).Checked)
                SetToolTip(ColumnDependencies, Properties.GuiStrings.HideColumnDependenciesTooltip);
            else SetToolTip(ColumnDependencies, Properties.GuiStrings.ShowColumnDependenciesTooltip);

            DeContext.Instance.ShowColumnDependencies = ColumnDependencies.Checked;
            AppSettings.Instance.ShowColumnDependencies = ColumnDependencies.Checked;
            // The telemetry value is the text Checked or Unchecked, not a boolean.
            Telemetry.Instance.Config("Display.ShowColumnDependencies", ColumnDependencies.Checked ? "Checked" : "Unchecked");
        }

        /// <summary>
        /// Opens the project dialog with true passed to it. Only when it closes with OK are the
        /// metadata reloaded for the project's current session, and no database login is done here,
        /// unlike New.
        /// </summary>
        private void BtnEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            EditProjectForm newProject = new EditProjectForm(true);
            newProject.ShowDialog();
            if (newProject.DialogResult == DialogResult.OK)
            {
                var con = Model.CurrentProject.CurrentSession;
                LoadMetadata(con);

            }
        }

        private void btnExpand_Click(object sender, EventArgs e)
        {
            // Detaching the AfterExpand handler keeps ExpandAll from going through the per-node
            // expand logic; it is attached again once the bulk expand is done.
            ObjectBrowsertreeList.AfterExpand -= treeListObjectBrowser_AfterExpand_1;
            ObjectBrowsertreeList.ExpandAll();
            // After a full expand, AutoWidth is turned off so BestFitColumns can size each column
            // to its content instead of squeezing it into the view width.
            ObjectBrowsertreeList.OptionsView.AutoWidth = false;
            ObjectBrowsertreeList.BestFitColumns();
            ObjectBrowsertreeList.AfterExpand += treeListObjectBrowser_AfterExpand_1;
        }

        private void btnExportDocx_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The graph control is hidden while the dependency list is exported and shown again
            // afterwards. The export format is chosen by the string passed as the first argument,
            // here docx.
            GraphControl.Visible = false;
            Controller.ExportDependecyList("docx", GraphControl.ContentRect);
            GraphControl.Visible = true;
        }

        private void btnExportGraph_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The content rectangle is recalculated first, so the image export covers the graph's
            // current bounds.
            GraphControl.UpdateContentRect();
            Controller.ExportGraphToFile(GraphControl.ContentRect);
            Telemetry.Instance.FeatureClick("Export.Image", "WholeGraph");
        }

        private void btnExportPart_ItemClick(object sender, ItemClickEventArgs e)
        {
            // This only switches on part-export mode and tells the user how to go on. The actual
            // export is left to whatever code reads m_exportMode afterwards.
            m_exportMode = true;

            MetroMessage.Message(
                this,
                Properties.GuiStrings.MessageExportAsPart,
                MessageBoxButtons.OK,
                MessageBoxIcon.Information
            );

        }

        /// <summary>
        /// Same sequence as the docx export, with pdf as the format.
        /// </summary>
        private void btnExportPdf_ItemClick(object sender, ItemClickEventArgs e)
        {
            GraphControl.Visible = false;
            Controller.ExportDependecyList("pdf", GraphControl.ContentRect);
            GraphControl.Visible = true;
        }

        /// <summary>
        /// Same sequence as the docx export, with xml as the format.
        /// </summary>
        private void btnExportXml_ItemClick(object sender, ItemClickEventArgs e)
        {
            GraphControl.Visible = false;
            Controller.ExportDependecyList("xml", GraphControl.ContentRect);
            GraphControl.Visible = true;
        }

        private void btnFitToWindow_ItemClick(object sender, EventArgs e)
        {
            Controller.FitToWindow();
            Telemetry.Instance.FeatureClick("Display", "FitToWindow");
        }

        private void btnForward_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Forward is graph redo. It mirrors Back: the same flag is raised just around the redo
            // and the style refresh, and nothing happens when there is nothing to redo.
            if (Graph.GetUndoEngine().CanRedo())
            {
                m_enableUpdateDependenciesForNode = true;
                Graph.GetUndoEngine().Redo();
                Controller.SetStyle(true);
                m_enableUpdateDependenciesForNode = false;
            }
        }

        private void btnFullScreen_Click(object sender, EventArgs e)
        {
            // The ribbon and the two side panel groups are cleared away inside one update batch.
            // The object browser container and the dependencies panel are set to auto-hide rather
            // than closed, so they can still slide out.
            barManager1.BeginUpdate();
            dockManager1.BeginUpdate();
            ribbonControl1.Hide();
            SetFullscreenSpacing(true);
            dockManager1.DockController.AutoHide(panelContainer1);
            dockManager1.DockController.AutoHide(dockPanelDependencies);
            dockManager1.EndUpdate();
            barManager1.EndUpdate();
            // The layout control is hidden and the window enlarged only after the panels are out
            // of the way. Fit to window runs last, so the graph scales to the final full-screen
            // area.
            layoutControl1.Hide();
            GoToFullScreen();
            IsFullScreenMode = true;            
            Controller.FitToWindow();
            Telemetry.Instance.FeatureClick("Display", "Fullscreen");
        }

        private void btnGreenSameType_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.ColorSameType(Color.LightGreen);
        }

        private void btnHideObject_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.HideSelectedObjects();
            Telemetry.Instance.FeatureClick("ContextMenu", "Hide");
        }

        private void btnHideUnreferenced_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                Controller.HideUnreferenced();
                // Changing what counts as unreferenced does not update the filtered graph view on
                // its own. The wrapper is told that its node predicate changed so it checks every
                // node again. Any exception from either step is reported through ErrorOccured
                // instead of leaving the click handler.
                m_filteredGraphWrapper.NodePredicateChanged();
                Telemetry.Instance.FeatureClick("Display", "HideUnreferenced");
            }
            catch (Exception ex)
            {
                ErrorOccured(ex);
            }
        }

        /// <summary>
        /// Opens the project dialog with false passed to it. On OK, the current session's server
        /// name decides the path: the snapshot status text means the metadata are loaded directly,
        /// and any other name means a live SQL Server login is attempted.
        /// </summary>
        private void btnNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            EditProjectForm newProject = new EditProjectForm(false);
            newProject.ShowDialog();
            if (newProject.DialogResult == DialogResult.OK)
            {
                var con = DeContext.Instance.CurrentProject.CurrentSession;

                // For example, a session whose ServerName equals GuiStrings.StatusBarSnapshot
                // skips the connection attempt and goes to the LoadMetadata branch; any other
                // server name opens a connection first.
                if (con.ServerName.Equals(Properties.GuiStrings.StatusBarSnapshot) == false)
                {
                    try
                    {
                        // A connection is built from the current session and opened with the
                        // connection string from its database info before LoginDatabase runs. If
                        // the open throws, the login never starts.
                        var sqlCon = new MsSQLConnection(this.Model.CurrentProject.CurrentSession);
                        sqlCon.Connection.ConnectionString = sqlCon.DatabaseInfo.ConnectionString;
                        sqlCon.Connection.Open();

                        LoginDatabase(this.Model.CurrentProject.CurrentSession);
                    }
                    catch (Common.Db.UnsupportedSqlServerException err)
                    {
                        // Only the unsupported server version exception is caught: the user gets
                        // its product message and the status is set to not connected. Other
                        // exceptions leave this handler.
                        MetroMessage.Message(
                            this,
                            err.ConstructProductMessage(),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information
                        );
                        Controller.SetStatusNotConnected();
                    }
                }
                else if (con.ServerName.Equals(Properties.GuiStrings.StatusBarSnapshot) == true)
                {
                    var c = this.Model.CurrentProject.CurrentSession;
                    LoadMetadata(c);
                }
            }

            // A cancelled dialog also marks the status as not connected. Any result other than OK
            // or Cancel leaves the status unchanged.
            if (newProject.DialogResult == DialogResult.Cancel)
                Controller.SetStatusNotConnected();
        }

        private void btnOpen_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The file filter text is built from the configured project name and extension, and
            // the dialog starts in the application's documents folder.
            string fileName = DialogHelper.ShowOpenFileDialog(
                this,
                Properties.GuiStrings.OpenProject,
                "SelsaRen " + AppSettings.Instance.ProjectName + " project " + AppSettings.Instance.ProjectExtension,
                string.Empty,
                AppSettings.DEMyDocumentsFolder
            );

            // An empty or blank name means the dialog was cancelled, so no project is loaded.
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                LoadProject(fileName);
            }
        }

        /// <summary>
        /// The options dialog edits the model while it is open. Once it closes, whatever the
        /// result, tooltip colours and graph styles are applied again so any changed settings show
        /// at once.
        /// </summary>
        private void btnOptions_ItemClick(object sender, ItemClickEventArgs e)
        {
            Form options = new OptionDialog(Model, this);
            options.Icon = ParentForm.Icon;
            options.ShowDialog();
            Controller.ChangeTooltipColors(m_tooltip);
            Controller.SetStyle(false);
        }

        private void btnPrint_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The graph control is hidden before the print form opens. Showing it again is not
            // done in this handler.
            GraphControl.Hide();
            OpenPrintForm();
        }

        private void btnRedSameType_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.ColorSameType(Color.Tomato);
        }

        /// <summary>
        /// Refresh reloads the metadata for the current session only. It does not reopen or log in
        /// to the connection.
        /// </summary>
        private void BtnRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            var con = Model.CurrentProject.CurrentSession;
            LoadMetadata(con);
        }

        private void btnRemoveReferencingObject_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The four remove commands each call a Controller removal and log it under the
            // ContextMenu.Remove category. The second argument names which set was removed:
            // ReferencingObjects, ReferencedObjects, SameType or Selected.
            Controller.RemoveReferencingObjects();
            Telemetry.Instance.FeatureClick("ContextMenu.Remove", "ReferencingObjects");
        }

        private void btnRemoveRefrencedObject_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.RemoveReferencedObjects();
            Telemetry.Instance.FeatureClick("ContextMenu.Remove", "ReferencedObjects");
        }

        private void btnRemoveSameType_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.RemoveSameType();
            Telemetry.Instance.FeatureClick("ContextMenu.Remove", "SameType");
        }

        private void btnRemoveSelectedObject_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.RemoveSelected();
            Telemetry.Instance.FeatureClick("ContextMenu.Remove","Selected");
        }

        private void btnSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Save and Save As report any failure through ErrorOccured, so a failed write does not
            // leave the click handler as an unhandled exception.
            try
            {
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
                SaveAs();
            }
            catch (Exception ex)
            {
                ErrorOccured(ex);
            }
        }

        private void btnSelectAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Selection commands are logged under ContextMenu.Selection with All or Inverted as
            // the value.
            Controller.SelectAll();
            Telemetry.Instance.FeatureClick("ContextMenu.Selection", "All");
        }

        private void btnSelectInvert_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.SelectInvert();
            Telemetry.Instance.FeatureClick("ContextMenu.Selection","Inverted");
        }
    }
    
}
