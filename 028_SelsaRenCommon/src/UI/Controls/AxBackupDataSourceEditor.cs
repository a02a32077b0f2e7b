/*
 * Edits a list of database backup files shown as a two-level grid: file rows at the root and,
 * below each, the backup sets that GetChildList fetches from that file. Setting BackupInfo, adding
 * files, removing one or clearing the list all go through OnBackupChanged. It binds a copy of the
 * collection to the grid, expands and sizes it, then UpdateCheckedRow pushes each set's Selected
 * flag into its checkbox. User checks flow back through RowCheckStateChanged into Selected, and
 * only sets with status OK can become selected; in single-selection mode, checking one set
 * unchecks the others. ValidateBackup re-reads every checkbox into Selected and requires at least
 * one selected set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Metro;
using SelsaRen.Common.Properties;

namespace SelsaRen.Common.UI.Controls
{
	public partial class AxBackupDataSourceEditor : AxUserControl
	{
        /// <summary>
        /// Backup file collection
        /// </summary>
        BackupFileCollection m_backupInfo;
        
		/// <summary>
		/// Dialog initial directory
		/// </summary>
		string m_initialDirectory = string.Empty;

	    /// <summary>
	    /// Dialog message box caption
	    /// </summary>
	    string m_messageBoxCaption = string.Empty;
        
	    /// <summary>
        /// Custom dialog message box caption
        /// </summary>
		string m_customMessageBoxCapiton = string.Empty;
        
	    /// <summary>
	    /// Mirrors the collection's AllowMultipleBackupsetSelection and is copied in by
	    /// OnBackupChanged through the AllowMultipleSelection property.
	    /// </summary>
	    bool m_allowMultipleSelection;

        /// <summary>
        /// Constructor
        /// </summary>
        public AxBackupDataSourceEditor()
		{
			// This call is required by the Win Forms Designer.
			InitializeComponent();
		}

        /// <summary>
        /// Gets the collection of the backup files
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BackupFileCollection BackupInfo
        {
            get { return m_backupInfo; }
            set
            {
                // Assigning the collection rebinds the grid at once; assigning null clears the
                // grid's data source.
                m_backupInfo = value;
                OnBackupChanged();
            }
        }

	    /// <summary>
        /// Initial directory from the last selected backup file
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string InitialDirectory
        {
            // Seeds the file dialog and is replaced after each successful Add with the directory
            // of the first chosen file.
            get { return m_initialDirectory; }
            set { m_initialDirectory = value; }
        }

        /// <summary>
        /// Gets or sets the caption for the message box
        /// </summary>
        public string CustomMessageBoxCapiton
        {   
            // Used as the caption of the confirmation shown before a file is removed.
            get { return m_customMessageBoxCapiton; }
            set { m_customMessageBoxCapiton = value; }
        }

        /// <summary>
        /// Write-only; when not empty it is put on a line above the validation error in the warning
        /// box.
        /// </summary>
        internal string MessageBoxCaption
        {
            set { m_messageBoxCaption = value; }
        }

        /// <summary>
        /// Gets or sets whether multiple selection is allowed
        /// </summary>
        bool AllowMultipleSelection
        {
            get { return m_allowMultipleSelection; }
            set
            {
                m_allowMultipleSelection = value;
                // The header checkbox of the Checked column in the Backupsets child table is shown
                // only when several sets may be selected.
                gexBackupInfo.RootTable.ChildTables["Backupsets"].Columns["Checked"].UseHeaderSelector = m_allowMultipleSelection;
            }
        }

	    /// <summary>
	    /// Gets the selected file or null of the selected element is a backupset
	    /// </summary>
	    IBackupFile SelectedFile
	    {
	        get
	        {
	            // Only an exact single selection counts; with zero or several selected items the
	            // result is null.
	            if (gexBackupInfo.SelectedItems.Count == 1)
	            {
	                Janus.Windows.GridEX.GridEXRow item = gexBackupInfo.SelectedItems[0].GetRow();
	                // A set row is also a Record row, so the as-cast is what turns a selected set
	                // into null.
	                if (item.RowType == Janus.Windows.GridEX.RowType.Record)
	                    return item.DataRow as IBackupFile;
	            }
	            return null;
	        }
	    }

        /// <summary>
		/// Tests the source connection
		/// </summary>
		public bool CheckConnection()
		{
			return true;
		}

        /// <summary>
        /// Backup reader validation
        /// </summary>
        /// <param name="silentMode">No pop-up dialogs</param>
        public bool ValidateBackup(bool silentMode)
        {
            string error = null;
            bool oneSelected = false;

            // Every set row under every file row is visited, and its Selected flag is overwritten,
            // before the result is decided.
            foreach (Janus.Windows.GridEX.GridEXRow backupfile in gexBackupInfo.GetDataRows())
            {
                foreach (Janus.Windows.GridEX.GridEXRow backupSetRow in backupfile.GetChildRecords())
                {
                    IBackupsetInfo backupSet = (IBackupsetInfo)backupSetRow.DataRow;
                    // A checked set whose status is Warning or Error does not count as selected,
                    // so it cannot satisfy validation.
                    backupSet.Selected = backupSetRow.IsChecked && (backupSet.Status == BackupsetStatus.OK);

                    if (backupSet.Selected)
                        oneSelected = true;
                }
            }

            if (!oneSelected)
                error = "Backupset is not selected.";

            bool retVal = string.IsNullOrEmpty(error);
            // silentMode only hides the warning; the return value is the same either way.
            if (!silentMode && !retVal)
            {
                string caption;
                // For example, a caption of "Restore" gives the text "Restore", a line break, then
                // "Backupset is not selected.".
                if (string.IsNullOrEmpty(m_messageBoxCaption))
                    caption = error;
                else
                    caption = m_messageBoxCaption + Environment.NewLine + error;

                MetroMessage.Warning(caption, MessageBoxButtons.OK);
            }
            return retVal;
        }
        
        /// <summary>
		/// Allows the user to choose a database backup file
		/// </summary>
		protected virtual DialogResult GetFilesFromDialog(out string[] filenames)
		{
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "Backup files (*.bak;*.trn)|*.bak;*.trn|All files (*.*)|*.*";
                dlg.InitialDirectory = InitialDirectory;
                // Several files may be chosen, so filenames can hold more than one path.
                dlg.Multiselect = true;

                DialogResult retVal = dlg.ShowDialog(this);
                // FileNames is read even when the dialog is cancelled; callers go by the returned
                // result.
                filenames = dlg.FileNames;
                return retVal;
            }
        }

        /// <summary>
        /// Overrides 'OnLoad' to populate the backup information.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Keeps grid population out of the designer, where there is no collection to show.
            if (!DesignMode)
            {
                // Check states are applied before rows are expanded and columns sized, as in
                // OnBackupChanged.
                UpdateCheckedRow();
                gexBackupInfo.ExpandRecords();
                gexBackupInfo.AutoSizeColumns();
                // The parameterless call sizes the root table's columns; the backup set columns of
                // the child table are sized by this second call.
                gexBackupInfo.AutoSizeColumns(gexBackupInfo.RootTable.ChildTables[0]);
            }
        }

        #region Events

        /// <summary>
		/// Add backup file to the list
		/// </summary>
        void btnAddBackupFiles_Click(object sender, EventArgs e)
		{
            // The waiting indicator lasts until the using block ends, also when the dialog is
            // cancelled.
            using (new WaitingOperation(this))
            {
                string[] filenames;

                if (GetFilesFromDialog(out filenames) == DialogResult.OK)
                {
                    // An OK result with no names still marks the control dirty and rebinds the
                    // grid.
                    if (filenames.Length > 0)
                    {
                        m_backupInfo.AddRange(filenames);
                        // Only the first file's directory is kept, for the next time the dialog
                        // opens.
                        m_initialDirectory = Path.GetDirectoryName(filenames[0]);
                    }
                    SetDirty();
                    OnBackupChanged();
                }
            }
        }

        /// <summary>
        /// Remove selected file from the list or last line
        /// </summary>
        void btnRemove_Click(object sender, EventArgs e)
        {
            // Nothing happens unless exactly one file row is selected.
            IBackupFile currentFile = SelectedFile;
            if (currentFile == null) return;

            using (new WaitingOperation(this))
            {
                string message = string.Format("The file '{0}' will be removed from list. Continue?", currentFile.FilePath);
                if (DialogResult.OK != MetroMessage.Message(message, CustomMessageBoxCapiton, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, false))
                    return;

                // The file is removed from the collection, and the rebind below refreshes the grid
                // snapshot.
                m_backupInfo.Remove(currentFile);
                SetDirty();
                OnBackupChanged();
            }
        }

        void gexBackupInfo_ColumnButtonClick(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            // If a set row or no row is selected, SelectedFile is null and the button click does
            // nothing.
            IBackupFile currentFile = SelectedFile;
            if (currentFile == null) return;

            using (new WaitingOperation(this))
            {
                string message = string.Format("The file '{0}' will be removed from list. Continue?", currentFile.FilePath);
                if (DialogResult.OK != MetroMessage.Message(message, CustomMessageBoxCapiton, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, false))
                    return;

                m_backupInfo.Remove(currentFile);
                SetDirty();
                OnBackupChanged();
            }
        }
        
        void gexBackupInfo_ColumnHeaderClick(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            // Only the header of the ColumnRemove column reacts; it clears the whole list after
            // confirmation.
            if (e.Column.Key == "ColumnRemove")
            {
                // An empty list returns without asking.
                if (m_backupInfo.Count == 0)
                    return;

                if (DialogResult.OK != MetroMessage.Question("Clear the list?", MessageBoxButtons.OKCancel))
                    return;

                m_backupInfo.Clear();
                SetDirty();
                OnBackupChanged();
            }
        }

        void gexBackupInfo_DrawGridArea(object sender, Janus.Windows.GridEX.DrawGridAreaEventArgs e)
        {
            // Only record rows whose data is a backup set are handled; file rows keep the grid's
            // own drawing.
            if (e.GridArea == Janus.Windows.GridEX.OwnerDrawnArea.RecordArea && e.Row != null && e.Row.RowType == Janus.Windows.GridEX.RowType.Record)
            {
                IBackupsetInfo record = e.Row.DataRow as IBackupsetInfo;
                if (null != record)
                {
                    if (record.Status != BackupsetStatus.OK)
                    {
                        // For a set whose status is not OK, only the background is painted and
                        // Handled is set, so the grid does not draw its own content for that area.
                        e.PaintBackground();
                        e.Handled = true;
                    }
                }
            }
        }

        void gexBackupInfo_EditingCell(object sender, Janus.Windows.GridEX.EditingCellEventArgs e)
        {
            // The grid's current row is used, not a row taken from the event data.
            Janus.Windows.GridEX.GridEXRow row = gexBackupInfo.GetRow();
            if (row.RowType == Janus.Windows.GridEX.RowType.Record)
            {
                IBackupsetInfo b = row.DataRow as IBackupsetInfo;
                // Editing is blocked on any set record whose status is not OK, so such a set cannot
                // be ticked by hand. File rows are left editable.
                if (b != null)
                    e.Cancel = (BackupsetStatus.OK != b.Status);
            }
        }

		void gexBackupInfo_FormattingRow(object sender, Janus.Windows.GridEX.RowLoadEventArgs e)
        {
            if (e.Row.RowType == Janus.Windows.GridEX.RowType.Record)
            {
                IBackupsetInfo backupSet = e.Row.DataRow as IBackupsetInfo;
                if (null != backupSet)
                {
                    Image image;

                    // Error, Warning and OK each map to an icon; any other status leaves the
                    // Status cell without an image.
                    switch (backupSet.Status)
                    {
                        case BackupsetStatus.Error:
                            image = Resources.Error_small;
                            break;
                        case BackupsetStatus.Warning:
                            image = Resources.Warning_small;
                            break;
                        case BackupsetStatus.OK:
                            image = Resources.Tick_small;
                            break;
                        default:
                            image = null;
                            break;
                    }
                    e.Row.Cells["Status"].Image = image;
                    // The tooltip shows the set's own description of its status.
                    e.Row.Cells["Status"].ToolTipText = backupSet.StatusDescription;
                }
                else
                {
                    // A record that is not a set is a file row; its first cell shows either the
                    // path or, for an invalid file, an error icon with the error text.
                    IBackupFile readerInfo = e.Row.DataRow as IBackupFile;
                    if (null != readerInfo)
                    {
                        Janus.Windows.GridEX.GridEXCell cell = e.Row.Cells[0];
                        if (readerInfo.IsValid)
                        {
                            cell.Image = null;
                            cell.ToolTipText = readerInfo.FilePath;
                        }
                        else
                        {
                            cell.Image = Resources.Error_small;
                            cell.ToolTipText = readerInfo.ErrorStatus;
                        }
                    }
                }
            }
        }

        void gexBackupInfo_GetChildList(object sender, Janus.Windows.GridEX.GetChildListEventArgs e)
        {
            // Child rows are asked for per parent row; only file rows supply a list, which is the
            // file's backup sets.
            IBackupFile readerInfo = e.ParentRow.DataRow as IBackupFile;
            if (null != readerInfo)
                e.ChildList = readerInfo.GetBackupsets();
        }

        void gexBackupInfo_RowCheckStateChanged(object sender, Janus.Windows.GridEX.RowCheckStateChangeEventArgs e)
        {
            IBackupsetInfo row = e.Row.DataRow as IBackupsetInfo;
            if (row == null)
            {
                // A file row's checkbox changed, so each of its child sets has Selected recomputed
                // from that child's own check state and status.
                IBackupFile parentRow = e.Row.DataRow as IBackupFile;
                if (parentRow != null)
                {
                    foreach (Janus.Windows.GridEX.GridEXRow backupSetRow in e.Row.GetChildRecords())
                    {
                        IBackupsetInfo backupSet = backupSetRow.DataRow as IBackupsetInfo;
                        if (backupSet != null)
                            backupSet.Selected = backupSetRow.IsChecked && (backupSet.Status == BackupsetStatus.OK);
                    }
                }
                return;
            }

            // A set becomes selected only when it is checked and its status is OK.
            row.Selected = e.Row.IsChecked && (row.Status == BackupsetStatus.OK);
            // In multiple-selection mode no other row is touched.
            if (AllowMultipleSelection)
                return;
            
            // Unchecking a set leaves the other rows alone; only checking one clears the others.
            if (e.CheckState == Janus.Windows.GridEX.RowCheckState.Checked)
            {
                foreach (Janus.Windows.GridEX.GridEXRow checkedRow in gexBackupInfo.GetCheckedRows())
                {
                    if (checkedRow != e.Row)
                    {
                        IBackupsetInfo previousSelection = checkedRow.DataRow as IBackupsetInfo;
                        // File rows that are checked are skipped by this as-cast, so only set rows
                        // are unchecked and deselected.
                        if (previousSelection != null)
                        {
                            checkedRow.CheckState = Janus.Windows.GridEX.RowCheckState.Unchecked;
                            previousSelection.Selected = false;
                        }
                    }
                }
            }
            SetDirty();
        }

        #endregion

        void OnBackupChanged()
        {
            // With no collection the grid is unbound and nothing else is refreshed.
            BackupFileCollection files = m_backupInfo;
            if (null == files)
            {
                gexBackupInfo.DataSource = null;
                return;
            }
            // The selection mode is applied before binding so the header checkbox matches the new
            // data.
            AllowMultipleSelection = files.AllowMultipleBackupsetSelection;
            IBackupFile[] source = new IBackupFile[files.Count];
            // The grid is bound to an array snapshot, so later changes to the collection show only
            // after another call here.
            files.CopyTo(source, 0);
            gexBackupInfo.DataSource = source;
            gexBackupInfo.ExpandRecords();
            gexBackupInfo.AutoSizeColumns();
            gexBackupInfo.AutoSizeColumns(gexBackupInfo.RootTable.ChildTables[0]);
            // Check states are written after binding and expansion, because the child rows exist
            // only then.
            UpdateCheckedRow();
        }

        void UpdateCheckedRow()
        {
            // Does nothing until both a collection and a bound data source exist.
            if (m_backupInfo != null && gexBackupInfo.DataSource != null)
            {
                bool stop = true;
                foreach (Janus.Windows.GridEX.GridEXRow fileRow in gexBackupInfo.GetDataRows())
                {
                    // The stop flag ends the outer loop once a checked set is found in
                    // single-selection mode.
                    if (!stop)
                        break;

                    foreach (Janus.Windows.GridEX.GridEXRow row in fileRow.GetChildRecords())
                    {
                        // Every child record is assumed to be a backup set; the direct cast fails
                        // on any other row.
                        IBackupsetInfo b = (IBackupsetInfo)row.DataRow;
                        
                        // For example, with sets a1 and a2 both Selected and OK in
                        // single-selection mode, a1 is checked and the loops stop, so a2 is never
                        // visited and keeps its previous check state.
                        row.IsChecked = b.Selected && (b.Status == BackupsetStatus.OK);
                        if (row.IsChecked && !m_allowMultipleSelection)
                        {
                            stop = false;
                            break;
                        }
                    }
                }
            }
        }
    }
}
