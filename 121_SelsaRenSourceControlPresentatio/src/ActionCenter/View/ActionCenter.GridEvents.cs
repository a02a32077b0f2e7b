/*
 * Handles mouse and display events for the action center's differences grid, plus branch loading,
 * the offline label, the comment panel layout and the full refresh. A left click on a row's check
 * box flips CheckedForProcessing on the ActionCenterObject, copies the value into the linked
 * database's object collection, and then validates it, which can undo the check. Right-click
 * releases build the context menu from counts of the checked objects and the current row.
 * RefreshActionCenter reloads the object status on both the database and repository sides, rebinds
 * the grid, and then recounts changes, updates the buttons, the refresh banner and the branch
 * combo. The handlers share LinkDatabaseInfo, CheckedObjectsForActionCenter and the m_commitCount
 * and m_conflictsCount fields.
 */
using SelsaRen.Common.Facade;
using SelsaRen.Common.MergeDiff.Common.Interface.Visual.OE;
using SelsaRen.Common.MergeDiff.Configuration;
using SelsaRen.Common.MergeDiff.Utils;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.SC;
using SelsaRen.Common.SC.Enums;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.UI.Commons.Controls.ActionSheet;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Forms.Common.MergeDiffTool;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Forms.Handlers;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Forms.Initializer;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Forms.ManageStates.ShareChanges.Util;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Forms.MergeDiffTool.Interface;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.Enums;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Commons;
using SelsaRen.Common.UI.Extensions;
using SelsaRen.Common.UI.Forms.Commons;
using SelsaRen.Common.UI.Forms.MetroFormBase.Interface;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.Handlers.Database;
using SelsaRen.SourceControl.Domain.NewFeatures;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Presentation.Actions.ActionCenter.StaticDataLinkScriptViewer;
using SelsaRen.SourceControl.Presentation.Database;
using SelsaRen.SourceControl.Presentation.DifferenceGrid;
using SelsaRen.SourceControl.Presentation.Forms;
using SelsaRen.SourceControl.Presentation.MergeDiffTool;
using SelsaRen.SourceControl.Presentation.MergeDiffTool.StaticData;
using SelsaRen.SourceControl.Presentation.Properties;
using SelsaRen.SourceControl.Presentation.SCIcons;
using SelsaRen.SourceControl.Presentation.ScriptObject.Preview;
using SelsaRen.Common.UI.Forms;
using DevExpress.Utils.Layout.Base;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraRichEdit;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraDialogs;
using SelsaRen.Common.UI.Styling;
using SelsaRen.Activation;
using SelsaRen.Common.SourceControl;

#pragma warning disable 1591

namespace SelsaRen.SourceControl.Presentation.ActionCenter.View
{
    public partial class ActionCenter : XtraUserControl
    {
        /// <summary>
        /// Toggles the check box in code rather than leaving it to the grid's editor. It only acts
        /// on a left click over a row cell in the CheckedForProcessing column whose real editor is
        /// repositoryItemCheckEdit1. Every other click returns before any state changes.
        /// </summary>
        private void GridViewDifferencesMouseDown(object sender, MouseEventArgs e)
        {
            GridHitInfo info = gridViewDifferences.CalcHitInfo(e.Location);

            //Support performing actions only when clicking on a row cell
            if(!info.InRowCell)
            {
                return;
            }

            // A hit inside a row cell is not assumed to carry a column, so this guard keeps the
            // FieldName access below from dereferencing null.
            if(info.Column == null)
            {
                return;
            }

            //Support performing actions only when clicking on the check box
            if(info.Column.FieldName != GridColumns.CheckedForProcessing.ToString() ||
                e.Button != MouseButtons.Left)
            {
                return;
            }

            // The column's effective editor must be this check edit. Columns with another editor
            // keep the grid's default click behaviour.
            if(info.Column.RealColumnEdit != repositoryItemCheckEdit1)
            {
                return;
            }

            // GetRow gives null or a non-ActionCenterObject for handles that are not object rows,
            // and those rows are ignored.
            var actionCenterObject = (gridViewDifferences?.GetRow(info.RowHandle) as ActionCenterObject);

            if(actionCenterObject == null)
            {
                return;
            }

            // The toggle comes before validation. GridViewDifferencesObjectChecked may set it
            // straight back to false for conflicts and for unlinked static data.
            actionCenterObject.CheckedForProcessing = !actionCenterObject.CheckedForProcessing;

            //Update and sync checked status of the object in the UDS
            if (LinkDatabaseInfo.DatabaseInfo.SqlObjectInfoCollection[new SQLObject(actionCenterObject.Type, actionCenterObject.Schema, actionCenterObject.Name)] != null)
            {
                // The collection is indexed by a SQLObject built from type, schema and name, and
                // the lookup is repeated for the assignment.
                LinkDatabaseInfo.DatabaseInfo.SqlObjectInfoCollection[new SQLObject(actionCenterObject.Type, actionCenterObject.Schema, actionCenterObject.Name)].CheckedForProcessing = actionCenterObject.CheckedForProcessing;
            }

            GridViewDifferencesObjectChecked(actionCenterObject);

            // Marking the event handled stops the grid's own processing of this click, so only the
            // toggle made here applies.
            DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
            // Repaints only the clicked cell so the new check state shows without rebinding the
            // grid.
            gridViewDifferences.RefreshRowCell(info.RowHandle, info.Column);

            // CountChanges formats the label from the total row count and the current number of
            // checked objects.
            lblChangesCount.Text = ActionCenterEventHelper.CountChanges(gridViewDifferences.RowCount,
                CheckedObjectsForActionCenter.Count());
            EnableButtonsAndComment();
        }
        /// <summary>
        /// Returns true only when the point is over a data row, so headers, group rows and empty
        /// space count as misses. A null view, for example when the sender is not a GridView, also
        /// gives false.
        /// </summary>
        private static bool IsClickedOnRow(GridView gridView, Point location)
        {
            if (gridView == null)
            {
                return false;
            }
            
            var hitInfo = gridView.CalcHitInfo(location);

            return hitInfo.InDataRow;
        }
        /// <summary>
        /// Gives the FieldName of the column under the point, or an empty string when the view is
        /// null.
        /// </summary>
        private static string ClickedColumn(GridView gridView, Point location)
        {
            if (gridView == null)
            {
                return string.Empty;
            }
            var hitInfo = gridView.CalcHitInfo(location);
            
            return hitInfo.Column.FieldName;
        }
        /// <summary>
        /// On a right click this decides which context menu items to show. On any other button it
        /// links an unlinked static-data table when its DatabaseColumn cell is clicked. Exceptions
        /// are logged and not rethrown, so a failure never leaves this event handler.
        /// </summary>
        private void GridViewDifferencesMouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                var currentRow = GetGridCurrentRow();
                
                // With no current row, or a release outside a data row, the menu is hidden and the
                // method returns before the buttons are recomputed.
                if (currentRow < 0 || !IsClickedOnRow(sender as GridView, e.Location))
                {
                    contextMenuGrid.Visible = false;

                    return;
                }

                if(e.Button == MouseButtons.Right)
                {
                    contextMenuGrid.Visible = true;
                    contextChangeAction.Visible = true;

                    // The migration script item needs at most one checked object and a qualifying
                    // current row. Its text reads edit when the row's MigrationScriptGuid cell
                    // holds something other than the empty Guid string, and add otherwise.
                    if (CheckedObjectsForActionCenter.Count() <= 1 && MigrationScriptCondition(currentRow))
                    {
                        contextAddMigrationScripts.Text = GetCellText(currentRow, GridColumns.MigrationScriptGuid.ToString()) != Guid.Empty.ToString()
                            ? GUIStrings.EDIT_MIG_SCRIPT
                            : GUIStrings.ADD_MIGRATION_SCRIPT;
                        contextAddMigrationScripts.Visible = true;
                    }
                    else
                    {
                        contextAddMigrationScripts.Visible = false;
                    }

                    // Both counts are kept in fields. m_commitCount counts checked objects headed
                    // to source control, and m_conflictsCount counts checked conflicts.
                    m_commitCount = CheckedObjectsForActionCenter.Count(aco => aco.ActionType == ActionType.CommitToSourceControl);
                    m_conflictsCount = CheckedObjectsForActionCenter.Count(aco => aco.ChangeType == ChangeType.Conflict);

                    // When exactly one checked object is not a conflict, the change-action item is
                    // hidden. For example, three checked objects including two conflicts give 3 -
                    // 2 = 1 here. The whole menu is hidden too unless the migration item is
                    // showing.
                    if(CheckedObjectsForActionCenter.Count() - m_conflictsCount == 1)
                    {
                        contextChangeAction.Visible = false;
                        
                        if (!contextAddMigrationScripts.Visible)
                        {
                            contextMenuGrid.Visible = false;    
                        }
                    }

                    //Selecting all conflicts should not display the context menu
                    if(!CheckedObjectsForActionCenter.Any())
                    {
                        // When nothing is checked, a right click on a conflict row hides the menu.
                        if (GetCellText(GetGridCurrentRow(), GridColumns.ChangeType.ToString()) == ChangeType.Conflict.ToString())
                        {
                            contextMenuGrid.Visible = false;
                        }
                    }

                    // These branches run after the single-object check above and can show
                    // contextChangeAction again. If fewer checked objects commit to source control
                    // than there are non-conflict checked objects, some can be switched to commit.
                    // For example, 3 checked, 0 conflicts and 1 commit gives 1 < 3. Otherwise, if
                    // anything is checked, all non-conflicts already commit, so the item offers
                    // Get instead.
                    if (m_commitCount < CheckedObjectsForActionCenter.Count() - m_conflictsCount)
                    {
                        contextChangeAction.Enabled = true;
                        contextChangeAction.Visible = true;
                        contextChangeAction.Text = SelsaRen.SourceControl.Presentation.Properties.GUIStrings.CHANGE_ACTION_COMMIT;
                        contextChangeAction.Image = SelsaRen.Common.UI.IconsExtensions.Small(SelsaRen.Common.UI.Icons.SelsaRen_Revert,
                            BackColorType.Control);
                    }
                    else if (CheckedObjectsForActionCenter.Any())
                    {
                        contextChangeAction.Enabled = true;
                        contextChangeAction.Visible = true;
                        contextChangeAction.Text = SelsaRen.SourceControl.Presentation.Properties.GUIStrings.CHANGE_ACTION_GET;
                        contextChangeAction.Image = SelsaRen.Common.UI.IconsExtensions.Small(SelsaRen.Common.UI.Icons.SelsaRen_Download,
                            BackColorType.Control);
                    }
                    else
                    {
                        contextChangeAction.Visible = false;
                    }

                    // When neither menu item ended up visible, the menu is set visible here,
                    // overriding the hiding done earlier in this branch.
                    if (!contextChangeAction.Visible && !contextAddMigrationScripts.Visible)
                    {
                        contextMenuGrid.Visible = true;
                    }
                }
                else if (ClickedColumn(sender as GridView, e.Location) == GridColumns.DatabaseColumn.ToString())
                {
                    // This text marks a static-data table with no link. The same text is styled as
                    // a link in GridViewDifferencesRowCellStyle.
                    if (GetCellText(currentRow, GridColumns.DatabaseColumn.ToString()) ==
                        SelsaRen.SourceControl.Presentation.Properties.GUIStrings.STATIC_DATA_TABLE_NOT_LINKED)
                    {
                        MapAndRecompareStaticData();
                    }
                }

                // Runs after both the right-click branch and the column-click branch so the arrow
                // and buttons match the checked set.
                ApplyButtonActionArrowChange();
                EnableButtonsAndComment();
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
            }
        }
        /// <summary>
        /// Rejects checks that cannot be processed. The check is reverted and the user is told when
        /// unlinked static data is checked with a CommitToDatabase action, or when any conflict is
        /// checked. Exceptions are logged and rethrown to the caller.
        /// </summary>
        private void GridViewDifferencesObjectChecked(ActionCenterObject actionCenterObject)
        {
            try
            {
                if (actionCenterObject.ActionType == ActionType.CommitToDatabase)
                {
                    //Static data not linked and checked for processing
                    if (actionCenterObject.Type == SqlObjClass.StaticData
                        && actionCenterObject.DatabaseColumn == GUIStrings.STATIC_DATA_TABLE_NOT_LINKED
                        && actionCenterObject.CheckedForProcessing)
                    {
                        actionCenterObject.CheckedForProcessing = false;

                        MetroMessage.Info(PresentationLayer.MainWindow,
                            GUIStrings.STATIC_DATA_NOT_MAPPED_INFO);

                        // The grid is refreshed here so the reverted check shows. For conflicts,
                        // the caller's RefreshRowCell repaints the cell instead.
                        ApplyButtonActionArrowChange();
                        gridViewDifferences.RefreshData();
                    }
                }

                if (actionCenterObject.ChangeType == ChangeType.Conflict)
                {
                    actionCenterObject.CheckedForProcessing = false;

                    MetroMessage.Info(PresentationLayer.MainWindow,
                        GUIStrings.CONFLICT_SELECTION_INFO);
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }
        /// <summary>
        /// Styles only DatabaseColumn cells. Cells that show the unlinked static-data text are
        /// drawn in navy with an underline, so they look like the clickable link that
        /// GridViewDifferencesMouseUp handles.
        /// </summary>
        private void GridViewDifferencesRowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            try
            {
                if (e.Column.FieldName != GridColumns.DatabaseColumn.ToString())
                {
                    return;
                }

                if (GetCellText(e.RowHandle, GridColumns.DatabaseColumn.ToString()) ==
                    SelsaRen.SourceControl.Presentation.Properties.GUIStrings.STATIC_DATA_TABLE_NOT_LINKED)
                {
                    e.Appearance.ForeColor = Color.Navy;
                    e.Appearance.Options.UseFont = true;
                    e.Appearance.FontStyleDelta = FontStyle.Underline;
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }
        /// <summary>
        /// Embeds the column customization form inside the grid control instead of showing it as a
        /// separate window. TopLevel must be false before the form can take a control as Parent.
        /// </summary>
        private void GridViewDifferencesShowCustomizationForm(object sender, EventArgs e)
        {
            gridViewDifferences.CustomizationForm.Focus();
            gridViewDifferences.CustomizationForm.TopLevel = false;
            gridViewDifferences.CustomizationForm.Parent = gridDifferences;
            // Places the form in the grid's bottom-right corner. For example, an 800x600 grid and
            // a 200x300 form give location (600, 300). The anchor keeps it in that corner when the
            // grid resizes.
            gridViewDifferences.CustomizationForm.Location = new Point(gridDifferences.Width -
                                                                       gridViewDifferences.CustomizationForm.Width,
                    gridDifferences.Height - gridViewDifferences.CustomizationForm.Height);
            gridViewDifferences.CustomizationForm.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        }
        /// <summary>
        /// True only when the local project folder exists and holds at least one .sql file in it or
        /// any subfolder. A missing folder gives false instead of letting GetFiles throw.
        /// </summary>
        private bool HasInitialCommit(LinkDatabaseInfo databaseInfo)
        {
            var localPath = databaseInfo.SourceControlConnectionInfo.LocalProjectPath;

            if (!Directory.Exists(localPath))
            {
                return false;
            }
            
            return Directory.GetFiles(localPath, "*.sql", SearchOption.AllDirectories).Any();
        }
        /// <summary>
        /// Hides and clears the comment panel, then moves MergeDiffTool and pnlConflict up by the
        /// panel's height and grows MergeDiffTool by the same amount to take the freed space. The
        /// panel's visibility is not checked, so call this only while the comment block is shown,
        /// because each call shifts the controls again.
        /// </summary>
        private void HideCommentBlock()
        {
            try
            {
                // Drawing is suspended so the moves show as one change. The catch block resumes it
                // as well, so a failure does not leave the control frozen.
                ControlsHelper.SuspendDrawing(this);
                    pnlComment.Visible = false;
                    txtComment.Text = string.Empty;

                    MergeDiffTool.Top -= pnlComment.Height;
                    MergeDiffTool.Height += pnlComment.Height;
                    pnlConflict.Top -= pnlComment.Height;
                ControlsHelper.ResumeDrawing(this);
            }
            catch (Exception ex)
            {
                ControlsHelper.ResumeDrawing(this);
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }
        /// <summary>
        /// Shows or hides the refresh banner. A call from a non-UI thread re-enters itself on the
        /// label's thread through Invoke. Null or empty text keeps the previous message and only
        /// changes visibility.
        /// </summary>
        private void InformUser(bool visible, string text)
        {
            try
            {
                if (lblRefreshInfo.InvokeRequired)
                {
                    lblRefreshInfo.Invoke(new Action(() => InformUser(visible, text)));

                    return;
                }

                if (!String.IsNullOrEmpty(text))
                {
                    lblRefreshInfo.Text = text;
                }
                // The label is put back at a fixed spot inside the panel on every call.
                lblRefreshInfo.Location = new Point(5, 11);
                pnlRefresh.Visible = visible;
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }
        /// <summary>
        /// Rebuilds the branch combo. The branch controls are shown only when the driver reports
        /// offline mode support, and then the branches are loaded and the active one selected. Any
        /// error goes to the user as an info message and is not rethrown.
        /// </summary>
        private void InitBranchInfo()
        {
            try
            {
                cmbActiveBranch.Properties.Items.Clear();
                var sourceControlConnectionInfo = LinkDatabaseInfo.SourceControlConnectionInfo;
                var supported = SelsaRen.Common.SC.SourceControlDriver.Driver(sourceControlConnectionInfo).IsOfflineModeSupported;
                    
                if(supported)
                {
                    lblActiveBranch.Visible = true;
                    cmbActiveBranch.Visible = true;
                    var branchesList = GetBranchesList(sourceControlConnectionInfo);
                    SetBranches(sourceControlConnectionInfo.ActiveBranch, branchesList);
                }
                else
                {
                    lblActiveBranch.Visible = false;
                    cmbActiveBranch.Visible = false;
                }
            }
            catch (Exception ex)
            {
                MetroMessage.Info(this, ex.Message);
            }
        }
        /// <summary>
        /// Returns every branch from the source control driver, or an empty list when the link is
        /// offline. Errors are logged and rethrown unless the link is offline, in which case the
        /// list gathered so far is returned.
        /// </summary>
        private List<string> GetBranchesList(SourceControlConnectionInfo connectionInfo)
        {
            var branches = new List<string>();

            try
            {
                if (!LinkDatabaseInfo.IsLinkedInOffline)
                {
                    var list = SelsaRen.Common.SC.SourceControlDriver.Driver(connectionInfo).InvokeSafe(sc =>
                    {
                        return sc.GetAllBranches().ToList();
                    });

                    branches.AddRange(list);
                }
            }
            catch (Exception ex)
            {
                if (LinkDatabaseInfo.IsLinkedInOffline)
                {
                    return branches;
                }

                AddinLogger.Instance.Error(ex.Message);

                throw;
            }

            return branches;
        }
        /// <summary>
        /// Does nothing while linked offline. Otherwise it shows a progress indicator, gets the
        /// latest changes before listing branches, and fills the combo with the active branch
        /// selected. The indicator is stopped on both the success and failure paths, and errors are
        /// shown to the user.
        /// </summary>
        private void LoadBranchesToCombo(SourceControlConnectionInfo sourceControlConnectionInfo)
        {
            if (LinkDatabaseInfo.IsLinkedInOffline)
            {
                return;
            }

            try
            {
                Initializer.Start(SelsaRen.SourceControl.Presentation.Properties.GUIStrings.BRANCHES_LOADING);
                var sourceControlDriver = SourceControlDriver.Driver(sourceControlConnectionInfo);
                var activeBranch = sourceControlConnectionInfo.ActiveBranch;

                sourceControlDriver.InvokeSafe(sc => sc.GetLatest());

                var branchList = sourceControlDriver.InvokeSafe(sc => sc.GetAllBranches().ToList());

                SetBranches(activeBranch, branchList);

                Initializer.Stop();
            }
            catch (Exception ex)
            {
                Initializer.Stop();
                
                MetroMessage.Info(this, ex.Message);
            }
        }

        /// <summary>
        /// With LabelOfflineMouseLeave, makes the offline label act like a link: hand cursor and
        /// bold on hover, regular font on leave. Each change builds a new Font from the current
        /// one.
        /// </summary>
        private void LabelOfflineMouseHover(object sender, EventArgs e)
        {
            try
            {
                lblOffline.Cursor = Cursors.Hand;
                lblOffline.Font = new Font(lblOffline.Font, FontStyle.Bold);
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }
        private void LabelOfflineMouseLeave(object sender, EventArgs e)
        {
            try
            {
                lblOffline.Font = new Font(lblOffline.Font, FontStyle.Regular);
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }
        private void LblOfflineClick(object sender, EventArgs e)
        {
            // Creating and immediately disposing the sensor records a usage event for going
            // online.
            new FeatureSensor("Forms.ActionCenter", "Going_online_in_action_center").Dispose();

            // Going online only proceeds when CheckIfEverythingIsCommitted returns true.
            if (!CheckIfEverythingIsCommitted())
            {
                return;
            }

            GoOnline(LinkDatabaseInfo);
        }

        /// <summary>
        /// Does nothing without a linked database. Otherwise it runs a full refresh and then calls
        /// DisableControlsIfRefreshNeeded with true, the same as clicking the refresh panel.
        /// </summary>
        private void LblRefreshInfoClick(object sender, EventArgs e)
        {
            if (LinkDatabaseInfo == null)
                return;

            RefreshActionCenter();
            DisableControlsIfRefreshNeeded(true);
        }
        /// <summary>
        /// Enables or disables the left and right text editors from the given flags and always
        /// marks the merge panel as not visible.
        /// </summary>
        private void ManageMergeDiffWindows(bool isLocal, bool isRemote)
        {
            try
            {
                bool isLocalEnabled =
                    MergeDiffTool.MergedSessionUI1.TextDifferenceUI.LeftScintilla.Enabled;

                bool isRemoteEnabled =
                    MergeDiffTool.MergedSessionUI1.TextDifferenceUI.RightScintilla.Enabled;

                // A repaint is needed whenever both editors are currently enabled. When either is
                // disabled, it is needed only if the requested state differs. For example, left
                // disabled and right enabled with a request of (false, true) means no repaint,
                // while (true, true) means a repaint.
                bool isRepaintRequired = (!isLocalEnabled || !isRemoteEnabled) ? !(isLocalEnabled == isLocal && isRemoteEnabled == isRemote) : true;

                Configuration.INSTANCE.IsMergePanelVisible = false;

                MergeDiffTool.MergedSessionUI1.TextDifferenceUI.LeftScintilla.Enabled = isLocal;
                MergeDiffTool.MergedSessionUI1.TextDifferenceUI.RightScintilla.Enabled = isRemote;

                if (isRepaintRequired)
                {
                    MergeDiffTool.MergedSessionUI1.TextDifferenceUI.LeftScintilla.Invalidate();
                    MergeDiffTool.MergedSessionUI1.TextDifferenceUI.RightScintilla.Invalidate();
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }
        /// <summary>
        /// Links the selected static-data row to its table and refreshes. The table name is the row
        /// name with " [Data]" removed, so "Orders [Data]" becomes table "Orders". It stops with an
        /// info message when the table is not available for static data or is globally excluded.
        /// Errors are logged only.
        /// </summary>
        private void MapAndRecompareStaticData()
        {
            try
            {
                var selectedItem = gridViewDifferences.GetRow(GetGridCurrentRow()) as ActionCenterObject;

                if (selectedItem == null)
                {
                    return;
                }

                if (!StaticDataHandler.IsTableForStaticDataAvailable(new SQLObject(SqlObjClass.Table,
                    selectedItem.Schema,
                    selectedItem.Name.Replace(" [Data]", String.Empty)), LinkDatabaseInfo))
                {
                    MetroMessage.Info(PresentationLayer.MainWindow,
                        String.Format(GUIStrings.STATIC_DATA_RESTRICT_INFO, "apply"));
                    return;
                }

                var sqlObject = new SQLObject(SqlObjClass.Table, selectedItem.Schema,
                    selectedItem.Name.Replace(" [Data]", ""));

                if (LinkDatabaseInfo.DatabaseInfo.SqlObjectInfoCollection[sqlObject].IsExcluded)
                {
                    MetroMessage.Info(PresentationLayer.MainWindow, GUIStrings.NOT_ABLE_TO_STLINK_GLOBALLY_EX_OBJECT1);
                    return;
                }

                StaticDataHandler.SetStaticDataLinkedStatus(LinkDatabaseInfo,
                    new List<SQLObject>() { sqlObject });

                RefreshActionCenter();
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
            }
        }
        /// <summary>
        /// A row qualifies for a migration script only when its DatabaseColumn text is not empty,
        /// the database model is not Offline, and the row is a Table, Function or Unknown object.
        /// Errors are logged and rethrown.
        /// </summary>
        private bool MigrationScriptCondition(int rowHandle)
        {
            try
            {
                //Should be a valid action center object
                if (string.IsNullOrEmpty(GetCellText(rowHandle, GridColumns.DatabaseColumn.ToString())))
                {
                    return false;
                }
                //Migration scripts not available in off-line
                if (LinkDatabaseInfo.DatabaseInfo.DatabaseModel == Common.SC.Enums.DatabaseModel.Offline)
                {
                    return false;
                }

                var selectedItem = gridViewDifferences.GetRow(rowHandle) as ActionCenterObject;

                if (selectedItem == null)
                {
                    return false;
                }

                return selectedItem.Type == SqlObjClass.Table ||
                       selectedItem.Type == SqlObjClass.Function ||
                       selectedItem.Type == SqlObjClass.Unknown;
            }
            catch(Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }
        private void PnlRefreshMouseClick(object sender, MouseEventArgs e)
        {
            if (LinkDatabaseInfo == null)
                return;

            RefreshActionCenter();
            DisableControlsIfRefreshNeeded(true);
        }
        /// <summary>
        /// Full rebuild of the grid and its surrounding state. The banner and conflict controls are
        /// hidden first, and object status is reloaded on both sides before SetBinding, so the grid
        /// binds to fresh status values.
        /// </summary>
        private void RefreshActionCenter(bool isApplyAllFromOE = false)
        {
            if (LinkDatabaseInfo == null)
            {
                return;
            }

            ShowRefreshInfo(false, null, false, LinkDatabaseInfo);
            HideConflictControls();

            //always refresh action center - caching
            LinkDatabaseInfo.DatabaseInfo.SqlObjectInfoCollection.ReloadObjectStatus(LinkDatabaseInfo.DatabaseInfo.CurrentSession);
            LinkDatabaseInfo.DatabaseInfo.RepoSideSqlObjectsCollection.ReloadObjectStatus(LinkDatabaseInfo.DatabaseInfo.CurrentSession);

            SetBinding(isApplyAllFromOE);
            gridDifferences.Refresh();

            // The count is taken after binding, so it reflects the reloaded rows.
            lblChangesCount.Text = ActionCenterEventHelper.CountChanges(gridViewDifferences.RowCount,
                CheckedObjectsForActionCenter.Count());

            LoadActionCenterOptions();

            PrepareControlForLoadingData();

            ApplyButtonActionArrowChange();
            EnableButtonsAndComment();

            // An empty grid clears both comparison panes so no stale script stays visible.
            if (gridViewDifferences.RowCount == 0)
            {
                CompareScripts(string.Empty, string.Empty, false);
            }

            SetWorkingOfflineLabel(!LinkDatabaseInfo.IsLinkedInOffline, true);

            var noAvailableObjects = GetActionCenterDataSource().Count == 0;

            // The banner is shown only when there are no objects. Its message tells an offline
            // link to go online, and otherwise says the database is in sync.
            ShowRefreshInfo(noAvailableObjects, 
                LinkDatabaseInfo.IsLinkedInOffline ? GUIStrings.DB_SYNC_OFFLINE_GO_ONLINE : GUIStrings.DATABASE_SYNCED_TO_SC, 
                !noAvailableObjects, 
                LinkDatabaseInfo);

            // Stores the same message shown in the banner when the list is empty, and an empty
            // string otherwise.
            RefreshInfoMessageDisplayed = noAvailableObjects ? RefreshInfoMessageDisplayed = LinkDatabaseInfo.IsLinkedInOffline
                ? GUIStrings.DB_SYNC_OFFLINE_GO_ONLINE
                : GUIStrings.DATABASE_SYNCED_TO_SC : String.Empty;

            // Records usage counts. Unknown-type objects are counted as migration scripts and
            // All-type objects as custom scripts.
            new FeatureSensor("Forms.ActionCenter", "Open_Action_center",
                new Dictionary<string, string>
                {
                    {
                        "Number_of_objects_in_Action_Center", gridViewDifferences.RowCount.ToString()
                    },
                    {
                        "Number_of_Migration_scripts_listed_in_Action_Center", GetActionCenterDataSource()
                            .Count(o => o.Type == SqlObjClass.Unknown).ToString()
                    },
                    {
                        "Number_of_Custom_scripts_listed_in_Action_Center", GetActionCenterDataSource()
                            .Count(o => o.Type == SqlObjClass.All).ToString()
                    }
                }).Dispose();

            // The branch combo is rebuilt last, after the grid and banner are up to date.
            InitBranchInfo();
        }
    }
}
