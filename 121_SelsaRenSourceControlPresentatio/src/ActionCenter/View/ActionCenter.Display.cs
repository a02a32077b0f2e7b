/*
 * Drives the Action Center's display and grid interaction: binding the differences grid to a fresh
 * view model, filling the branch, action and type editors, showing the offline label and its
 * tooltip, managing the comment editor, and handling check and uncheck commands on rows. Methods
 * that touch controls from other threads first marshal to the control's thread with Invoke and
 * then re-enter themselves there. Several handlers log any exception through AddinLogger and
 * rethrow it. Conflict resolution writes the merged script into the current row, re-runs the
 * comparison and then refreshes processing state.
 */
using SelsaRen.Common.BcpEditor.Utility;
using SelsaRen.Common.MergeDiff.Configuration;
using SelsaRen.Common.MergeDiff.Utils;
using SelsaRen.Common.MsSQL.Utils;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Enums;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.UI.Controls;
using SelsaRen.Common.SourceControl.UI.FormsHelpers;
using SelsaRen.Common.UI;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.Common.Git;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Presentation.ActionCenter.ViewModel;
using SelsaRen.SourceControl.Presentation.Controls;
using SelsaRen.SourceControl.Presentation.Controls.MultilineCellEditor;
using SelsaRen.SourceControl.Presentation.Forms;
using SelsaRen.SourceControl.Presentation.MergeDiffTool;
using SelsaRen.SourceControl.Presentation.MigrationScripts;
using SelsaRen.SourceControl.Presentation.Properties;
using SelsaRen.SourceControl.Presentation.StatusInfo;
using DevExpress.Mvvm;
using DevExpress.Utils;
using DevExpress.Utils.MVVM;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Layout;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Presentation.ActionCenter.View
{
    public partial class ActionCenter : XtraUserControl
    {
        /// <summary>
        /// For each migration script whose RemoteScriptPath exists on disk, the JSON is read and
        /// deserialized, and the checked commit-to-database objects of Unknown type that
        /// ManageMigrationScripts.IsTableRelated links to it are collected. When exactly two match,
        /// both of their RemoteScriptPath entries are removed from the caller's changesForDatabase
        /// list, which is changed in place.
        /// </summary>
        void RemoveObjectsForPreMigScripts(IEnumerable<ActionCenterObject> migScriptsSerialized, List<string> changesForDatabase)
        {
            // Materialized once so the checked set is evaluated a single time for every script in
            // the loop; the filter also means each SQLObject built below carries
            // SqlObjClass.Unknown.
            var migrationChanges = CheckedObjectsForActionCenter.Where(t => t.Type == SqlObjClass.Unknown && t.ActionType == ActionType.CommitToDatabase).ToList();
            var remoteScriptNames = migScriptsSerialized.Select(o => o.RemoteScriptPath);
            foreach (var path in remoteScriptNames)
            {
                // Script paths missing from disk are skipped with no log.
                if (File.Exists(path))
                {
                    var deserializedScript = JsonConvert.DeserializeObject<MigrationScriptContent>(IO.ReadFile(path));
                    var pairObjects = migrationChanges.Where(t => ManageMigrationScripts.IsTableRelated(deserializedScript, new SQLObject(t.Type, t.Schema, t.Name))).ToList();
                    // Only a pair triggers removal: one or three related objects leave the list
                    // untouched. List.Remove drops the first equal entry and does nothing if the
                    // path is absent.
                    if (pairObjects.Count == 2)
                    {
                        pairObjects.ForEach(t => changesForDatabase.Remove(t.RemoteScriptPath));
                    }
                }
            }
        }

        /// <summary>
        /// A null or empty merge result returns before anything changes. Otherwise the merged
        /// script goes onto the grid's current row, which is cast to ActionCenterObject. The row is
        /// marked as a Conflict to be committed both ways, and the script is compared against
        /// itself so the diff view shows no differences. Processing state is then re-evaluated.
        /// </summary>
        void ResolveConflict(string resolvedScript)
        {
            try
            {
                if (string.IsNullOrEmpty(resolvedScript))
                {
                    return;
                }

                var rowHandle = GetGridCurrentRow();
                var row = (ActionCenterObject)gridViewDifferences.GetRow(rowHandle);
                Configuration.INSTANCE.IsMergePanelVisible = false;
                row.Script = resolvedScript;
                row.ChangeType = ChangeType.Conflict;
                row.ActionType = ActionType.CommitBoth;
                ChangeObjectDataAfterMerge(row, true);
                CompareScripts(row.Script, row.Script, row.Type == SqlObjClass.Table);
                CheckForProcessing();
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }

        void RichEditControl_BeforePagePaint(object sender, BeforePagePaintEventArgs e)
        {
            // A new painter bound to txtComment is created for every page paint.
            e.Painter = new CustomPagePainter(txtComment);
        }

        void RichEditControl_ContentChanged(object sender, EventArgs e)
        {
            // The scrollbar update runs only when the event arrives off the UI thread. On the UI
            // thread this handler does nothing.
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() =>
                {
                    // Reads the editor's non-public VerticalScrollBar by reflection. If the
                    // property is not found or its value is not a ScrollBarBase, visibility is
                    // left as it was. Otherwise the scrollbar shows only while the inner bar is
                    // enabled.
                    PropertyInfo vBarProperty = typeof(RichEditControl).GetProperty("VerticalScrollBar", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (vBarProperty?.GetValue(sender, null) is ScrollBarBase vBar)
                    {
                        txtComment.Options.VerticalScrollbar.Visibility = vBar.Enabled ? RichEditScrollbarVisibility.Visible : RichEditScrollbarVisibility.Hidden;
                    }
                }));
            }
        }

        void RichEditControl_FocusChanged(object sender, EventArgs e)
        {
            txtComment.Refresh();
        }

        void SelectAllDifferencesForCommit(object sender, EventArgs e)
        {
            gridViewDifferences.SelectAll();
        }

        void SetActionImages()
        {
            // AddEnum adds one item per ActionType value. Images are attached next, and
            // FormatActionNames then rewrites the item captions in place.
            repoItemAction.Items.AddEnum(typeof(ActionType));
            repoItemAction.SmallImages = GetActionImageCollection();
            ActionCenterEventHelper.FormatActionNames(repoItemAction.Items);
        }

        void SetBinding(bool isApplyAllFromOe = false)
        {
            // Runs the whole method synchronously on the grid's thread and returns, so the body
            // executes once and only on that thread.
            if (gridDifferences.InvokeRequired)
            {
                gridDifferences.Invoke(new Action(() =>
                {
                    SetBinding(isApplyAllFromOe);
                }));
                return;
            }

            LastActionCenterRefresh = DateTime.Now;
            var viewModel = new ActionCenterViewModel(this, LinkDatabaseInfo, isApplyAllFromOe);
            // Every call builds a new MVVMContext in components and a new view model. The view
            // model type is registered with null and then with the new instance before the grid's
            // DataSource is bound to its Differences.
            var context = new MVVMContext(components);
            context.SetViewModel(typeof(ActionCenterViewModel), null);
            context.SetViewModel(typeof(ActionCenterViewModel), viewModel);
            context.OfType<ActionCenterViewModel>().SetBinding
                (gridDifferences
                , grid => grid.DataSource
                , vm => vm.Differences);
        }

        void SetBranches(string activeBranch, List<string> branchesList)
        {
            try
            {
                // A null list leaves the combo unchanged. An empty list still clears it and leaves
                // only the active branch.
                if (branchesList == null)
                {
                    return;
                }

                cmbActiveBranch.Properties.Items.Clear();
                // SelectedItem is set below while the handler is detached, so choosing the active
                // branch here does not fire CmbActiveBranchSelectedIndexChanged.
                cmbActiveBranch.SelectedIndexChanged -= CmbActiveBranchSelectedIndexChanged;
                // Union drops duplicates and appends the active branch only if it is missing. With
                // ["main","dev"] and active "feature" the combo gets ["main","dev","feature"].
                // With active "dev" it keeps two items.
                cmbActiveBranch.Properties.Items.AddRange(branchesList.Union(new[] { activeBranch }).ToList());
                cmbActiveBranch.SelectedItem = activeBranch;
                cmbActiveBranch.SelectedIndexChanged += CmbActiveBranchSelectedIndexChanged;
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// The column is addressed by its field name string, so an unknown name fails inside the
        /// grid and is logged and rethrown here.
        /// </summary>
        void SetCellValue(int rowHandle, string column, object value)
        {
            try
            {
                gridViewDifferences.SetRowCellValue(rowHandle, column, value);
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }

        void SetIcons()
        {
            btnRefresh.Image = IconsExtensions.Small(Icons.ActionCenterRefresh);
            contextAddMigrationScripts.Image = IconsExtensions.Small(Icons.MigrateScript);
            uncheckSelectedToolStripMenuItem.Image = IconsExtensions.Small(Icons.HideDevice);
            checkSelectedToolStripMenuItem.Image = IconsExtensions.Small(Icons.ShowDevice);
            uncheckAllToolStripMenuItem.Image = IconsExtensions.Small(Icons.UncheckAll);
            checkAllToolStripMenuItem.Image = IconsExtensions.Small(Icons.CheckAll);
            selectAllToolStripMenuItem.Image = IconsExtensions.Small(Icons.SelectAll);
            btnUndo.ImageOptions.Image = IconsExtensions.Small(Icons.Undo);
            btnApply.ImageOptions.Image = IconsExtensions.Small(Icons.ActionApply);
            statusDatabase.ImageOptions.Image = IconsExtensions.Small(Icons.DatabaseGreen);
            statusScSystem.ImageOptions.Image = IconsExtensions.Small(Icons.SCSystem);
            statusRepositoryPath.ImageOptions.Image = IconsExtensions.Small(Icons.RepositoryPath);
            statusModel.ImageOptions.Image = IconsExtensions.Small(Icons.ModelDatabase);
        }

        void SetLabelOfflineTooltip(bool isScDistributed)
        {
            try
            {
                // Hops to the label panel's thread before setting the tooltip; SetOfflineTooltip
                // has its own log-and-rethrow handling.
                if (pnlWorkOfflineLabel.InvokeRequired)
                {
                    pnlWorkOfflineLabel.Invoke(new Action(() =>
                    {
                        SetOfflineTooltip(isScDistributed);
                    }));
                    return;
                }
                SetOfflineTooltip(isScDistributed);
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }

        void SetLabelOfflineVisibleState(bool visible)
        {
            try
            {
                // Re-enters itself on the panel's thread, then sets visibility there.
                if (pnlWorkOfflineLabel.InvokeRequired)
                {
                    pnlWorkOfflineLabel.Invoke(new Action(() =>
                    {
                        SetLabelOfflineVisibleState(visible);
                    }));
                    return;
                }
                pnlWorkOfflineLabel.Visible = visible;
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }

        void SetOfflineTooltip(bool isScDistributed)
        {
            try
            {
                // Distributed and non-distributed source control systems get different offline
                // tooltip texts on lblOffline.
                toolTipWorkingOffline.SetToolTip(lblOffline, isScDistributed ? GUIStrings.WORK_OFFLINE_DISTRIBUTED_TOOLTIP : GUIStrings.WORK_OFFLINE_NONDISTRIBUTED_TOOLTIP);
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }

        void SetTypeImages()
        {
            repoItemTypes.SmallImages = UIHelper.Instance.GetTypesCollection();
            // Unlike the action editor, the enum items are copied out, cleared and re-added
            // through FormatTypesNames rather than edited in place.
            repoItemTypes.Items.AddEnum(typeof(SqlObjClass));
            var listItems = repoItemTypes.Items.ToArray();
            repoItemTypes.Items.Clear();
            repoItemTypes.Items.AddRange(ActionCenterEventHelper.FormatTypesNames(listItems));
        }

        void ShowCommentBlock()
        {
            // Drawing is suspended across the layout moves and resumed in finally, even if a step
            // throws.
            ControlsHelper.SuspendDrawing(this);

            try
            {
                pnlComment.Visible = true;
                txtComment.Text = string.Empty;
                // The merge tool moves down by the panel height and shrinks by the same amount, so
                // its bottom edge stays fixed. The conflict panel moves down by the same offset.
                MergeDiffTool.Top += pnlComment.Height;
                MergeDiffTool.Height -= pnlComment.Height;
                pnlConflict.Top += pnlComment.Height;
            }
            finally
            {
                ControlsHelper.ResumeDrawing(this);
            }
        }

        void SplitContainer1SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Keeps the splitter at half the container height. For example, a height of 601
                // gives position 300 by integer division.
                splitContainer1.SplitterPosition = splitContainer1.Height / 2;
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }

        void ToolTipControllerGetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            try
            {
                // A tooltip already supplied by another handler is left alone, and only the
                // differences grid is handled.
                if (e.Info != null)
                {
                    return;
                }

                if (e.SelectedControl != gridDifferences)
                {
                    return;
                }

                ToolTipControlInfo info = null;

                var view = gridDifferences.GetViewAt(e.ControlMousePosition) as GridView;

                if (view == null)
                {
                    return;
                }

                var hitInfo = view.CalcHitInfo(e.ControlMousePosition);
                // Applies only to a data cell in the column whose caption equals the localized
                // action caption.
                if (hitInfo.HitTest == GridHitTest.RowCell && hitInfo.Column.Caption == GUIStrings.GRIDCONTROL_COLUMN_ACTION)
                {
                    var value = view.GetRowCellValue(hitInfo.VisibleIndex, hitInfo.Column);
                    if (value == null)
                    {
                        return;
                    }
                    var toolTipText = string.Empty;

                    // An action value outside these four still produces a tooltip, with empty
                    // text.
                    if ((ActionType)value == ActionType.CommitBoth)
                    {
                        toolTipText = GUIStrings.TOOLTIP_COMMIT_BOTH;
                    }
                    else if ((ActionType)value == ActionType.CommitToDatabase)
                    {
                        toolTipText = GUIStrings.TOOLTIP_COMMIT_TO_DATABASE;
                    }
                    else if ((ActionType)value == ActionType.CommitToSourceControl)
                    {
                        toolTipText = GUIStrings.TOOLTIP_COMMIT_TO_SOURCE_CONTROL;
                    }
                    else if ((ActionType)value == ActionType.PendingResolution)
                    {
                        toolTipText = GUIStrings.TOOLTIP_PENDING_RESOLUTION;
                    }

                    // The cell value is passed as the tooltip's identifying object, so the tooltip
                    // updates when the hovered action value changes.
                    info = new ToolTipControlInfo(value, toolTipText);
                }

                if (info != null)
                {
                    e.Info = info;
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }

        void TxtCommentTextChanged(object sender, EventArgs e)
        {
            // Without link info there is no source control connection to query, so nothing
            // happens.
            if (LinkDatabaseInfo == null)
            {
                return;
            }

            var sci = LinkDatabaseInfo.SourceControlConnectionInfo;
            // The custom highlighter is installed only when the driver reports work-item
            // association support and the check-in policy is on. It is replaced with a new
            // instance on every text change.
            if (SourceControlDriver.Driver(sci).InvokeSafe(sc => sc.SupportWorkItemAssociation()) && sci.CheckInPolicy)
            {
                txtComment.ReplaceService<DevExpress.XtraRichEdit.Services.ISyntaxHighlightService>(new CustomSyntaxHighlightService(txtComment.Document, m_textColor));
            }
        }

        void UncheckAllRowsDifferencesForCommit(object sender, EventArgs e)
        {
            try
            {
                // After the rows change, the apply arrow, the button and comment state, and the
                // selection are refreshed in this order.
                CheckObjects(true, false);
                ApplyButtonActionArrowChange();
                EnableButtonsAndComment();
                gridViewDifferences.ClearSelection();
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }

        void UncheckSelectedRowDifferencesForCommit(object sender, EventArgs e)
        {
            // CheckedForProcessing is set directly on the row objects, bypassing the grid's cell
            // editing. RefreshData at the end makes the grid redraw the new values.
            foreach (var rowHandle in gridViewDifferences.GetSelectedRows())
            {
                ((ActionCenterObject)gridViewDifferences.GetRow(rowHandle)).CheckedForProcessing = false;
            }
            ApplyButtonActionArrowChange();
            EnableButtonsAndComment();
            // The count label is built from the total row count and the number of objects still
            // checked after the unchecking above.
            lblChangesCount.Text = ActionCenterEventHelper.CountChanges(gridViewDifferences.RowCount, CheckedObjectsForActionCenter.Count());
            gridViewDifferences.RefreshData();
        }
    }
}
