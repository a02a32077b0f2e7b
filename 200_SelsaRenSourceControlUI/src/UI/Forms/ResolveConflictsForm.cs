/*
 * Shows a list of conflicting objects in a grid, displays the focused object's two scripts in the
 * merge/diff control, and lets the user resolve each conflict by keeping one side or by merging.
 * Callers bind a list with FillConflictPageDataSource, usually after PrepareControlForLoadingData,
 * and set DefaultTool and ShowDiffAs before the user confirms anything. Focusing a row stores its
 * object in m_rco and raises GridExDifferencesSelection, so subscribers can respond, for example
 * by calling SetHeaders and SetTextToCompare. Confirm writes a new Status, and for merges a
 * ResolveScript, into m_rco and back into the grid cell. Finish raises CommitMerge only when no
 * row is still a Conflict. Cancel either raises CancelMerge or resets every row, and the merge
 * panel visibility flag in Configuration.INSTANCE is shared with the merge control.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common;
using SelsaRen.Common.MergeDiff.Configuration;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.Core.Serializer;
using SelsaRen.SourceControlTool.PM.DescriptorManager;
using SelsaRen.SourceControlUI.UI.Controls;
using SelsaRen.SourceControlTool;
using DevExpress.Data;

namespace SelsaRen.SourceControlUI.UI.Forms
{
    /// <summary>
    /// Resolve conflicts form
    /// </summary>
    public partial class ResolveConflictsForm : XtraForm
    {
        /// <summary>
        /// Sits between the list and the grid; the DataSource property casts its DataSource back to
        /// List&lt;ResolveConflictObject&gt;, so anything else assigned here makes that cast throw.
        /// </summary>
        private readonly BindingSource m_bindingSource = new BindingSource();        
        /// <summary>
        /// These two names are grid field names and must match the FieldName values the designer
        /// gives the status and type columns.
        /// </summary>
        private const string STATUS_COL = "Status";
        private const string OBJECT_TYPE = "ObjectType";        
        
        /// <summary>
        /// Conflict object of the focused row, set by GridViewDifferencesFocusedRowChanged; the
        /// Confirm paths change its Status and ResolveScript in place before copying Status into
        /// the grid cell.
        /// </summary>
        private ResolveConflictObject m_rco;
        /// <summary>
        /// Built lazily by GetStatusImageCollection and then reused, so the images are created only
        /// once per form.
        /// </summary>
        private ImageCollection m_statusImageCollection;
        /// <summary>
        /// Captions last passed to SetHeaders; in this class they are only forwarded to the merge
        /// control's SetCaption.
        /// </summary>
        private string m_dbHeader;
        private string m_scHeader;

        #region delegates

        ///Commit
        public delegate void UndoButtonCLickedHandler(object sender, object e);

        ///Commit
        public delegate void CommitButtonCLickedHandler(object dmi);

        /// <summary>
        /// Grid Ex event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="cpo"></param>
        /// <param name="dmi"></param>
        public delegate void GridExDifferencesSelectionChangedHandler(object sender, ResolveConflictObject cpo, object dmi);

        /// <summary>
        /// Signature of ResolveConflictSizeChange, which carries no arguments; subscribers read the
        /// form's size themselves.
        /// </summary>
        public delegate void ResolveConflictSizeChangeHandler();

        /// <summary>
        /// Signature of CancelMerge.
        /// </summary>
        public delegate void CancelMergeHandler();

        /// <summary>
        /// Signature of CommitMerge; the list it receives is the bound list itself, including any
        /// ResolveScript values the user has set.
        /// </summary>
        public delegate void CommitMergeHandler(object sender, List<ResolveConflictObject> conflicts);
        #endregion

        #region events
        /// <summary>
        /// CommitButtonCLickedEvent event
        /// </summary>
        public event CommitButtonCLickedHandler CommitButtonClicked;
        /// <summary>
        /// GridExDifferences event
        /// </summary>
        public event GridExDifferencesSelectionChangedHandler GridExDifferencesSelection;

        /// <summary>
        /// Raised from ChangeSize on every Resize once either dimension drops below the threshold,
        /// after PrepareControlForLoadingData has attached the handler.
        /// </summary>
        public event ResolveConflictSizeChangeHandler ResolveConflictSizeChange;

        /// <summary>
        /// Raised by Cancel only when no row has been resolved yet; the form then sets DialogResult
        /// to Cancel.
        /// </summary>
        public event CancelMergeHandler CancelMerge;

        /// <summary>
        /// Raised by Finish only when no row still has the Conflict status.
        /// </summary>
        public event CommitMergeHandler CommitMerge;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ResolveConflictsForm"/> class.
        /// </summary>
        public ResolveConflictsForm()
        {
            // The constructor finishes the designer setup: it gives the solution combo its tooltip
            // and adjusts the merge control's borders and separator.
            LogHelper.LogInformation("ResolveConflictsForm started;");
            InitializeComponent();
            toolTipMerge.SetToolTip(cmbConflict, ResourceHelper.SolutionForConflict);
            m_mergeDiffTool.RemoveBordersFromNextPrev();
            m_mergeDiffTool.ShowSeparator(true);

            // Wired in code rather than in the designer; the handler keeps rows whose Status shows
            // as Deleted out of the checkbox selection.
            gridViewDifferences.SelectionChanged += GridViewDifferencesSelectionChanged;
            LogHelper.LogInformation("ResolveConflictsForm finished;");
        }

        /// <summary>
        /// Load differences in differences pane
        /// </summary>
        /// <param name="sourceScript">Source script</param>
        /// <param name="targetScript">Target script</param>
        /// <param name="type">Type of the object</param>
        /// <param name="useLineHighlighting">A boolean flag indicating whether to use line highlighting</param>
        public void SetTextToCompare(string sourceScript, string targetScript, SqlObjClass type = default(SqlObjClass), bool useLineHighlighting = false)
        {
            LogHelper.LogInformation("SetTextToCompare started;");
            try
            {
                // A differences-only view is requested only for tables and only when ShowDiffsOnly
                // is set; every other type gets the full comparison.
                bool diffOnly = ShowDiffsOnly && type==SqlObjClass.Table;

                LogHelper.LogInformation("SetTextToCompare call CompareScripts;");
                // Any failure in the comparison is logged and swallowed, so the panes keep
                // whatever they showed before.
                m_mergeDiffTool.CompareScripts(sourceScript, targetScript, diffOnly, useLineHighlighting);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in ResolveConflicts::SetTextToCompare {0}", ex);
            }            
            LogHelper.LogInformation("SetTextToCompare finished;");
        }

        /// <summary>
        /// Fill conflicts page datasource
        /// </summary>
        /// <param name="dataSource">Data source</param>
        public void FillConflictPageDataSource(List<ResolveConflictObject> dataSource)
        {
            try
            {
                //Reset the datasource completely so it can recalculate the datetimes
                m_bindingSource.DataSource = null;
                // Cancel passes the same list instance back in, so both bindings are cleared first
                // to force the grid to rebind.
                gridDifferences.DataSource = null;
                
                // The focus handler is detached while the grid rebinds and reattached afterwards,
                // so it does not run against a partly bound view; MoveFirst below can then raise
                // it normally.
                gridViewDifferences.FocusedRowChanged -= GridViewDifferencesFocusedRowChanged;
                m_bindingSource.DataSource = dataSource;
                gridDifferences.DataSource = m_bindingSource;
                gridViewDifferences.FocusedRowChanged += GridViewDifferencesFocusedRowChanged;

                //fill combobox first time
                if (repoItemStatus.Items.Count == 0)
                {
                    // The enum items, images and formatted descriptions are added only while the
                    // editor is still empty, so later refills do not duplicate them.
                    repoItemStatus.Items.AddEnum(typeof(DedicatedModelConflictActionType));
                    repoItemStatus.SmallImages = GetStatusImageCollection();
                    FormatActionNames();
                }
                if (repoItemTypes.Items.Count == 0)
                {
                    repoItemTypes.Items.AddEnum(typeof(SqlObjClass));
                    repoItemTypes.SmallImages = UIHelper.Instance.GetTypeImageCollection();
                    FormatTypesNames();
                }

                // Rows are grouped visually by object type through an ascending sort on the
                // ObjectType field; column widths are then fitted to the new data.
                gridViewDifferences.Columns[OBJECT_TYPE].SortOrder = ColumnSortOrder.Ascending;
                gridViewDifferences.BestFitColumns();
                gridDifferences.Refresh();
                //Select first row
                gridViewDifferences.MoveFirst();
                //Refresh Tooltip
                RefreshToolTip();
                //Count changes
                CountChanges();
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in ResolveConflicts::FillCommitPageDataSource {0}", ex);
            }
        }

        /// <summary>
        /// Sets headers
        /// </summary>
        /// <param name="dbHeader"></param>
        /// <param name="scHeader"></param>
        public void SetHeaders(string dbHeader, string scHeader)
        {
            LogHelper.LogInformation("SetHeaders started;");
            try
            {
                // The captions are kept in fields and then pushed to the merge control; a failure
                // is logged and not rethrown.
                m_dbHeader = dbHeader;
                m_scHeader = scHeader;
                LogHelper.LogInformation("SetHeaders call SetCaption;");
                m_mergeDiffTool.SetCaption(m_dbHeader, m_scHeader);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in ResolveConflicts::SetHeaders {0}", ex);
            }
            LogHelper.LogInformation("SetHeaders finished;");
        }

        /// <summary>
        /// Hide conflict controls
        /// </summary>
        public void HideConflictControls()
        {
            LogHelper.LogInformation("HideConflictControls started;");
            // Restores the neutral panel colour that the focus handler replaces with a highlight
            // for conflict rows.
            pnlConflict.BackColor = Color.Transparent;
            cmbConflict.Visible = false;
            btnResolve.Visible = false;
            LogHelper.LogInformation("HideConflictControls finished;");
        }

        /// <summary>
        /// Change m_rco data
        /// </summary>
        public void ChangeObjectDataAfterMerge()
        {
            // Copies the new Status from m_rco into the focused row's Status cell, so the grid
            // shows the new status icon.
            SetCellValue(GetGridCurrentRow(), STATUS_COL, m_rco.Status);
            gridDifferences.Refresh();
            // Reruns the focus logic with null arguments so the panes and controls follow the new
            // status; the selection event is then raised with a null sender.
            GridViewDifferencesFocusedRowChanged(null, null);
            HideConflictControls();
            RefreshToolTip();
        }

        /// <summary>
        /// Prepare splitter and grid before loading data
        /// </summary>
        public void PrepareControlForLoadingData()
        {
            LogHelper.LogInformation("PrepareControlForLoadingData started;");
            // Prepares the form before data arrives: merge panel hidden, both panes enabled and
            // the grid unbound.
            Configuration.INSTANCE.IsMergePanelVisible = false;
            ManageMergeDiffWindows(true, true);
            gridDifferences.DataSource = null;

            // Removing before adding keeps exactly one Resize subscription, however many times
            // this method is called.
            Resize -= ResolveConflictsResize;
            Resize += ResolveConflictsResize;
            LogHelper.LogInformation("PrepareControlForLoadingData finished;");
        }

        /// <summary>
        /// Resolve conflicts window resize
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResolveConflictsResize(object sender, EventArgs e)
        {
            LogHelper.LogInformation("ResolveConflictsResize started;");
            ChangeSize();
            LogHelper.LogInformation("ResolveConflictsResize finished;");
        }

        /// <summary>
        /// Change to small size
        /// </summary>
        private void ChangeSize()
        {
            LogHelper.LogInformation("ChangeSize started;");
            // The thresholds are one more than the designer's 650 by 400 minimum, so a width of
            // 650 raises the event while 651 or more on both axes does not.
            if (Width < 651 || Height < 401)
            {
                ResolveConflictSizeChange?.Invoke();
            }
            LogHelper.LogInformation("ChangeSize finished;");
        }

        /// <summary>
        /// Count changes
        /// </summary>
        private void CountChanges()
        {
            LogHelper.LogInformation("CountChanges started;");
            // Counts rows still marked Conflict across the whole bound list, whatever the grid
            // filter shows, and gives 0 when nothing is bound; the result is formatted into
            // lblChanges.
            int changes = DataSource == null ? 0 : DataSource.Where(c => c.Status == DedicatedModelConflictActionType.Conflict).Count();
            lblChanges.Text = String.Format(ResourceHelper.MergeChangesCount, changes);
            LogHelper.LogInformation("CountChanges finished;");
        }

        /// <summary>
        /// Commit invoke
        /// </summary>
        private void CommitInvoke()
        {
            LogHelper.LogInformation("CommitInvoke started;");
            // Passes Dmi to subscribers of CommitButtonClicked; nothing happens when there are
            // none.
            CommitButtonClicked?.Invoke(Dmi);
            LogHelper.LogInformation("CommitInvoke finished;");
        }

        /// <summary>
        /// Format type names for grid display
        /// </summary>
        private void FormatTypesNames()
        {
            try
            {
                // Each type description produced by AddEnum is replaced with UIHelper's display
                // form; any failure is logged and the remaining names are left unchanged.
                foreach (ImageComboBoxItem s in repoItemTypes.Items)
                {
                    s.Description = UIHelper.Instance.FormatTypeName(s.Description);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in ActionCenter::SetObjectIcons {0}", ex);

            }
        }


        /// <summary>
        /// Format status names
        /// </summary>
        private void FormatActionNames()
        {
            try
            {
                foreach (ImageComboBoxItem s in repoItemStatus.Items)
                {
                    // Status descriptions get the enum name split into words, as StringWithSpaces
                    // shows.
                    s.Description = StringWithSpaces(s.Description);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in ActionCenter::SetObjectIcons {0}", ex);
            }
        }

        /// <summary>
        /// Create grid status image collection
        /// </summary>
        private ImageCollection GetStatusImageCollection()
        {
            try
            {
                // Returns the cached collection when one exists; if building it fails, the method
                // logs the error and returns null, leaving the status cells without images.
                if (m_statusImageCollection != null)
                {
                    return m_statusImageCollection;
                }

                var statusImageCollection = new ImageCollection();

                // Adds one image per enum value, in the order Enum.GetValues returns them, which
                // is ascending by value.
                foreach (var action in Enum.GetValues(typeof(DedicatedModelConflictActionType)))
                {
                    statusImageCollection.AddImage(GetActionImageIndex((DedicatedModelConflictActionType)action));
                }

                return m_statusImageCollection = statusImageCollection;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in GetActionImageCollection: ", ex);
            }

            return null;
        }

        /// <summary>
        /// Get action image index
        /// </summary>
        /// <param name="type">Action type</param>
        /// <returns></returns>
        private Image GetActionImageIndex(DedicatedModelConflictActionType type)
        {
            // Only Conflict gets the conflict image; every resolved status shares the check image.
            return type != DedicatedModelConflictActionType.Conflict
                        ? ResourceHelper.CheckSelectedImg
                        : ResourceHelper.Conflict;
        }

        /// <summary>
        /// Adds spaces to strings
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private string StringWithSpaces(string input)
        {
            LogHelper.LogInformation("StringWithSpaces started;");
            // Inserts a space at each lower-to-upper case boundary, lowercases everything, then
            // capitalises the first letter; for example "TakeSource" becomes "Take Source", then
            // "take source", then "Take source". A run of capitals such as "ABc" is not split.
            string result = System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(input, "([a-z])([A-Z])", "$1 $2").ToLower(), "^[a-z]", m => m.Value.ToUpper());
            LogHelper.LogInformation("StringWithSpaces finished;");
            return result;
        }

        private void ManageMergeDiffWindows(bool isLocal, bool isRemote)
        {
            LogHelper.LogInformation("ManageMergeDiffWindows started;");
            // Compares the panes' current Enabled state with the requested one, so the panes are
            // repainted only when that state actually changes.
            var isChanged = MergeDiffTool.MergedSessionUI1.TextDifferenceUI.LeftScintilla.Enabled != isLocal
                || MergeDiffTool.MergedSessionUI1.TextDifferenceUI.RightScintilla.Enabled != isRemote;

            // Every call hides the merge panel, so a caller that wants it visible must set the
            // flag again after calling this, as the merge option does.
            Configuration.INSTANCE.IsMergePanelVisible = false;
            MergeDiffTool.MergedSessionUI1.TextDifferenceUI.LeftScintilla.Enabled = isLocal;
            MergeDiffTool.MergedSessionUI1.TextDifferenceUI.RightScintilla.Enabled = isRemote;

            if (isChanged)
            {
                MergeDiffTool.MergedSessionUI1.TextDifferenceUI.LeftScintilla.Invalidate();
                MergeDiffTool.MergedSessionUI1.TextDifferenceUI.RightScintilla.Invalidate();
            }
            LogHelper.LogInformation("ManageMergeDiffWindows finished;");
        }

        /// <summary>
        /// Resolve conflict with the merged script
        /// </summary>
        private void ResolveConflict(string resolvedScript)
        {
            LogHelper.LogInformation("ResolveConflict started;");
            // A null or empty merged script leaves m_rco and the grid unchanged, so the row stays
            // in conflict.
            if (!string.IsNullOrEmpty(resolvedScript))
            {
                Configuration.INSTANCE.IsMergePanelVisible = false;
                // The merged text is stored on the object and its status becomes Merged before the
                // change is copied into the grid.
                m_rco.ResolveScript = resolvedScript;
                m_rco.Status = DedicatedModelConflictActionType.Merged;
                ChangeObjectDataAfterMerge();
            }
            LogHelper.LogInformation("ResolveConflict finished;");
        }

        /// <summary>
        /// Refresh tooltip
        /// </summary>
        private void RefreshToolTip()
        {
        }

        /// <summary>
        /// Apply proper count
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridExDifferencesFilterApplied(object sender, EventArgs e)
        {
            LogHelper.LogInformation("GridExDifferencesFilterApplied started;");
            // Recounts after the user changes a column filter.
            CountChanges();
            LogHelper.LogInformation("GridExDifferencesFilterApplied finished;");
        }       

        /// <summary>
        /// Unselect deleted rows
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridViewDifferencesSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LogHelper.LogInformation("GridExDifferencesColumnHeaderClick started;");
            try
            {
                // Compares the Status cell's display text, not its raw value, with the name of
                // ChangeType.Deleted, and removes any match from the selection.
                foreach (int r in gridViewDifferences.GetSelectedRows())
                {
                    if (GetCellText(r, STATUS_COL) == ChangeType.Deleted.ToString())
                    {
                        // Each unselect is wrapped in BeginUpdate and EndUpdate so the view
                        // repaints once per row.
                        gridViewDifferences.BeginUpdate();
                        gridViewDifferences.UnselectRow(r);
                        gridViewDifferences.EndUpdate();
                    }
                }
                CountChanges();
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in ResolveConflicts::GridExDifferencesColumnHeaderClick {0}", ex);
            }
            LogHelper.LogInformation("GridExDifferencesColumnHeaderClick finished;");
        }

        /// <summary>
        /// Handles the Confirm button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnConfirmClick(object sender, EventArgs e)
        {
            LogHelper.LogInformation("BtnConfirmClick started;");
            try
            {
                // The indexes follow the designer's item order: 0 is KEEP_LOCAL, which sets
                // TakeSource; 1 is TAKE_FROM_REPOSITORY, which sets KeepTarget; 2 is MERGE. An
                // index of -1, when nothing is chosen, matches no case and only recounts.
                switch (cmbConflict.SelectedIndex)
                {
                    case 0:
                        ChooseObjectFrom(true);
                        break;
                    case 1:
                        ChooseObjectFrom(false);
                        break;
                    case 2://Open merge
                        // The exact string "Built-in" selects the integrated merge editor; any
                        // other DefaultTool value is passed as a tool name to MergeScripts.
                        if (DefaultTool == "Built-in")
                        {
                            // The editor's text is accepted, with a trailing newline added, only
                            // once no unresolved conflict blocks remain in it.
                            if (!MergeDiffTool.MergedSessionUI1.MergedTextUI.UnresolvedConflictsExist)
                            {
                                string merged = MergeDiffTool.MergedSessionUI1.MergedTextUI.TextViewer.TextContent + Environment.NewLine;
                                ResolveConflict(merged);
                                break;
                            }
                            MetroMessageSC.Message(
                               ResourceHelper.ConflictsLeft,
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Asterisk);
                            // Returning here skips the recount because nothing changed, and leaves
                            // the row in conflict.
                            return;
                        }
                        // The external tool's result goes through ResolveConflict, so an empty
                        // result leaves the row unresolved.
                        ResolveConflict(MergeDiffTool.MergeScripts(DefaultTool));
                        break;
                }
                CountChanges();
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in ResolveConflicts::BtnConfirmClick {0}", ex);
            }
            LogHelper.LogInformation("BtnConfirmClick finished;");
        }

        /// <summary>
        /// Choose left or right object
        /// </summary>
        /// <param name="isLocal">Local</param>
        private void ChooseObjectFrom(bool isLocal)
        {
            LogHelper.LogInformation("ChooseObjectFrom started;");
            if (isLocal)
            {
                // The two choices only set a status; ResolveScript is left as it was.
                m_rco.Status = DedicatedModelConflictActionType.TakeSource;
            }
            else
            {
                m_rco.Status = DedicatedModelConflictActionType.KeepTarget;
            }
            // Both panes are re-enabled before the status is written back and the focus logic
            // reruns.
            ManageMergeDiffWindows(true, true);
            ChangeObjectDataAfterMerge();

            LogHelper.LogInformation("ChooseObjectFrom finished;");
        }

        /// <summary>
        /// Get current row number
        /// </summary>
        /// <returns></returns>
        private int GetGridCurrentRow()
        {
            // Maps the focused row object back to a row handle; callers treat a negative handle as
            // no row.
            ResolveConflictObject rowObject = gridViewDifferences.GetFocusedRow() as ResolveConflictObject;
            
            return gridViewDifferences.DataController.FindRowByRowValue(rowObject, -1);
        }

        /// <summary>
        /// Get cell text
        /// </summary>
        /// <param name="rowHandle">Row</param>
        /// <param name="column">Column</param>
        /// <returns></returns>
        private string GetCellText(int rowHandle, string column)
        {
            // Returns the text shown in the cell, which is produced by the column's editor rather
            // than taken from the raw value.
            return this.gridViewDifferences.GetRowCellDisplayText(rowHandle, column);
        }

        /// <summary>
        /// Set cell value
        /// </summary>
        /// <param name="rowHandle">Row</param>
        /// <param name="column">Column</param>
        /// <param name="value">Value</param>
        private void SetCellValue(int rowHandle, string column, object value)
        {
            // Writes through the view, so the change goes to the bound object and the grid
            // updates.
            gridViewDifferences.SetRowCellValue(rowHandle, column, value);
        }

        /// <summary>
        /// Apply changes on enter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ApplyChangesOnEnter(object sender, KeyEventArgs e)
        {
            LogHelper.LogInformation("ApplyChangesOnEnter started;");
        }
        
        /// <summary>
        /// Set appropriate pane fo selected option
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmbConflictSelectedItemChanged(object sender, EventArgs e)
        {
            LogHelper.LogInformation("CmbConflictSelectedItemChanged started;");
            // Index 0 enables only the left pane and index 1 only the right, while the merge
            // option enables both. The default case, also reached when the focus handler resets
            // the index to -1, disables Confirm.
            switch (cmbConflict.SelectedIndex)
            {
                case 0:
                    ManageMergeDiffWindows(true, false);
                    btnResolve.Enabled = true;
                    break;
                case 1:
                    ManageMergeDiffWindows(false, true);
                    btnResolve.Enabled = true;
                    break;
                case 2:
                    ManageMergeDiffWindows(true, true);
                    // For the integrated editor, block mode follows whether ShowDiffAs is exactly
                    // "Blocks". The merge panel flag is set after ManageMergeDiffWindows because
                    // that call clears it.
                    if (DefaultTool == "Built-in")
                    {
                        //set default setting to built-in tool according to options 
                        if (ShowDiffAs == "Blocks")
                        {
                            Configuration.INSTANCE.UseBlocks = true;
                        }
                        else
                        { Configuration.INSTANCE.UseBlocks = false; }
                        Configuration.INSTANCE.IsMergePanelVisible = true;
                    }
                    btnResolve.Enabled = true;
                    break;
                default:
                    btnResolve.Enabled = false;
                    break;
            }
            LogHelper.LogInformation("CmbConflictSelectedItemChanged finished;");
        }

        /// <summary>
        /// Load object data and fill with data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridViewDifferencesFocusedRowChanged(object sender, EventArgs e)
        {
            try
            {
                // With more than one row checked, the conflict controls are hidden, the default
                // captions restored and both panes emptied, while m_rco keeps the previous object.
                if (gridViewDifferences.SelectedRowsCount > 1)
                {
                    HideConflictControls();
                    SetHeaders(ResourceHelper.Local, ResourceHelper.Repository);
                    SetTextToCompare(string.Empty, string.Empty, 0, false);
                    return;
                }
                int row = GetGridCurrentRow();
                if (row >= 0)
                {
                    // Setting the index to -1 fires the combo's change handler, which disables
                    // Confirm until the user picks a solution.
                    cmbConflict.SelectedIndex = -1;
                    cmbConflict.Text = ResourceHelper.ChooseSolution;
                    cmbConflict.ForeColor = Color.Gray;
                    //If conflict show conmbobx and set color
                    m_rco = (ResolveConflictObject)gridViewDifferences.GetRow(row);

                    // Only rows still in Conflict get the highlighted panel, with alpha 200, and
                    // the solution controls.
                    if (m_rco != null && m_rco.Status == DedicatedModelConflictActionType.Conflict)
                    {
                        pnlConflict.BackColor = Color.FromArgb(200, 239, 217, 72);
                        cmbConflict.Visible = true;
                        btnResolve.Visible = true;
                    }
                    else
                    {
                        HideConflictControls();
                    }

                    m_rco = (ResolveConflictObject)gridViewDifferences.GetRow(row);

                    //Show local, remote or none pane
                    if (m_rco != null)
                    {
                        // KeepTarget leaves only the left pane enabled, TakeSource and Merged only
                        // the right, and any other status keeps both panes enabled.
                        switch (m_rco.Status)
                        {
                            case DedicatedModelConflictActionType.KeepTarget:
                                ManageMergeDiffWindows(true, false);
                                break;
                            case DedicatedModelConflictActionType.TakeSource:
                                ManageMergeDiffWindows(false, true);
                                break;
                            case DedicatedModelConflictActionType.Merged:
                                ManageMergeDiffWindows(false, true);
                                break;
                            default:
                                ManageMergeDiffWindows(true, true);
                                break;
                        }
                    }
                    else
                    {
                        ManageMergeDiffWindows(true, true);
                    }

                    // Lets subscribers react to the newly focused object; sender is null when the
                    // call comes from ChangeObjectDataAfterMerge.
                    GridExDifferencesSelection?.Invoke(sender, m_rco, Dmi);

                    // Focus goes back to the grid so keyboard navigation continues there after the
                    // combo and panes change.
                    gridDifferences.Focus();
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in ResolveConflicts::GridExDifferencesSelectionChanged {0}", ex);
            }
        }

        /// <summary>
        /// Handles the Finish button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnFinishMergeClick(object sender, EventArgs e)
        {
            LogHelper.LogInformation("btnFinishMerge_Click started;");
            // An empty list passes this check, so CommitMerge fires with no rows; if any row is
            // still in Conflict, the user gets a message instead.
            if (DataSource.All(c => c.Status != DedicatedModelConflictActionType.Conflict))
            {
                if (CommitMerge != null)
                {
                    CommitMerge.Invoke(this, DataSource);
                }
            }
            else
            {
                SelsaRen.Common.SourceControl.UI.MetroMessageSC.Message(
                   ResourceHelper.MergeNotAllResolved,
                   MessageBoxButtons.OK,
                   MessageBoxIcon.Asterisk);
            }
            LogHelper.LogInformation("btnFinishMerge_Click finished;");
        }

        /// <summary>
        /// Handles the Cancel button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancleMergeClick(object sender, EventArgs e)
        {
            LogHelper.LogInformation("btnCancleMerge_Click started;");
            // Cancel works in two steps. If at least one row is resolved, the first click resets
            // every row to Conflict with an empty ResolveScript and rebinds; the next click, or a
            // click when nothing is bound, raises CancelMerge. For example, with two rows where
            // one is Merged, the first click resets and the second closes.
            if (DataSource == null || !DataSource.Any(c => c.Status != DedicatedModelConflictActionType.Conflict))
            {
                if (CancelMerge != null)
                {
                    CancelMerge();
                    // Setting DialogResult closes the form when it is shown modally; this only
                    // happens when a CancelMerge subscriber exists.
                    DialogResult = DialogResult.Cancel;
                }
            }
            else
            {
                foreach (var item in DataSource)
                {
                    item.Status = DedicatedModelConflictActionType.Conflict;
                    item.ResolveScript = string.Empty;
                }
                FillConflictPageDataSource(DataSource);
            }
            LogHelper.LogInformation("btnCancleMerge_Click finished;");

        }

        /// <summary>
        /// Gets binding data source for conflicts
        /// </summary>
        private List<ResolveConflictObject> DataSource
        {
            get
            {
                LogHelper.LogInformation("DataSource get;");
                // Returns null when the binding has no data, which CountChanges and Cancel check
                // for.
                var ds = ((List<ResolveConflictObject>)m_bindingSource.DataSource);
                if (ds != null)
                {
                    return ds;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets or sets selected conflict object
        /// </summary>
        public ResolveConflictObject Rco
        {
            // Gives outside code direct access to the focused conflict object that the Confirm
            // paths change.
            get { return m_rco; }
            set { m_rco = value; }
        }

        /// <summary>
        /// Gets or sets flag showing differences only
        /// </summary>
        public bool ShowDiffsOnly { private get; set; }

        /// <summary>
        /// DMI
        /// </summary>
        public object Dmi { get; set; }
        /// <summary>
        /// Code in this class reaches the merge control through this property rather than through
        /// the field.
        /// </summary>
        public MergeDiffTool MergeDiffTool { get { return m_mergeDiffTool; } set { m_mergeDiffTool = value; } }

        /// <summary>
        /// Compared with "Blocks" when the merge option is chosen.
        /// </summary>
        public string ShowDiffAs { private get; set; }        
        /// <summary>
        /// Compared with "Built-in", and otherwise passed to MergeScripts as the tool name.
        /// </summary>
        public string DefaultTool { private get; set; }
        public bool SplitBloks { private get; set; }

    }
}
