using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Audit.UI.Shared.Properties;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using System.Windows.Forms;
using SelsaRen.Common.UI;

namespace SelsaRen.Audit.UI.Shared.Controls.VerifyIntegrity
{
    /// <summary>
    /// Implementation for BaseControl. Given functionality for verify integrity control.
    /// </summary>
    public partial class verifyIntegrity : BaseControl
    {
        /// <summary>
        /// Static, so one lock is shared by every instance of this control. It keeps the
        /// suspected-tampering grid from being rebound by a progress update and a finish at the
        /// same time.
        /// </summary>
        private static readonly object m_methodLock = new object();

        /// <summary>
        /// Select-all is applied only on the first load that returns rows. Later refreshes keep
        /// whatever the user has checked.
        /// </summary>
        private bool m_initializedOnce;

        #region Public propertyes

        /// <summary>
        /// Property for view model
        /// </summary>
        public VerifyIntegrityViewModel VerifyViewModel { get; private set; }

        #endregion Public propertyes
        #region Constructros

        /// <summary>
        /// Constructor for the class. Create basecontrol for verify integrity.
        /// Initializes code behind GUI elements. Initializes view model with the inline progress
        /// </summary>
        public verifyIntegrity()
        {
            InitializeComponent();

            //Initialize view model
            VerifyViewModel = new VerifyIntegrityViewModel(inlineProgress);

            //Register inline progress events
            inlineProgress.OnFinish += InlineProgress_OnFinish;
            inlineProgress.OnProgressUpdate += InlineProgress_OnProgressUpdate;

            //Register view model event
            VerifyViewModel.OnConnectionLost += VerifyViewModel_OnConnectionLost;
        }

        #endregion Constructros

        /// <summary>
        /// Method for gettings selected databases
        /// </summary>
        /// <returns>Selected databases count</returns>
        public int GetSelectedDatabases()
        {
            // The list is rebuilt from the grid's checkbox selection on every call, so it always
            // mirrors what is checked right now.
            VerifyViewModel.SelectedDatabasesList.Clear();

            foreach (var rowNumber in gvVerifyIntegrityDatabaseSelect.GetSelectedRows())
            {
                // Rows that are not a DataSource, such as the grid's new-item row, are skipped and
                // do not count.
                var database = gvVerifyIntegrityDatabaseSelect.GetRow(rowNumber) as SelsaRen.Audit.Shared.Types.DataSource;

                if (database != null)
                    VerifyViewModel.SelectedDatabasesList.Add(database);
            }

            return VerifyViewModel.SelectedDatabasesList.Count;
        }

        /// <summary>
        /// Method for getting datasources
        /// </summary>
        protected override void InitializeInternal()
        {
            try
            {
                GetDatasources();
            }
            catch (Exception ex)
            {
                // Load errors are logged and not rethrown, so the control opens with an empty
                // database list.
                Logger.Exception(ex);
            }
        }

        #region Controls events

        /// <summary>
        /// Event for copying selected exception to clip board
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">Event arguments</param>
        private void bbiCopy_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string focusedText = gvSuspectedTampering.GetFocusedDisplayText();
            if (!String.IsNullOrEmpty(focusedText))
                Clipboard.SetText(focusedText);
        }

        /// <summary>
        /// Event for showing/hiding find panel
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">Event arguments</param>
        private void btnFind_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!gvSuspectedTampering.IsFindPanelVisible)
                gvSuspectedTampering.ShowFindPanel();
            else
                gvSuspectedTampering.HideFindPanel();
        }

        /// <summary>
        /// Event for refreshing databases list
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">Event arguments</param>
        private void btnRefresh_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            GetDatasources();
            // The count comes from TamperedEntities, which a refresh does not clear. After a lost
            // connection this puts the last count back on the label.
            lblSuspectedTampering.Caption = String.Format(GuiStrings.SuspectedTamperingNumber, VerifyViewModel.TamperedEntities.Count);
        }

        /// <summary>
        /// Event for verifying integrity on databases
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">Event arguments</param>
        private void btnStart_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            //Check if any database has been checked
            if (GetSelectedDatabases() == 0)
            {
                // After a lost connection the selection has been cleared, so a zero count here
                // usually means the link is down rather than that the user forgot to pick a
                // database.
                MetroMessage.Info(this, VerifyViewModel.ConnectionLost ?
                                    GuiStrings.ConnectionToCentralIsLost :
                                    GuiStrings.VerifyIntegrityNoDatabaseSelected);
                return;
            }

            // Earlier results are cleared before the run. Unbinding the grid stops it from showing
            // stale rows until the first progress update rebinds it.
            VerifyViewModel.TamperedEntities.Clear();
            gcSuspectedTampering.DataSource = null;

            //Set task type and start verify
            VerifyViewModel.TaskType = VerifyIntegrityViewModel.BackgroundTaskType.VerifyIntegrity;
            // Only verification offers a cancel button; loading the databases passes false.
            StartProgress(true);
        }

        #endregion Controls events

        #region Other events

        #region Databases grid view

        /// <summary>
        /// Getting databases and show progress
        /// </summary>
        private void GetDatasources()
        {
            //Set task type and start getting databases
            VerifyViewModel.TaskType = VerifyIntegrityViewModel.BackgroundTaskType.GetDatasources;

            //Show progress
            StartProgress(false);            
        }

        #endregion Databases grid view

        #region Suspected tampering grid view

        /// <summary>
        /// Setting memo editor
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">Event arguments</param>
        private void gvSuspectedTampering_DataSourceChanged(object sender, EventArgs e)
        {
            // This runs on every data source assignment, including each progress update.
            // RowAutoHeight lets long detail text wrap into taller rows.
            colRowDetail.ColumnEdit = new RepositoryItemMemoEdit();
            gvSuspectedTampering.OptionsView.RowAutoHeight = true;
        }

        /// <summary>
        /// Key down event on grid view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvSuspectedTampering_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.C)
            {
                string focusedText = gvSuspectedTampering.GetFocusedDisplayText();
                if (!String.IsNullOrEmpty(focusedText))
                    Clipboard.SetText(focusedText);
                // Marking the key as handled stops the grid's own copy handling from also running.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Event for showing pop up menu for suspected tampering grid
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">Event arguments</param>
        private void gvSuspectedTampering_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // The menu opens only over a data cell, so Copy always has a focused value to take.
            if (e.HitInfo.InRowCell)
            {
                System.Drawing.Point cp = Control.MousePosition;
                popUpMenu.ShowPopup(cp);
            }
        }

        #endregion Suspected tampering grid view

        #region Inline progress

        /// <summary>
        /// Event after progress finish
        /// </summary>
        /// <param name="completedSuccesfully">If progress is finished (not canceled) value is true. Otherwise false.</param>
        private void InlineProgress_OnFinish(bool completedSuccesfully)
        {
            //Determin which task has completed
            ShowElements(false);
            // TaskType is set just before StartProgress. It decides which grid is filled, so it
            // must not change while a task runs.
            switch (VerifyViewModel.TaskType)
            {
                //If getting databases has finished
                case VerifyIntegrityViewModel.BackgroundTaskType.GetDatasources:
                    PopulateDatabaseGrid();
                    break;

                //If user pressed verify button
                case VerifyIntegrityViewModel.BackgroundTaskType.VerifyIntegrity:
                    PopulateSuspectedTamperingGrid();
                    lblSuspectedTampering.Caption = String.Format(GuiStrings.SuspectedTamperingNumber, VerifyViewModel.TamperedEntities.Count);
                    break;
            }
        }

        /// <summary>
        /// Event on progress updte 
        /// </summary>
        private void InlineProgress_OnProgressUpdate()
        {
            if (InvokeRequired)
            {
                // Progress updates can arrive from a background thread. The call is marshalled to
                // the UI thread before the grid is touched.
                Invoke(new Action(InlineProgress_OnProgressUpdate));
                return;
            }

            PopulateSuspectedTamperingGrid();
        }

        /// <summary>
        /// Loading suspected tampering grid and refreshing it
        /// </summary>
        private void PopulateSuspectedTamperingGrid()
        {
            lock (m_methodLock)
            {
                // The same collection is rebound on each update, and RefreshDataSource picks up
                // the items added since the last one. Groups are expanded again because the grid
                // groups rows by database name.
                gcSuspectedTampering.DataSource = VerifyViewModel.TamperedEntities;
                gcSuspectedTampering.RefreshDataSource();

                gvSuspectedTampering.ExpandAllGroups();
            }
        }

        /// <summary>
        /// Loading databases grid view and refreshing it
        /// </summary>
        private void PopulateDatabaseGrid()
        {
            //Refresh database grid
            gcVerifyIntegrityDatabaseSelect.DataSource = null;

            gcVerifyIntegrityDatabaseSelect.DataSource = VerifyViewModel.DatabasesList;
            gcVerifyIntegrityDatabaseSelect.RefreshDataSource();

            // If the first load returns no rows, select-all waits for the next load that does.
            if (!m_initializedOnce && gvVerifyIntegrityDatabaseSelect.RowCount != 0)
            {
                m_initializedOnce = true;
                gvVerifyIntegrityDatabaseSelect.SelectAll();
            }
        }

        /// <summary>
        /// Changing visibility of inline progress and layout control
        /// </summary>
        /// <param name="showProgress">If progress should stay visible set to true, otherwise false</param>
        private void ShowElements(bool showProgress)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(ShowElements), showProgress);
                return;
            }

            //Determin which task to show and show only progress for that task
            switch (VerifyViewModel.TaskType)
            {
                //Set visibility for getting data sources
                case VerifyIntegrityViewModel.BackgroundTaskType.GetDatasources:
                    // While the databases are loading, the selection area and the results are both
                    // hidden and only the progress shows.
                    lcgMain.Visibility = !showProgress ?
                        DevExpress.XtraLayout.Utils.LayoutVisibility.Always :
                        DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

                    lciSuspectedTampering.Visibility = !showProgress ?
                        DevExpress.XtraLayout.Utils.LayoutVisibility.Always :
                        DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

                    lciProgress.Visibility = showProgress ?
                        DevExpress.XtraLayout.Utils.LayoutVisibility.Always :
                        DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

                    break;

                //Set visibility for verify integrity
                case VerifyIntegrityViewModel.BackgroundTaskType.VerifyIntegrity:
                    // During verification the results grid stays visible, so suspicious rows
                    // appear while the check runs. The selection area is hidden until it finishes.
                    lciProgress.Visibility = showProgress ?
                        DevExpress.XtraLayout.Utils.LayoutVisibility.Always :
                        DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

                    lciSuspectedTampering.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

                    lcgMain.Visibility = !showProgress ?
                        DevExpress.XtraLayout.Utils.LayoutVisibility.Always :
                        DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    break;
            }
        }

        /// <summary>
        /// Update progress to start status
        /// </summary>
        private void StartProgress(bool cancelButtonVisible = true)
        {
            // The layout is switched before processing starts, so ShowElements reads the TaskType
            // that was just set.
            ShowElements(true);
            inlineProgress.StartProcessing(VerifyViewModel, cancelButtonVisible);
        }

        #endregion Inline progress

        #region Other

        /// <summary>
        /// Event for lost connection to central database
        /// </summary>
        private void VerifyViewModel_OnConnectionLost()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(VerifyViewModel_OnConnectionLost));
                return;
            }

            MetroMessage.Info(this, GuiStrings.ConnectionToCentralIsLost);

            // With the selection cleared, the next Start reports the lost connection instead of
            // running.
            gvVerifyIntegrityDatabaseSelect.ClearSelection();
            gcSuspectedTampering.DataSource = null;
            lblSuspectedTampering.Caption = GuiStrings.SuspectedTampering;
        }

        #endregion Other

        #endregion Other events
    }
}
