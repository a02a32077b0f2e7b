/*
 * Hosts a grid of conflicting objects next to a merge/diff viewer and lets the user settle each
 * conflict by keeping the local script, taking the repository script or merging the two, then
 * finish or cancel the whole merge. FillConflictPageDataSource binds a List<ResolveConflictObject>
 * through m_bindingSource. Each change of the focused row stores that row's object in m_rco, shows
 * or hides the resolve panel, enables the matching diff panes and raises
 * GridExDifferencesSelection. BtnConfirmClick then writes a new Status (and, for merges,
 * ResolveScript) onto m_rco and pushes it back into the grid. Finish raises CommitMerge only once
 * no row is left in Conflict; Cancel either raises CancelMerge or resets every row. Several steps
 * also toggle the shared Configuration.INSTANCE flags IsMergePanelVisible and UseBlocks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SelsaRen.Common.MergeDiff.Configuration;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Interfaces;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.Common.SourceControl.UI.Controls;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControlUI.API.Events;
using SelsaRen.SourceControlTool;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraWaitForm;
using ChangeType = SelsaRen.SourceControlTool.ChangeType;
using Control = System.Windows.Forms.Control;
using ProgressBar = System.Windows.Forms.ProgressBar;

namespace SelsaRen.SourceControlUI.UI.Controls
{
    /// <summary>
    /// UI Container for the UI part for reporting differences
    /// </summary>
    public class ConflictResolve : XtraUserControl
    {
        #region Enums

        /// <summary>
        /// DataGrid column representing object status
        /// </summary>
        const string STATUS_COL = "Status";
        /// <summary>
        /// Grid field name of the type column; FillConflictPageDataSource sorts on it and colType
        /// binds to it in InitializeComponent.
        /// </summary>
        const string OBJECT_TYPE = "ObjectType";

        #endregion

        #region Properties

        /// <summary>
        /// Represents the data when trying to resolve the conflict
        /// </summary>
        private ResolveConflictObject m_rco;

        /// <summary>
        /// The DB header text to display for differences
        /// </summary>
        private string m_dbHeader;

        /// <summary>
        /// The SC header text to display for differences
        /// </summary>
        private string m_scHeader;

        /// <summary>
        /// List of object metadata data used for the data source
        /// </summary>
        private readonly BindingSource m_bindingSource = new BindingSource();

        /// <summary>
        /// The main shell window used as owner of the messages
        /// </summary>
        private IWin32Window m_mainShellWnd;

        /// <summary>
        /// The cached collection of status images
        /// </summary>
        private ImageCollection m_statusImageCollection;

        /// <summary>
        /// A MergeDiffTool object instance
        /// </summary>
        private MergeDiffTool m_mergeDiffTool;

        /// <summary>
        /// Represents the data source when trying to resolve the conflicts
        /// </summary>
        private List<ResolveConflictObject> DataSource
        {
            // Yields null until a list has been bound, which is why CountChanges and the Finish
            // and Cancel handlers test it for null first.
            get { return (List<ResolveConflictObject>)m_bindingSource.DataSource; }
        }

        /// <summary>
        /// Used when resolving the conflict
        /// </summary>
        public ResolveConflictObject Rco
        {
            // Shares its field with the focus handler, which overwrites it on each focus change,
            // so a value set here is replaced as soon as the focused row changes.
            get { return m_rco; }
            set { m_rco = value; }
        }

        /// <summary>
        /// Gets or sets if just the diffs to be viewed
        /// </summary>
        public bool ShowDiffsOnly { private get; set; }

        /// <summary>
        /// Used to map dmi in commit page
        /// </summary>
        public object Dmi { get; set; }

        /// <summary>
        /// Gets or sets the diff tool object
        /// </summary>
        public MergeDiffTool MergeDiffTool
        {
            // Replacing the instance only changes which object the methods here call; the instance
            // created in InitializeComponent stays inside splitContainer1.
            get { return m_mergeDiffTool;}
            set { m_mergeDiffTool = value; }
        }

        /// <summary>
        /// Compared with "Blocks" when Merge is chosen, to set Configuration.INSTANCE.UseBlocks.
        /// </summary>
        public string ShowDiffAs { private get; set; }

        /// <summary>
        /// The value "Built-in" makes Confirm read the embedded merged text; any other value is
        /// passed to MergeDiffTool.MergeScripts as the tool to run.
        /// </summary>
        public string DefaultTool { private get; set; }

        public bool SplitBloks { private get; set; }
        #endregion

        #region Events


        public delegate void CommitButtonCLickedHandler(object dmi);
        /// <summary>
        /// Raised by CommitInvoke with the current Dmi value.
        /// </summary>
        public event CommitButtonCLickedHandler CommitButtonClicked;

        public delegate void UndoButtonCLickedHandler(object sender, object e);

        /// <summary>
        /// Signature for the event raised on each handled focus change; the object argument may be
        /// null when the focused row carries no object.
        /// </summary>
        public delegate void GridExDifferencesSelectionChangedHandler(ResolveConflictObject cpo, object dmi);

        public event GridExDifferencesSelectionChangedHandler GridExDifferencesSelection;

        public delegate void ResolveConflictSizeChangeHandler();
        /// <summary>
        /// Raised by ChangeSize on resize when the control falls below its size thresholds.
        /// </summary>
        public event ResolveConflictSizeChangeHandler ResolveConflictSizeChange;

        /// <summary>
        /// CancelMerge is raised only when no row has been resolved yet; CommitMerge carries the
        /// whole bound list once nothing is left in Conflict.
        /// </summary>
        public event CancelMergeHandler CancelMerge;

        public event CommitMergeHandler CommitMerge;

        public delegate void CancelMergeHandler();

        public delegate void CommitMergeHandler(List<ResolveConflictObject> conflicts);

        #endregion

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public ConflictResolve()
        {
            // Must run first, because it creates m_mergeDiffTool, which the next two calls use.
            InitializeComponent();
            toolTipMerge.SetToolTip(cmbConflict, ResourceHelper.SolutionForConflict);
            m_mergeDiffTool.RemoveBordersFromNextPrev();
            m_mergeDiffTool.ShowSeparator(true);
            // Only subscription for SelectionChanged; FocusedRowChanged is wired in
            // InitializeComponent and then rewired in FillConflictPageDataSource.
            gridViewDifferences.SelectionChanged += GridViewDifferencesSelectionChanged;
        }
        #region Public methods

        /// <summary>
        /// Set source and target script
        /// </summary>
        /// <param name="sourceScript">source script</param>
        /// <param name="targetScript">target script</param>
        /// <param name="type">Select Type of object which last diff is displayed</param>
        /// <param name="useLineHighlighting">Determines whether line compare should be performed in dedicated model</param>        
        public void SetTextToCompare(string sourceScript, string targetScript, SqlObjClass type = 0, bool useLineHighlighting = false)
        {
            try
            {
                // Only-diffs mode needs ShowDiffsOnly and at least one of the listed object flags
                // in type; with the default type 0 the mask gives 0, so whole scripts are
                // compared.
                var onlyDiffs = ShowDiffsOnly && ((type & (SqlObjClass.Function | SqlObjClass.View | SqlObjClass.Procedure | SqlObjClass.Trigger | SqlObjClass.DDLTrigger)) != 0) ? true : false;
                m_mergeDiffTool.CompareScripts(sourceScript, targetScript, onlyDiffs, useLineHighlighting);
            }
            catch (Exception ex)
            {                
                // Failures are logged and swallowed, so the viewer keeps whatever it showed
                // before.
                LogHelper.LogException("Error in ResolveConflicts::SetTextToCompare {0}", ex);
            }

        }

        /// <summary>
        /// Fills the commit page dataGridEx data source
        /// </summary>
        /// <param name="dataSource"></param>
        public void FillConflictPageDataSource(List<ResolveConflictObject> dataSource)
        {
            try
            {
                // Both sources are cleared before rebinding so the grid drops its old rows even
                // when the same list instance is bound again, as the Cancel handler does.
                m_bindingSource.DataSource = null;
                gridDifferences.DataSource = null;

                // Detached during rebinding so the focus moves caused by the new data don't update
                // m_rco or raise events; removing one subscription and adding one back keeps
                // exactly one handler attached after each fill.
                gridViewDifferences.FocusedRowChanged -= GridViewDifferencesFocusedRowChanged;

                m_bindingSource.DataSource = dataSource;
                gridDifferences.DataSource = m_bindingSource;

                gridViewDifferences.FocusedRowChanged += GridViewDifferencesFocusedRowChanged;

                // The repository items are filled only on the first load; the Count check stops
                // later fills from adding every enum value a second time.
                if (repoItemStatus.Items.Count == 0)
                {
                    repoItemStatus.Items.AddEnum(typeof(DedicatedModelConflictActionType));
                    // One image per status value, built and cached by GetStatusImageCollection.
                    repoItemStatus.SmallImages = GetStatusImageCollection();
                    // Runs after AddEnum because it rewrites the descriptions of the items just
                    // added.
                    FormatActionNames();

                }

                if (repoItemTypes.Items.Count == 0)
                {
                    repoItemTypes.Items.AddEnum(typeof(SqlObjClass));
                    repoItemTypes.SmallImages = UIHelper.Instance.GetTypeImageCollection();
                    FormatTypesNames();
                }

                // Rows are ordered by object type on each fill.
                gridViewDifferences.Columns[OBJECT_TYPE].SortOrder = ColumnSortOrder.Ascending;

                gridViewDifferences.BestFitColumns();
                gridDifferences.Refresh();

                // Focuses the first row; when focus actually moves, the reattached handler loads
                // that row's state.
                gridViewDifferences.MoveFirst();

                RefreshToolTip();
                // Updates the pending label with the number of rows still in Conflict.
                CountChanges();
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in ResolveConflicts::FillCommitPageDataSource {0}", ex);
            }
        }

        /// <summary>
        /// Sets the captions of the compared scripts
        /// </summary>
        public void SetHeaders(string dbHeader, string scHeader)
        {
            try
            {
                m_dbHeader = dbHeader;
                m_scHeader = scHeader;
                // The captions are kept in fields as well as passed to the viewer.
                m_mergeDiffTool.SetCaption(m_dbHeader, m_scHeader);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in ResolveConflicts::SetHeaders {0}", ex);
            }
        }

        /// <summary>
        /// Changes the visibility of the controls on Conflict panel 
        /// </summary>
        public void HideConflictControls()
        {
            // Clears the highlight colour set by the focus handler for conflict rows, along with
            // the resolve widgets.
            pnlConflict.BackColor = Color.Transparent;
            lblResolve.Visible = false;
            cmbConflict.Visible = false;
            btnResolve.Visible = false;
            lblConflictExplanation.Visible = false;
        }

        /// <summary>
        /// Changes the object status after resolving the conflict
        /// </summary>
        public void ChangeObjectDataAfterMerge()
        {   
            // Copies m_rco.Status into the focused row's Status cell so the grid shows the new
            // state; m_rco is normally the focused row's own object.
            SetCellValue(GetGridCurrentRow(), STATUS_COL, m_rco.Status);

            gridDifferences.Refresh();
            // Calls the focus handler directly, with null arguments it does not read, so the panel
            // and pane states are recomputed for the new status without a focus change.
            GridViewDifferencesFocusedRowChanged(null, null);
            HideConflictControls();
            RefreshToolTip();
        }

        /// <summary>
        /// Gets the current row from commit page grid
        /// </summary>
        /// <returns>The current row</returns>
        private int GetGridCurrentRow()
        {
            // Maps the focused row object back to its row handle; when no row is focused the
            // handle is negative, which the focus handler tests with >= 0.
            ResolveConflictObject cpo = gridViewDifferences.GetFocusedRow() as ResolveConflictObject;
            return gridViewDifferences.DataController.FindRowByRowValue(cpo, -1);
        }

        /// <summary>
        /// Returns cell text for row and column 
        /// </summary>
        /// <param name="rowHandle">The row for which cell needs to be returned</param>
        /// <param name="column">The column for which cell needs to be returned</param>
        /// <returns>
        /// Cell text for row and column 
        /// </returns>
        private string GetCellText(int rowHandle, string column)
        {
            // Returns the formatted display text, so callers compare against what the status
            // editor shows rather than the raw enum value.
            return gridViewDifferences.GetRowCellDisplayText(rowHandle, column);
        }

        /// <summary>
        /// Sets cell value for row and column 
        /// </summary>
        /// <param name="rowHandle">The row for which cell needs to be set</param>
        /// <param name="column">The column for which cell needs to be set</param>
        private void SetCellValue(int rowHandle, string column, object value)
        {
            gridViewDifferences.SetRowCellValue(rowHandle, column, value);
        }

        /// <summary>
        /// Prepares the control for loading the data.
        /// </summary>
        public void PrepareControlForLoadingData(IWin32Window mainShellWindow)
        {
            // Resets the merge panel flag and enables both diff panes before new data arrives; the
            // grid is unbound until FillConflictPageDataSource runs.
            Configuration.INSTANCE.IsMergePanelVisible = false;
            ManageMergeDiffWindows(true, true);
            m_mainShellWnd = mainShellWindow;
            gridDifferences.DataSource = null;
            pnlLoading.Visible = false;
            // Maximum and value are both reset to 0; SetProgressBarMaximum sets the real range
            // later.
            uiProgressBar.Properties.Maximum = 0;
            uiProgressBar.EditValue = 0;

            // Removing the handler before adding it keeps a single Resize subscription however
            // often this method is called.
            this.Resize -= ResolveConflictsResize;
            this.Resize += ResolveConflictsResize;
        }

        private void ResolveConflictsResize(object sender, EventArgs e)
        {
            ChangeSize();
        }

        /// <summary>
        /// Hides the loading panel.
        /// </summary>
        public void HideTheLoadingBar()
        {
            if (pnlLoading.InvokeRequired)
            {
                // BeginInvoke queues the change on the UI thread and returns at once, unlike the
                // Invoke used by the two setters below.
                BeginInvoke(new Action(() =>
                    {
                        pnlLoading.Visible = false;                       
                    }));
            }
            else
            {
                pnlLoading.Visible = false;                
            }            
        }

        /// <summary>
        /// Sets the loading message.
        /// </summary>
        /// <param name="loadingMessage">The loading message.</param>
        public void SetLoadingMessage(string loadingMessage)
        {
            if (lblMessage.InvokeRequired)
            {                
                // Invoke blocks the calling thread until the UI thread has run the recursive call,
                // which then takes the else branch.
                Invoke(new Action(() =>
                {
                    SetLoadingMessage(loadingMessage);
                }));
            }
            else
            {
                lblMessage.Text = loadingMessage;
            }
        }

        /// <summary>
        /// Set maximum of progress bar which is loaded on window
        /// </summary>       
        public void SetProgressBarMaximum(int max)
        {
            if (uiProgressBar.InvokeRequired)
            {
                // Same marshalling as SetLoadingMessage: the recursive call runs on the UI thread
                // and sets the value directly.
                Invoke(new Action(() =>
                {
                    SetProgressBarMaximum(max);
                }));
            }
            else
            {
                uiProgressBar.Properties.Maximum = max;
            }
        }
        #endregion 

        /// <summary>
        /// Raises event ResolveConflictSizeChange if current control size is too small
        /// </summary>
        private void ChangeSize()
        {
            // The event fires when the width is 650 or less or the height is 400 or less; since
            // MinimumSize is 650 by 400, a control at its minimum size fires it, for example at
            // 650 by 500.
            if (Width < 651 || Height < 401)
            {
                ResolveConflictSizeChange?.Invoke();
            }
        }

        /// <summary>
        /// Count changed objects
        /// </summary>        
        private void CountChanges()
        {          
            // Counts over the whole bound list, not only the filtered rows, and gives 0 when
            // nothing is bound.
            int count = DataSource?.Where(c => c.Status == DedicatedModelConflictActionType.Conflict).Count() ?? 0;

            lblChangesCount.Text = string.Format(ResourceHelper.MergePendingCount, count);            
        }

        /// <summary>
        /// Event handler for commit button
        /// </summary>
        private void CommitInvoke()
        {
            // Passes Dmi, the value the host set, to any subscriber.
            CommitButtonClicked?.Invoke(Dmi);
        }

        /// <summary>
        /// Formats the type names.
        /// </summary>
        private void FormatTypesNames()
        {
            try
            {
                foreach (ImageComboBoxItem item in repoItemTypes.Items)
                {
                    // Each type description produced by AddEnum is replaced with its formatted
                    // form.
                    item.Description = UIHelper.Instance.FormatTypeName(item.Description);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in ActionCenter::SetObjectIcons {0}", ex);
            }
        }

        /// <summary>
        /// Formats the actions names.
        /// </summary>
        private void FormatActionNames()
        {
            try
            {
                foreach (ImageComboBoxItem item in repoItemStatus.Items)
                {
                    // Enum member names become readable labels, for example "KeepTarget" becomes
                    // "Keep target".
                    item.Description = StringWithSpaces(item.Description);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in ActionCenter::SetObjectIcons {0}", ex);
            }
        }

        /// <summary>
        /// Gets status image collection
        /// </summary>        
        /// <returns>Collection of status images</returns>
        private ImageCollection GetStatusImageCollection()
        {
            try
            {
                // Built once and reused on later calls.
                if (m_statusImageCollection != null)
                {
                    return m_statusImageCollection;
                }

                ImageCollection imageCollection = new ImageCollection();

                foreach (var type in Enum.GetValues(typeof(DedicatedModelConflictActionType)))
                {
                    // The Conflict status gets the conflict image; every other status gets the
                    // check image.
                    imageCollection.AddImage(GetActionImageIndex((DedicatedModelConflictActionType)type));
                }

                return m_statusImageCollection = imageCollection;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in GetActionImageCollection: ", ex);
            }

            // Reached only after an exception, in which case the status editor gets no images.
            return null;
        }

        /// <summary>
        /// Gets status image 
        /// </summary>
        /// <param name="type">Type of image</param>
        /// <returns>Image represntation of DedicatedModelConflictActionType</returns>
        private Image GetActionImageIndex(DedicatedModelConflictActionType type)
        {
            switch (type)
                {
                    case DedicatedModelConflictActionType.Conflict:
                    return ResourceHelper.Conflict;

                    default:
                    return ResourceHelper.CheckSelectedImg;
                }
        }

        /// <summary>
        /// Adds spaces to selected string
        /// </summary>
        /// <param name="input">String that needs to have spaces</param>
        /// <returns>String with spaces</returns>
        private string StringWithSpaces(string input)
        {
            // Inserts a space at each lower-to-upper boundary, lowercases everything, then
            // capitalises the first letter: "TakeSource" becomes "Take Source", then "take
            // source", then "Take source".
            return Regex.Replace(Regex.Replace(input, "([a-z])([A-Z])", "$1 $2").ToLower(), "^[a-z]", m => m.Value.ToUpper());
        }

        /// <summary>
        /// Enables or disables the local and remote merge diff windows
        /// </summary>
        /// <param name="isLocal">true local window is manageble</param>
        /// <param name="isRemote">true remote window is manageble</param>
        private void ManageMergeDiffWindows(bool isLocal, bool isRemote)
        {
            // Worked out before the assignments so the panes are redrawn only when either enabled
            // state actually changes.
            var enableChange = MergeDiffTool.MergedSessionUI1.TextDifferenceUI.LeftScintilla.Enabled != isLocal ||
                            MergeDiffTool.MergedSessionUI1.TextDifferenceUI.RightScintilla.Enabled != isRemote;

            // Every call also hides the merge panel; only the Merge branch of the combo handler
            // turns it back on.
            Configuration.INSTANCE.IsMergePanelVisible = false;

            MergeDiffTool.MergedSessionUI1.TextDifferenceUI.LeftScintilla.Enabled = isLocal;
            MergeDiffTool.MergedSessionUI1.TextDifferenceUI.RightScintilla.Enabled = isRemote;

            if (enableChange)
            {
                MergeDiffTool.MergedSessionUI1.TextDifferenceUI.LeftScintilla.Invalidate();
                MergeDiffTool.MergedSessionUI1.TextDifferenceUI.RightScintilla.Invalidate();
            }
        }

        /// <summary>
        /// Implements changes after conflict is resolved        
        /// </summary>
        /// <param name="resolvedScript">string that contains resolved merge script</param>
        private void ResolveConflict(string resolvedScript)
        {
            // A null or empty script leaves the row in its current state, for example when an
            // external tool returns nothing.
            if (!string.IsNullOrEmpty(resolvedScript))
            {
                Configuration.INSTANCE.IsMergePanelVisible = false;

                // m_rco is the grid row's object, so these assignments change the bound data;
                // ChangeObjectDataAfterMerge then refreshes the cell and panel.
                m_rco.ResolveScript = resolvedScript;
                m_rco.Status = DedicatedModelConflictActionType.Merged;

                ChangeObjectDataAfterMerge();
            }
        }
        #region Refresh the designated object data on commit page

        private void RefreshToolTip()
        {
        }

        #endregion
        /// <summary>
        /// Handle event when applyied filtering on extended grid
        /// </summary>
        /// <param name="sender">The object that represent the publisher of the event. </param>
        /// <param name="e">The event data. </param>
        private void GridExDifferencesFilterApplied(object sender, EventArgs e)
        {
            // Recounts when a column filter changes, although the count itself covers the full
            // list.
            CountChanges();
        }

        #region Data context events

        /// <summary>
        /// Handle the change in the current focused row of the DifferencesEx grid
        /// </summary>         
        /// <param name="sender">The object that represent the publisher of the event. </param>
        /// <param name="e">The event data. </param>
        private void GridViewDifferencesFocusedRowChanged(object sender, EventArgs e)
        {
            try
            {
                // With check-box multi-select, more than one selected row clears the viewer and
                // hides the resolve controls; m_rco keeps its previous value.
                if (gridViewDifferences.SelectedRowsCount > 1)
                {
                    HideConflictControls();
                    SetHeaders(ResourceHelper.Local, ResourceHelper.Repository);
                    SetTextToCompare(string.Empty, string.Empty);
                    return;
                }

                var rowhandle = GetGridCurrentRow();
                if (rowhandle >= 0)
                {
                    // The combo goes back to its placeholder on each focus change; index -1 routes
                    // the combo handler to its default branch, which disables Confirm.
                    cmbConflict.SelectedIndex = -1;
                    cmbConflict.Text = ResourceHelper.ChooseSolution;
                    cmbConflict.ForeColor = Color.Gray;

                    // The focused row's object becomes the target of every later Confirm.
                    m_rco = (ResolveConflictObject)gridViewDifferences.GetRow(rowhandle);

                    if (m_rco != null && m_rco.Status == DedicatedModelConflictActionType.Conflict)
                    {
                        // Conflict rows get a tinted panel and the resolve widgets; all other
                        // statuses hide them.
                        pnlConflict.BackColor = Color.FromArgb(200, 239, 217, 72);
                        lblResolve.Visible = true;
                        cmbConflict.Visible = true;
                        btnResolve.Visible = true;
                        lblConflictExplanation.Visible = true;
                    }
                    else
                    {
                        HideConflictControls();
                    }                   

                    m_rco = (ResolveConflictObject)gridViewDifferences.GetRow(rowhandle);

                    if (m_rco != null)
                    {
                        // KeepTarget leaves only the left (local) pane enabled, TakeSource and
                        // Merged only the right one, and any other status both.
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

                    // Raised even when m_rco is null, so subscribers must handle a null object.
                    GridExDifferencesSelection?.Invoke(m_rco, Dmi);
                    // Focus returns to the grid after the combo and panel updates.
                    gridDifferences.Focus();
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in ResolveConflicts::GridExDifferencesSelectionChanged {0}", ex);
            }
        }


        /// <summary>
        /// Unselect out of sync rows
        /// </summary>
        /// <param name="sender"> Invoked when grid view selection changes</param>
        /// <param name="e"> Occurs after the current selection has been changed in the View </param>
        private void GridViewDifferencesSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //Not enable selection of objects that are Out of sync in the commit page
            foreach (var rowHandle in gridViewDifferences.GetSelectedRows())
            {                
                // Compares the displayed status with the OutOfSync name and unchecks matching
                // rows, so those rows can never stay selected.
                if (GetCellText(rowHandle, STATUS_COL) == ChangeType.OutOfSync.ToString())
                {
                    gridViewDifferences.BeginUpdate();
                    gridViewDifferences.UnselectRow(rowHandle);
                    gridViewDifferences.EndUpdate();
                }
            }

            // Recounts after each selection change.
            CountChanges();
        }

        /// <summary>
        /// Implements changes if the conflict is resolved.
        /// Conflict is resolved by confirm button
        /// </summary>        
        private void BtnConfirmClick(object sender, EventArgs e)
        {
            try
            {                
                // Indexes follow the combo items set in InitializeComponent: 0 keep local, 1 take
                // from repository, 2 merge; with -1 nothing changes but the count.
                switch (cmbConflict.SelectedIndex)
                {
                    case 0://Take local object
                        ChooseObjectFrom(true);
                        break;
                    case 1://Take repo object
                        ChooseObjectFrom(false);
                        break;
                    case 2://Merge
                        if (DefaultTool == "Built-in")
                        {
                            // The built-in merge is accepted only when no unresolved conflicts
                            // remain; the merged text gets a trailing newline.
                            if (!MergeDiffTool.MergedSessionUI1.MergedTextUI.UnresolvedConflictsExist)
                            {
                                var resolvedScript = MergeDiffTool.MergedSessionUI1.MergedTextUI.TextViewer.TextContent +
                                                     Environment.NewLine;

                                ResolveConflict(resolvedScript);
                            }
                            else
                            {
                                MetroMessageSC.Message(m_mainShellWnd, ResourceHelper.ConflictsLeft,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                // Returning here skips CountChanges and leaves the row in
                                // Conflict.
                                return;
                            }
                        }
                        else
                        {
                            // The external tool's result goes through ResolveConflict, which
                            // ignores an empty result.
                            ResolveConflict(MergeDiffTool.MergeScripts(DefaultTool));
                        }

                        break;
                }

                CountChanges();
            }

            catch (Exception ex)
            {
                LogHelper.LogException("Error in ResolveConflicts::BtnConfirmClick {0}", ex);
            }
        }

        /// <summary>
        /// Chooses the objectmanipulated with the combobox .
        /// </summary>           
        private void ChooseObjectFrom(bool isLocal)
        {
            if (isLocal)
            {
                // "Keep local" is recorded as KeepTarget and "Take from repository" as TakeSource.
                m_rco.Status = DedicatedModelConflictActionType.KeepTarget;
            }
            else
            {
                m_rco.Status = DedicatedModelConflictActionType.TakeSource;
            }

            // Both panes are enabled first; ChangeObjectDataAfterMerge then runs the focus
            // handler, which sets the panes for the new status.
            ManageMergeDiffWindows(true, true);
            ChangeObjectDataAfterMerge();
        }

        /// <summary>
        /// Handles the key down event of the differences grid
        /// </summary>
        private void ApplyChangesOnEnter(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// Enables/disables the Resolve button according to the conflict status value (resolved, not-resolved)
        /// </summary>
        /// <param name="sender">The object that represent the publisher of the event.</param>
        /// <param name="e">The event data.</param>
        private void CmbConflictSelectedItemChanged(object sender, EventArgs e)
        {
            // Picking an option previews which pane stays editable and enables Confirm; only the
            // placeholder index disables it.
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
                    {
                        ManageMergeDiffWindows(true, true);

                        // Only the built-in tool uses the merge panel; for other tools UseBlocks
                        // and the panel flag are left as they were.
                        if (DefaultTool == "Built-in")
                        {
                            if (ShowDiffAs == "Blocks")
                            {
                                Configuration.INSTANCE.UseBlocks = true;
                            }
                            else
                            {
                                Configuration.INSTANCE.UseBlocks = false;
                            }

                            Configuration.INSTANCE.IsMergePanelVisible = true;

                        }

                        btnResolve.Enabled = true;
                    }
                    break;
                default:
                    btnResolve.Enabled = false;
                    break;
            }
        }


        /// <summary>
        /// Finishes the merge if all conflicts are resolved.
        /// </summary>           
        private void BtnFinishMergeClick(object sender, EventArgs e)
        {            
            // All is true for an empty list, so an empty but bound list still raises CommitMerge,
            // with no rows.
            if (DataSource != null && DataSource.All(c => c.Status != DedicatedModelConflictActionType.Conflict))
            {                
                // The loading panel is shown before the event; HideTheLoadingBar is the public way
                // to hide it again.
                pnlLoading.Visible = true;
                SetLoadingMessage(ResourceHelper.MergePrepering);

                CommitMerge?.Invoke(DataSource);
            }
            else
            {
                MetroMessageSC.Message(m_mainShellWnd, ResourceHelper.MergeNotAllResolved, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }           
        }

        private void BtnCancleMergeClick(object sender, EventArgs e)
        {
            // When no row is resolved yet, or nothing is bound, Cancel leaves the page; otherwise
            // it only undoes resolutions. Example: with three rows and one Merged, the first
            // Cancel resets all three to Conflict and rebinds, and a second Cancel raises
            // CancelMerge.
            if (DataSource == null || !DataSource.Any(c => c.Status != DedicatedModelConflictActionType.Conflict))
            {
                CancelMerge?.Invoke();
            }
            else
            {
                foreach (var obj in DataSource)
                {
                    obj.Status = DedicatedModelConflictActionType.Conflict;
                    obj.ResolveScript = string.Empty;
                }

                // Rebinds the same list; FillConflictPageDataSource clears the data source first,
                // so the grid reloads the reset statuses.
                FillConflictPageDataSource(DataSource);
            }
        }
        #endregion

        #region Component Designer generated code

        private GridControl gridDifferences;
        private GridView gridViewDifferences;
        private GridColumn colName;
        private GridColumn colSchema;
        private GridColumn colType;
        private GridColumn colStatus;
        private RepositoryItemImagedComboBoxEdit repoItemTypes;
        private RepositoryItemImagedComboBoxEdit repoItemStatus;
        private SimpleButton btnFinishMerge;
        private SimpleButton btnCancleMerge;
        private SimpleButton btnResolve;
        private PanelControl pnlCommitPage;
        private PanelControl pnlLoading;
        private PanelControl pnlConflict;
        private PanelControl panel1;
        private PanelControl pnlComment;
        private LabelControl lblChanges;
        private LabelControl lblResolve;
        private LabelControl lblConflictExplanation;
        private LabelControl lblMessage;
        private LabelControl lblDifferences;
        private LabelControl lblChangesCount;
        private ComboBoxEdit cmbConflict;
        private MemoEdit txtComment;
        private SplitContainerControl splitContainer1;
        private ProgressBarControl uiProgressBar;
        private ToolTip toolTipWorkingOffline;
        private ToolTip toolTipMerge;
        private System.ComponentModel.IContainer components;
        private StatusBar sbInfo;
        private StatusBarPanel pnlDatabase;
        private StatusBarPanel pnlScSystem;
        private StatusBarPanel pnlServer;
        private StatusBarPanel pnlModel;
        private StatusBarPanel pnlDepot;
        private ProgressPanel progressPanel1;

        /// <summary>
        /// Builds the layout and wires the handlers this class depends on: focus, filter and key
        /// events on the grid, the Finish, Cancel and Confirm clicks, and the combo, whose item
        /// order is the index order the switch statements use.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gridDifferences = new GridControl();
            this.gridViewDifferences = new GridView();
            this.colName = new GridColumn();
            this.colSchema = new GridColumn();
            this.colType = new GridColumn();
            this.repoItemTypes = new RepositoryItemImagedComboBoxEdit();
            this.colStatus = new GridColumn();
            this.repoItemStatus = new RepositoryItemImagedComboBoxEdit();
            this.pnlCommitPage = new PanelControl();
            this.splitContainer1 = new SplitContainerControl();
            this.lblChangesCount = new LabelControl();
            this.pnlLoading = new PanelControl();
            this.uiProgressBar = new ProgressBarControl();
            this.lblMessage = new LabelControl();
            this.lblChanges = new LabelControl();
            this.panel1 = new PanelControl();
            this.btnFinishMerge = new SimpleButton();
            this.btnCancleMerge = new SimpleButton();
            this.sbInfo = new StatusBar();
            this.pnlDatabase = new StatusBarPanel();
            this.pnlModel = new StatusBarPanel();
            this.pnlScSystem = new StatusBarPanel();
            this.pnlServer = new StatusBarPanel();
            this.pnlDepot = new StatusBarPanel();
            this.pnlConflict = new PanelControl();
            this.lblConflictExplanation = new LabelControl();
            this.cmbConflict = new ComboBoxEdit();
            this.lblResolve = new LabelControl();
            this.lblDifferences = new LabelControl();
            this.btnResolve = new SimpleButton();
            this.pnlComment = new PanelControl();
            this.txtComment = new MemoEdit();
            this.m_mergeDiffTool = new MergeDiffTool();
            this.toolTipWorkingOffline = new ToolTip(this.components);
            this.toolTipMerge = new ToolTip(this.components);
            this.progressPanel1 = new ProgressPanel();
            ((System.ComponentModel.ISupportInitialize)(this.gridDifferences)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDifferences)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItemTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItemStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCommitPage)).BeginInit();
            this.pnlCommitPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlLoading)).BeginInit();
            this.pnlLoading.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiProgressBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDatabase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlModel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlScSystem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDepot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlConflict)).BeginInit();
            this.pnlConflict.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbConflict.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlComment)).BeginInit();
            this.pnlComment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtComment.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gridDifferences
            // 
            this.gridDifferences.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridDifferences.Location = new Point(3, 34);
            this.gridDifferences.MainView = this.gridViewDifferences;
            this.gridDifferences.Name = "gridDifferences";
            this.gridDifferences.RepositoryItems.AddRange(new RepositoryItem[] { this.repoItemTypes, this.repoItemStatus });
            this.gridDifferences.RightToLeft = RightToLeft.No;
            this.gridDifferences.Size = new Size(783, 239);
            this.gridDifferences.TabIndex = 4;
            this.gridDifferences.ViewCollection.AddRange(new BaseView[] { this.gridViewDifferences });
            // 
            // gridViewDifferences
            // 
            this.gridViewDifferences.BorderStyle = BorderStyles.Flat;
            this.gridViewDifferences.Columns.AddRange(new GridColumn[] { this.colName, this.colSchema, this.colType, this.colStatus });
            this.gridViewDifferences.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            this.gridViewDifferences.GridControl = this.gridDifferences;
            this.gridViewDifferences.Name = "gridViewDifferences";
            this.gridViewDifferences.OptionsBehavior.Editable = false;
            this.gridViewDifferences.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewDifferences.OptionsSelection.MultiSelect = true;
            this.gridViewDifferences.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
            this.gridViewDifferences.OptionsView.ShowAutoFilterRow = true;
            this.gridViewDifferences.OptionsView.ShowGroupPanel = false;
            this.gridViewDifferences.OptionsView.ShowIndicator = false;
            this.gridViewDifferences.FocusedRowChanged += GridViewDifferencesFocusedRowChanged;
            this.gridViewDifferences.ColumnFilterChanged += GridExDifferencesFilterApplied;
            this.gridViewDifferences.KeyDown += ApplyChangesOnEnter;
            // 
            // colName
            // 
            this.colName.Caption = "Name";
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 1;
            this.colName.Width = 84;
            // 
            // colSchema
            // 
            this.colSchema.Caption = "Schema";
            this.colSchema.FieldName = "Schema";
            this.colSchema.Name = "colSchema";
            this.colSchema.Visible = true;
            this.colSchema.VisibleIndex = 2;
            this.colSchema.Width = 84;
            // 
            // colType
            // 
            this.colType.Caption = "Type";
            this.colType.ColumnEdit = this.repoItemTypes;
            this.colType.FieldName = OBJECT_TYPE;
            this.colType.Name = "colType";
            this.colType.Visible = true;
            this.colType.VisibleIndex = 3;
            this.colType.Width = 84;
            // 
            // repoItemTypes
            // 
            this.repoItemTypes.AutoHeight = false;
            this.repoItemTypes.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo), new EditorButton(ButtonPredefines.Combo) });
            this.repoItemTypes.Name = "repoItemTypes";
            // 
            // colStatus
            // 
            this.colStatus.Caption = STATUS_COL;
            this.colStatus.ColumnEdit = this.repoItemStatus;
            this.colStatus.FieldName = STATUS_COL;
            this.colStatus.Name = "colStatus";
            this.colStatus.Visible = true;
            this.colStatus.VisibleIndex = 4;
            this.colStatus.Width = 84;
            // 
            // repoItemStatus
            // 
            this.repoItemStatus.AutoHeight = false;
            this.repoItemStatus.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo), new EditorButton(ButtonPredefines.Combo) });
            this.repoItemStatus.GlyphAlignment = HorzAlignment.Center;
            this.repoItemStatus.Name = "repoItemStatus";
            // 
            // pnlCommitPage
            // 
            this.pnlCommitPage.Controls.Add(this.splitContainer1);
            this.pnlCommitPage.Dock = DockStyle.Fill;
            this.pnlCommitPage.Location = new Point(0, 0);
            this.pnlCommitPage.MinimumSize = new Size(650, 400);
            this.pnlCommitPage.Name = "pnlCommitPage";
            this.pnlCommitPage.Size = new Size(795, 550);
            this.pnlCommitPage.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Horizontal = false;
            this.splitContainer1.Location = new Point(2, 2);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.BorderStyle = BorderStyles.Flat;
            this.splitContainer1.Panel1.Controls.Add(this.lblChangesCount);
            this.splitContainer1.Panel1.Controls.Add(this.pnlLoading);
            this.splitContainer1.Panel1.Controls.Add(this.lblChanges);
            this.splitContainer1.Panel1.Controls.Add(this.gridDifferences);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Panel2.Controls.Add(this.sbInfo);
            this.splitContainer1.Panel2.Controls.Add(this.pnlConflict);
            this.splitContainer1.Panel2.Controls.Add(this.pnlComment);
            this.splitContainer1.Panel2.Controls.Add(this.m_mergeDiffTool);
            this.splitContainer1.Size = new Size(791, 546);
            this.splitContainer1.SplitterPosition = 284;
            this.splitContainer1.TabIndex = 8;
            // 
            // lblChangesCount
            // 
            this.lblChangesCount.Location = new Point(61, 12);
            this.lblChangesCount.Name = "lblChangesCount";
            this.lblChangesCount.Size = new Size(0, 13);
            this.lblChangesCount.TabIndex = 23;
            // 
            // pnlLoading
            // 
            this.pnlLoading.Anchor = AnchorStyles.None;
            this.pnlLoading.Controls.Add(this.progressPanel1);
            this.pnlLoading.Controls.Add(this.uiProgressBar);
            this.pnlLoading.Controls.Add(this.lblMessage);
            this.pnlLoading.Location = new Point(150, 100);
            this.pnlLoading.Name = "pnlLoading";
            this.pnlLoading.Size = new Size(488, 106);
            this.pnlLoading.TabIndex = 18;
            // 
            // uiProgressBar
            // 
            this.uiProgressBar.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.uiProgressBar.Location = new Point(19, 71);
            this.uiProgressBar.Name = "uiProgressBar";
            this.uiProgressBar.Properties.Appearance.BackColor = Color.Transparent;
            this.uiProgressBar.Size = new Size(451, 23);
            this.uiProgressBar.TabIndex = 17;
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = AnchorStyles.None;
            this.lblMessage.Location = new Point(60, 52);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(0, 13);
            this.lblMessage.TabIndex = 18;
            // 
            // lblChanges
            // 
            this.lblChanges.Location = new Point(8, 12);
            this.lblChanges.Name = "lblChanges";
            this.lblChanges.Size = new Size(48, 13);
            this.lblChanges.TabIndex = 3;
            this.lblChanges.Text = "Changes:";
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.Controls.Add(this.btnFinishMerge);
            this.panel1.Controls.Add(this.btnCancleMerge);
            this.panel1.Location = new Point(-2, 207);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(795, 30);
            this.panel1.TabIndex = 28;
            // 
            // btnFinishMerge
            // 
            this.btnFinishMerge.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnFinishMerge.Location = new Point(634, 3);
            this.btnFinishMerge.Name = "btnFinishMerge";
            this.btnFinishMerge.Size = new Size(75, 22);
            this.btnFinishMerge.TabIndex = 27;
            this.btnFinishMerge.Text = "Finish";
            this.btnFinishMerge.Click += BtnFinishMergeClick;
            // 
            // btnCancleMerge
            // 
            this.btnCancleMerge.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancleMerge.Location = new Point(715, 3);
            this.btnCancleMerge.Name = "btnCancleMerge";
            this.btnCancleMerge.Size = new Size(75, 22);
            this.btnCancleMerge.TabIndex = 26;
            this.btnCancleMerge.Text = "Cancel";
            this.btnCancleMerge.Click += BtnCancleMergeClick;
            // 
            // sbInfo
            // 
            this.sbInfo.Location = new Point(0, 235);
            this.sbInfo.Name = "sbInfo";
            this.sbInfo.Panels.AddRange(new StatusBarPanel[] { this.pnlDatabase, this.pnlModel, this.pnlScSystem, this.pnlServer, this.pnlDepot });
            this.sbInfo.ShowPanels = true;
            this.sbInfo.Size = new Size(791, 22);
            this.sbInfo.TabIndex = 12;
            // 
            // pnlDatabase
            // 
            this.pnlDatabase.AutoSize = StatusBarPanelAutoSize.Contents;
            this.pnlDatabase.BorderStyle = StatusBarPanelBorderStyle.None;
            this.pnlDatabase.MinWidth = 100;
            this.pnlDatabase.Name = "pnlDatabase";
            this.pnlDatabase.ToolTipText = "Database";
            // 
            // pnlModel
            // 
            this.pnlModel.AutoSize = StatusBarPanelAutoSize.Contents;
            this.pnlModel.BorderStyle = StatusBarPanelBorderStyle.None;
            this.pnlModel.MinWidth = 100;
            this.pnlModel.Name = "pnlModel";
            this.pnlModel.ToolTipText = "Development model";
            // 
            // pnlScSystem
            // 
            this.pnlScSystem.AutoSize = StatusBarPanelAutoSize.Contents;
            this.pnlScSystem.BorderStyle = StatusBarPanelBorderStyle.None;
            this.pnlScSystem.MinWidth = 100;
            this.pnlScSystem.Name = "pnlScSystem";
            this.pnlScSystem.ToolTipText = "Source control system";
            // 
            // pnlServer
            // 
            this.pnlServer.AutoSize = StatusBarPanelAutoSize.Contents;
            this.pnlServer.BorderStyle = StatusBarPanelBorderStyle.None;
            this.pnlServer.MinWidth = 100;
            this.pnlServer.Name = "pnlServer";
            this.pnlServer.ToolTipText = "Repository path";
            // 
            // pnlDepot
            // 
            this.pnlDepot.AutoSize = StatusBarPanelAutoSize.Contents;
            this.pnlDepot.BorderStyle = StatusBarPanelBorderStyle.None;
            this.pnlDepot.MinWidth = 100;
            this.pnlDepot.Name = "pnlDepot";
            this.pnlDepot.ToolTipText = "Depot";
            // 
            // pnlConflict
            // 
            this.pnlConflict.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlConflict.Appearance.BackColor = Color.Transparent;
            this.pnlConflict.Appearance.Options.UseBackColor = true;
            this.pnlConflict.Controls.Add(this.lblConflictExplanation);
            this.pnlConflict.Controls.Add(this.cmbConflict);
            this.pnlConflict.Controls.Add(this.lblResolve);
            this.pnlConflict.Controls.Add(this.lblDifferences);
            this.pnlConflict.Controls.Add(this.btnResolve);
            this.pnlConflict.Location = new Point(1, 3);
            this.pnlConflict.Name = "pnlConflict";
            this.pnlConflict.Size = new Size(792, 30);
            this.pnlConflict.TabIndex = 8;
            // 
            // lblConflictExplanation
            // 
            this.lblConflictExplanation.Location = new Point(71, 9);
            this.lblConflictExplanation.Name = "lblConflictExplanation";
            this.lblConflictExplanation.Size = new Size(95, 13);
            this.lblConflictExplanation.TabIndex = 9;
            this.lblConflictExplanation.Text = "- Conflict detected";
            this.lblConflictExplanation.Visible = false;
            // 
            // cmbConflict
            // 
            this.cmbConflict.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmbConflict.EditValue = "Choose solution";
            this.cmbConflict.Location = new Point(582, 5);
            this.cmbConflict.Margin = new Padding(0);
            this.cmbConflict.MinimumSize = new Size(0, 22);
            this.cmbConflict.Name = "cmbConflict";
            this.cmbConflict.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.cmbConflict.Properties.DropDownRows = 3;
            this.cmbConflict.Properties.Items.AddRange(new object[] { "Keep local", "Take from repository", "Merge" });
            this.cmbConflict.Size = new Size(127, 22);
            this.cmbConflict.TabIndex = 3;
            this.cmbConflict.Visible = false;
            this.cmbConflict.SelectedIndexChanged += CmbConflictSelectedItemChanged;
            // 
            // lblResolve
            // 
            this.lblResolve.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblResolve.Location = new Point(495, 9);
            this.lblResolve.Name = "lblResolve";
            this.lblResolve.Size = new Size(84, 13);
            this.lblResolve.TabIndex = 8;
            this.lblResolve.Text = "Resolve conflict:";
            this.lblResolve.Visible = false;
            // 
            // lblDifferences
            // 
            this.lblDifferences.Location = new Point(7, 9);
            this.lblDifferences.Name = "lblDifferences";
            this.lblDifferences.Size = new Size(58, 13);
            this.lblDifferences.TabIndex = 5;
            this.lblDifferences.Text = "Differences";
            // 
            // btnResolve
            // 
            this.btnResolve.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnResolve.Enabled = false;
            this.btnResolve.Location = new Point(712, 5);
            this.btnResolve.Name = "btnResolve";
            this.btnResolve.Size = new Size(75, 22);
            this.btnResolve.TabIndex = 7;
            this.btnResolve.Text = "Confirm";
            this.btnResolve.Visible = false;
            this.btnResolve.Click += BtnConfirmClick;
            // 
            // pnlComment
            // 
            this.pnlComment.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlComment.BorderStyle = BorderStyles.Flat;
            this.pnlComment.Controls.Add(this.txtComment);
            this.pnlComment.Location = new Point(5, 3);
            this.pnlComment.Name = "pnlComment";
            this.pnlComment.Size = new Size(783, 63);
            this.pnlComment.TabIndex = 25;
            this.pnlComment.Visible = false;
            // 
            // txtComment
            // 
            this.txtComment.Dock = DockStyle.Fill;
            this.txtComment.Location = new Point(2, 2);
            this.txtComment.Name = "txtComment";
            this.txtComment.Properties.BorderStyle = BorderStyles.NoBorder;
            this.txtComment.Size = new Size(779, 59);
            this.txtComment.TabIndex = 0;
            // 
            // m_mergeDiffTool
            // 
            this.m_mergeDiffTool.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_mergeDiffTool.Appearance.BackColor = Color.Transparent;
            this.m_mergeDiffTool.Appearance.Font = new Font("Microsoft Sans Serif", 8.25f);
            this.m_mergeDiffTool.Appearance.Options.UseBackColor = true;
            this.m_mergeDiffTool.Appearance.Options.UseFont = true;
            this.m_mergeDiffTool.Location = new Point(5, 36);
            this.m_mergeDiffTool.Name = "m_mergeDiffTool";
            this.m_mergeDiffTool.OptionsFilePath = null;
            this.m_mergeDiffTool.Size = new Size(783, 165);
            this.m_mergeDiffTool.TabIndex = 0;
            // 
            // progressPanel1
            // 
            this.progressPanel1.Appearance.BackColor = Color.Transparent;
            this.progressPanel1.Appearance.Options.UseBackColor = true;
            this.progressPanel1.BarAnimationElementThickness = 2;
            this.progressPanel1.Location = new Point(19, 31);
            this.progressPanel1.Name = "progressPanel1";
            this.progressPanel1.Size = new Size(35, 34);
            this.progressPanel1.TabIndex = 19;
            this.progressPanel1.ShowCaption = false;
            this.progressPanel1.ShowDescription = false;
            // 
            // ConflictResolve
            // 
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.pnlCommitPage);
            this.DoubleBuffered = true;
            this.MinimumSize = new Size(650, 400);
            this.Name = "ConflictResolve";
            this.Size = new Size(795, 550);
            ((System.ComponentModel.ISupportInitialize)(this.gridDifferences)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDifferences)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItemTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItemStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCommitPage)).EndInit();
            this.pnlCommitPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlLoading)).EndInit();
            this.pnlLoading.ResumeLayout(false);
            this.pnlLoading.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiProgressBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlDatabase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlModel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlScSystem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDepot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlConflict)).EndInit();
            this.pnlConflict.ResumeLayout(false);
            this.pnlConflict.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbConflict.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlComment)).EndInit();
            this.pnlComment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtComment.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
