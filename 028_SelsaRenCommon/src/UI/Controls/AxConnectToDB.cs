/*
 * Hosts a data-source picker where the user chooses between a SQL Server database, a snapshot file
 * and a backup set, and only the editor panel for that choice is shown. The source-type combo box
 * drives the control: SourceType reads its selection, CheckInterface derives panel visibility and
 * isDatabaseSource from it, and SetAvailableDataSources rebuilds its items from the
 * m_availableDataSourceTypes flags. LoadOptions copies an IDatabaseInfo into the child editors
 * while loadingState suppresses SetDirty, whereas browsing, source changes and the child editors'
 * OptionsChanged events mark the control dirty. Most connection properties forward to
 * sqlServerDatasourceEditor; snapshot text lives in edtSnapshot, with its details fetched through
 * SnapshotInfoNeededEvent.
 */
using SelsaRen.Common.Db;
using SelsaRen.Common.Properties;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.UI.Controls
{
    public partial class AxConnectToDB : AxUserControl, IDatabaseInfo, IBackupDatasource
    {
        /// <summary>
        /// Last snapshot details returned by a SnapshotInfoNeededEvent subscriber. It is
        /// overwritten on each change of the snapshot text while a subscriber is attached, and is
        /// null when that subscriber found nothing.
        /// </summary>
        private ISnapshotInfo m_snapshotInfo = null;
        /// <summary>
        /// Flags mask of the source types offered in the combo box. It starts as Database and
        /// Snapshot, so Backup is not offered until SetAvailableDataSources includes it, and the
        /// SourceType setter rejects any value outside this mask.
        /// </summary>
        private DataSourceType m_availableDataSourceTypes = DataSourceType.Database | DataSourceType.Snapshot;
        /// <summary>
        /// Local copy of the remember-password visibility; the getter returns this copy rather than
        /// reading the editor back.
        /// </summary>
        private bool storePasswordVisible = true;
        private bool isSnapshotInfoVisible = true;
        private string messageBoxCaption = string.Empty;
        /// <summary>
        /// Mirrors whether the combo currently selects Database. CheckInterface recomputes it from
        /// the selection, so a value written by the IsDatabaseSource setter is replaced right
        /// after.
        /// </summary>
        private bool isDatabaseSource = true;
        private bool isSourceTypeVisible = true;
        private bool autoRefreshDatabases = false;
        /// <summary>
        /// True only inside the try block of LoadOptions. SetDirty checks it so that programmatic
        /// loading does not count as a user edit.
        /// </summary>
        private bool loadingState = false;
        private string initialDirectory = string.Empty;
        /// <summary>
        /// Set by Clone for one LoadOptions call, to keep the source type taken from dbInfo instead
        /// of inferring it from the snapshot file name.
        /// </summary>
        private bool preserveSourceType = false;
        /// <summary>
        /// When true the control works on a database only: the combo box is disabled and
        /// SnapshotFilename always reads as empty.
        /// </summary>
        private bool dataMode = false;
        /// <summary>
        /// When true DatabaseName reads as empty; setting it through IsServerOnly also hides the
        /// source-type row and turns on data mode.
        /// </summary>
        private bool isServerOnly = false;

        private const string na = "N/A";
        /// <summary>
        /// A one-row data source of placeholders, so the snapshot card always has a row to show
        /// when no details are known.
        /// </summary>
        private readonly SnapshotInfo[] emptySnapShotInfo = new SnapshotInfo[] { new SnapshotInfo(na, na, na) };

        /// <summary>
        /// Read-only snapshot detail row bound to gexSnapshotInfo. Each null or empty value is
        /// stored as the N/A placeholder, so the card never shows a blank field.
        /// </summary>
        private class SnapshotInfo : ISnapshotInfo
        {
            private readonly string server;
            private readonly string database;
            private readonly string created;
 
            public SnapshotInfo(string server, string database, string created)
            {
                this.server = !string.IsNullOrEmpty(server) ? server : na;
                this.database = !string.IsNullOrEmpty(database) ? database : na;
                this.created = !string.IsNullOrEmpty(created) ? created : na;
            }

            /// <summary>
            /// Copies another ISnapshotInfo through the same normalisation; e.g. ServerName "" and
            /// DatabaseName "Sales" yield "N/A" and "Sales". A null argument throws
            /// NullReferenceException while the constructor arguments are read.
            /// </summary>
            public SnapshotInfo(ISnapshotInfo si)
                : this(si.ServerName, si.DatabaseName, si.DateCreated)
            { 
            }
 
            public string ServerName
            {
                get { return this.server; }
            }

            public string DatabaseName
            {
                get { return this.database; }
            }

            public string DateCreated
            {
                get { return this.created; }
            }
        }

        /// <summary>
        /// Raised with the raw snapshot text each time that text changes. The handler returns the
        /// details through an out parameter, or null when none are known.
        /// </summary>
        public event OnSnapshotInfoNeededEvent SnapshotInfoNeededEvent;

        #region Custom events
        /// <summary>
        /// Event raised when server has been changed in any way
        /// </summary>
        public event EventHandler ServerChanged;
        /// <summary>
        /// Event raised when the server options have been changed
        /// </summary>
        public event EventHandler ServerOptionsChanged;

        /// <summary>
        /// Lets a subscriber veto a file chosen in the browse dialog; returning false keeps the
        /// previous text.
        /// </summary>
        [Category("SelsaRen")]
        public event CheckFileEvent CheckSnapshot;
        #endregion

        #region Propeties

        /// <summary>
        /// Caption of the data source type label
        /// </summary>
        [Category("SelsaRen")]
        public string SourceCaption
        {
            get { return lblSource.Text; }
            set { lblSource.Text = value; }
        }

        /// <summary>
        /// Option to show or hide system databases
        /// </summary>
        [Category("SelsaRen")]
        public bool ShowSystemDatabases
        {
            get { return sqlServerDatasourceEditor.ShowSystemDatabases; }
            set { sqlServerDatasourceEditor.ShowSystemDatabases = value; }
        }

        /// <summary>
        /// Option to show or hide remember password check box
        /// </summary>
        [Category("SelsaRen")]
        public bool StorePasswordVisible
        {
            get
            {
                return storePasswordVisible;
            }
            set
            {
                // Stores the flag and pushes it to the SQL editor in one assignment.
                sqlServerDatasourceEditor.RememberPasswordVisible = storePasswordVisible = value;
            }
        }

        [Category("SelsaRen")]
        public string ServerCaption
        {
            get
            {
                return sqlServerDatasourceEditor.ServerNameCaption;
            }
            set
            {
                sqlServerDatasourceEditor.ServerNameCaption = value;
            }
        }

        [Category("SelsaRen")]
        public string AuthenticationCaption
        {
            get
            {
                return sqlServerDatasourceEditor.AuthenticationCaption;
            }
            set
            {
                sqlServerDatasourceEditor.AuthenticationCaption = value;
            }
        }

        [Category("SelsaRen")]
        public string WinAuthCaption
        {
            get
            {
                return sqlServerDatasourceEditor.WinAuthCaption;
            }
            set
            {
                sqlServerDatasourceEditor.WinAuthCaption = value;
            }
        }

        [Category("SelsaRen")]
        public string SQLAuthCaption
        {
            get
            {
                return sqlServerDatasourceEditor.SQLAuthCaption;
            }
            set
            {
                sqlServerDatasourceEditor.SQLAuthCaption = value;
            }
        }

        [Category("SelsaRen")]
        public string LoginCaption
        {
            get
            {
                return sqlServerDatasourceEditor.UserNameCaption;
            }
            set
            {
                sqlServerDatasourceEditor.UserNameCaption = value;
            }
        }

        [Category("SelsaRen")]
        public string PasswordCaption
        {
            get
            {
                return sqlServerDatasourceEditor.PasswordCaption;
            }
            set
            {
                sqlServerDatasourceEditor.PasswordCaption = value;
            }
        }

        [Category("SelsaRen")]
        public string StorePasswordCaption
        {
            get
            {
                return sqlServerDatasourceEditor.RememberPasswordText;
            }
            set
            {
                sqlServerDatasourceEditor.RememberPasswordText = value;
            }
        }

        [Category("SelsaRen")]
        public string DatabaseCaption
        {
            get
            {
                return sqlServerDatasourceEditor.DatabaseNameCaption;
            }
            set
            {
                sqlServerDatasourceEditor.DatabaseNameCaption = value;
            }
        }

        [Category("SelsaRen")]
        public bool AutoRefreshDatabases
        {
            get { return autoRefreshDatabases; }
            set { autoRefreshDatabases = value; }
        }

        [Category("SelsaRen")]
        public bool IsSnapshotInfoVisible
        {
            get
            {
                return isSnapshotInfoVisible;
            }
            set
            {
                // The grid's visibility and the stored flag are set together; the getter returns
                // the stored flag.
                gexSnapshotInfo.Visible = isSnapshotInfoVisible = value;
            }
        }

        [Category("SelsaRen")]
        public string HelpLinkLoginControl
        {
            set
            {
                SqlServerManagementForm.HelpLink = value;
                SqlConnectionOptionsForm.HelpLink = value;
            }
        }

        [Category("SelsaRen")]
        public string HelpLinkSqlServerManager
        {
            get { return SqlServerManagementForm.HelpLink; }
            set { SqlServerManagementForm.HelpLink = value; }
        }

        [Category("SelsaRen")]
        public string HelpLinkOptions
        {
            get { return SqlConnectionOptionsForm.HelpLink; }
            set { SqlConnectionOptionsForm.HelpLink = value; }
        }

        [Category("SelsaRen")]
        public bool ServerFieldEnabled
        {
            get
            {
                return sqlServerDatasourceEditor.ServerFieldEnabled;
            }
            set
            {
                sqlServerDatasourceEditor.ServerFieldEnabled = value;
            }
        }

        [Category("SelsaRen")]
        public bool DatabaseFieldEnabled
        {
            get
            {
                return sqlServerDatasourceEditor.DatabaseFieldEnabled;
            }
            set
            {
                sqlServerDatasourceEditor.DatabaseFieldEnabled = value;
            }
        }

        [Category("SelsaRen")]
        public bool AuthenticationFieldEnabled
        {
            get
            {
                return sqlServerDatasourceEditor.AuthenticationFieldEnabled;
            }
            set
            {
                sqlServerDatasourceEditor.AuthenticationFieldEnabled = value;
            }
        }

        [Category("SelsaRen")]
        public bool ShowOptionsLink
        {
            get
            {
                return sqlServerDatasourceEditor.ShowOptionsLink;
            }
            set
            {
                sqlServerDatasourceEditor.ShowOptionsLink = value;
            }
        }

        public string PromptChooseDatabase
        {
            get
            {
                return sqlServerDatasourceEditor.PromptChooseDatabase;
            }
            set
            {
                sqlServerDatasourceEditor.PromptChooseDatabase = value;
            }
        }

        #endregion

        #region Overriden functions

        /// <summary>
        /// Ignores dirty notifications while loadingState is true. This covers changes made inside
        /// the try block of LoadOptions, including OptionsChanged events that the child editors
        /// raise during loading.
        /// </summary>
        protected override void SetDirty()
        {
            if (loadingState == false)
                base.SetDirty();
        }

        /// <summary>
        /// Re-raises the SQL editor's ServerChanged event with this control as sender; nothing
        /// happens when no handler is attached.
        /// </summary>
        private void OnServerShanged()
        {
            if (ServerChanged != null)
                ServerChanged(this, EventArgs.Empty);
        }

        private void OnServerOptionsChanged()
        {
            if (ServerOptionsChanged != null)
                ServerOptionsChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Public functions

        /// <summary>
        /// Loads settings for this user control from the given database info
        /// </summary>
        public void LoadOptions(IDatabaseInfo dbInfo, bool dbInfoIsCorrect)
        {
            // Loads with doPopulate set to false.
            LoadOptions(dbInfo, dbInfoIsCorrect, false);
        }

        /// <summary>
        /// Loads settings for this user control from the given database info
        /// </summary>
        /// <param name="dbInfo">database being edited</param>
        public void LoadOptions(IDatabaseInfo dbInfo, bool dbInfoIsCorrect, bool doPopulate)
        {
            if (DesignMode)
                return;

            // Selecting the source type first decides which panel the rest of the load fills. The
            // value must be one of the available types, or the setter throws
            // ArgumentOutOfRangeException. This assignment runs before loadingState is raised.
            SourceType = dbInfo.SourceType;

            // A backup source fills only the backup editor. Snapshot and SQL fields keep their
            // values, and loadingState is not raised on this path.
            if (dbInfo.SourceType == DataSourceType.Backup)
            {
                IBackupDatasource backupDataSource = dbInfo as IBackupDatasource;
                // Backup settings are read only from an object that also implements
                // IBackupDatasource; anything else is rejected with ArgumentException.
                if (backupDataSource == null)
                    throw new ArgumentException();

                // clone backup info
                axBackupDataSourceEditor.BackupInfo = backupDataSource.BackupInfo.Clone();
                return;
            }

            try
            {
                // While true, SetDirty calls caused by the assignments below are ignored.
                loadingState = true;

                SnapshotFilename = dbInfo.SnapshotFilename;
                sqlServerDatasourceEditor.Initialize(dbInfo, dbInfoIsCorrect, doPopulate);

                // Unless data mode is on or Clone asked to keep the source type, the source is
                // inferred from the stored snapshot name. A null or empty name selects Database,
                // and any other text selects Snapshot.
                if (dataMode == false && preserveSourceType == false)
                    IsDatabaseSource = string.IsNullOrEmpty(dbInfo.SnapshotFilename);

                // Re-syncs panel visibility and isDatabaseSource with the combo after the source
                // may have changed.
                CheckInterface();
            }
            finally
            {
                // The finally block clears the flag even when Initialize or a setter throws, so
                // later user edits mark the control dirty again.
                loadingState = false;
            }
        }

        /// <summary>
        /// Loads with populating enabled. doNotModifySourceType only skips the inference from the
        /// snapshot name; SourceType is still taken from dbInfo. The flag is reset after the load.
        /// </summary>
        public void Clone(IDatabaseInfo dbInfo, bool doNotModifySourceType)
        {
            preserveSourceType = doNotModifySourceType;
            LoadOptions(dbInfo, true, true);
            preserveSourceType = false;
        }

        /// <summary>
        /// Stores current server settings of this user control
        /// </summary>
        public void SaveOptions()
        {
            if (DesignMode)
                return;

            // Only a database source with a server name is saved. Snapshot and backup selections,
            // and an empty server name, return without writing anything.
            if (IsDatabaseSource == false)
                return;

            if (string.IsNullOrEmpty(ServerName) == true)
                return;

            // IO failures from the editor are shown to the user and not rethrown; any other
            // exception reaches the caller.
            try
            {
                sqlServerDatasourceEditor.SaveOptions();
            }
            catch (IOException ex)
            {
                MetroMessage.Exception(ex);
            }
        }

        /// <summary>
        /// Checks the connection to the selected data source
        /// </summary>
        /// <returns>true if the data source can be used, otherwise false</returns>
        public bool CheckConnect()
        {
            // Backup asks its editor. Snapshot only checks that a file name is present, not that
            // the file exists, and because SnapshotFilename is empty in data mode that case yields
            // false. Database and any other value fall through to the SQL editor's
            // CheckConnection.
            switch (SourceType)
            {
                case DataSourceType.Backup:
                    return axBackupDataSourceEditor.CheckConnection();
                case DataSourceType.Snapshot:
                    return !string.IsNullOrEmpty(SnapshotFilename);
            }
            return sqlServerDatasourceEditor.CheckConnection();
        }

        /// <summary>
        /// Applies GUI language to the control
        /// </summary>
        protected override void ApplyUILanguage()
        {
            // The base runs first, then the captions are set. The column indexes follow the grid
            // layout: 0 is the server, 1 the database and 2 the creation date.
            base.ApplyUILanguage();
            lblSource.Text = GuiStrings.DataSourceType;
            lblSnapshot.Text = GuiStrings.Snapshot;

            // Snapshot info
            gexSnapshotInfo.RootTable.Columns[0].Caption = GuiStrings.Server;
            gexSnapshotInfo.RootTable.Columns[1].Caption = GuiStrings.Database;
            gexSnapshotInfo.RootTable.Columns[2].Caption = GuiStrings.CreatedLabel;
        }

        /// <summary>
        /// Checks if user control have all required values filled in by user
        /// </summary>
        /// <returns>true if all required values have been filled in, otherwise false</returns>
        public bool CheckFilled()
        {
            // Silent variant: it validates without showing any message box.
            return CheckCorrectness(true);
        }

        /// <summary>
        /// Checks if user control have all required values filled in by user
        /// </summary>
        /// <returns>true if all required values have been filled in, otherwise false</returns>
        public bool CheckCorrectness()
        {
            // Interactive variant: a failing check shows a warning to the user.
            return CheckCorrectness(false);
        }

        /// <summary>
        /// Control databases as source. true is database, false is snapshot
        /// </summary>
        public bool IsDatabaseSource
        {
            get { return isDatabaseSource; }
            set
            {
                isDatabaseSource = value;
                // True selects Database and false selects Snapshot, so this setter never picks
                // Backup. CheckInterface then overwrites isDatabaseSource from what the combo
                // actually selected.
                cmbSourceType.SelectedValue = value ? DataSourceType.Database : DataSourceType.Snapshot;
                CheckInterface();
            }
        }

        public bool DataMode
        {
            get
            {
                return dataMode;
            }
            set
            {
                dataMode = value;

                // Turning data mode on forces a database source. Turning it off only re-enables
                // the combo and leaves the current source selected.
                if (dataMode == true)
                    IsDatabaseSource = true;
                cmbSourceType.Enabled = dataMode == false;
            }
        }

        public bool IsSourceTypeVisible
        {
            get { return isSourceTypeVisible; }
            // Hides or shows the label and the combo together; the selected source type is
            // unchanged.
            set { lblSource.Visible = cmbSourceType.Visible = isSourceTypeVisible = value; }
        }

        public bool IsServerOnly
        {
            get { return isServerOnly; }
            set
            {
                isServerOnly = value;
                // True also hides the source-type row and enters data mode. False only clears this
                // flag and the editor's setting, without showing the row again or leaving data
                // mode.
                if (isServerOnly == true)
                {
                    IsSourceTypeVisible = false;
                    DataMode = true;
                }

                sqlServerDatasourceEditor.IsServerOnly = value;
            }
        }

        internal int DatabasePanelHeight
        {
            get { return sqlServerDatasourceEditor.DatabasePanelHeight; }
        }
        #endregion

        #region Private functions
        /// <summary>
        /// Dispatches validation on the selected source type, and silentMode suppresses message
        /// boxes. With no selection SourceType reads as Database, so the database settings are
        /// validated. Any other value returns false.
        /// </summary>
        public bool CheckCorrectness(bool silentMode)
        {
            switch (SourceType)
            {
                case DataSourceType.Backup:
                    return axBackupDataSourceEditor.ValidateBackup(silentMode);
                case DataSourceType.Database:
                    return ValidateDbSettings(silentMode);
                case DataSourceType.Snapshot:
                    return ValidateShapshot(silentMode);
            }
            return false;
        }

        private bool ValidateShapshot(bool silentMode)
        {
            // The text is trimmed before the existence check; e.g. " C:\snap\a.snp " checks
            // "C:\snap\a.snp". File.Exists returns false for an empty string, so an empty box
            // fails validation.
            string text = edtSnapshot.Text.Trim();
            if (File.Exists(text))
                return true;

            if (!silentMode)
                MetroMessage.Warning(
                    string.Format(GuiStrings.FileNotFoundFmt, text),
                    MessageBoxButtons.OK);

            return false;
        }

        private bool ValidateDbSettings(bool silentMode)
        {
            return sqlServerDatasourceEditor.ValidateUserInput(silentMode);
        }
        #endregion

        #region Constructors

        public AxConnectToDB()
        {
            // The designer must build the children before the combo is filled.
            // SetAvailableDataSources then selects the first available type, which is Database
            // under the default mask, and CheckInterface shows the matching panel.
            InitializeComponent();
            SetAvailableDataSources(m_availableDataSourceTypes);
            CheckInterface();
            // Placeholder row, so the card shows N/A before any snapshot text is entered.
            gexSnapshotInfo.DataSource = emptySnapShotInfo;

            // NOTE: keeping the browse button as high as the snapshot edit box
            btnBrowse.Height = edtSnapshot.Height;
            // Keeps the button height in step whenever the edit box resizes, for example after a
            // font change.
            edtSnapshot.SizeChanged += new EventHandler(edtSnapshot_SizeChanged);
            // Any change inside either child editor marks this control dirty, unless loadingState
            // is set.
            axBackupDataSourceEditor.OptionsChanged +=new OptionsChangedEvent(SetDirty);
            sqlServerDatasourceEditor.OptionsChanged += new OptionsChangedEvent(SetDirty);
            // Server events from the SQL editor are forwarded as this control's own events.
            sqlServerDatasourceEditor.ServerChanged += new EventHandler(sqlServerDatasourceEditor1_ServerChanged);
            sqlServerDatasourceEditor.ServerOptionsChanged += new EventHandler(sqlServerDatasourceEditor1_ServerOptionsChanged);
        }
    
        internal SelsaRen.Common.Settings.ServerInfo2 SelectedServer
        {
            get { return sqlServerDatasourceEditor.SelectedServer; }
        }

        private void sqlServerDatasourceEditor1_ServerChanged(object sender, EventArgs e)
        {
            OnServerShanged();
        }

        private void sqlServerDatasourceEditor1_ServerOptionsChanged(object sender, EventArgs e)
        {
            OnServerOptionsChanged();
        }

        private void edtSnapshot_SizeChanged(object sender, EventArgs e)
        {
            if (btnBrowse.Height != edtSnapshot.Height)
                btnBrowse.Height = edtSnapshot.Height;
        }

        /// <summary>
        /// Stores the mask and rebuilds the combo. The selection handler is detached while the
        /// items are cleared and re-added, so the intermediate selections do not reach
        /// InterfaceChanged. It is then called once directly to update the panels and mark the
        /// control dirty, and the finally block reattaches it even if the rebuild throws.
        /// </summary>
        public void SetAvailableDataSources(DataSourceType type)
        {
            m_availableDataSourceTypes = type;

            try
            {
                cmbSourceType.SelectedIndexChanged -= cmbSourceType_SelectedIndexChanged;
                UpdateDataSourceCombo();
                cmbSourceType_SelectedIndexChanged(this, EventArgs.Empty);
            }
            finally
            {
                cmbSourceType.SelectedIndexChanged += cmbSourceType_SelectedIndexChanged;
            }
        }

        private void UpdateDataSourceCombo()
        {
            // The previous selection is captured before Clear so it can be restored if its type is
            // still available.
            object currentValue = cmbSourceType.SelectedValue;
            cmbSourceType.Items.Clear();
            cmbSourceType.SelectedValue = null;

            Janus.Windows.EditControls.UIComboBoxItem item;

            // Each flag is tested alone, and its item is added only when that bit is set. For
            // example, the mask Database | Snapshot adds Database and Snapshot but not Backup.
            if ((DataSourceType.Backup == (m_availableDataSourceTypes & DataSourceType.Backup)))
            {
                item = cmbSourceType.Items.Add("Backup", DataSourceType.Backup);
                if (DataSourceType.Backup.Equals(currentValue))
                    cmbSourceType.SelectedItem = item;
            }

            if ((DataSourceType.Database == (m_availableDataSourceTypes & DataSourceType.Database)))
            {
                item = cmbSourceType.Items.Add("Database", DataSourceType.Database);
                if (DataSourceType.Database.Equals(currentValue))
                    cmbSourceType.SelectedItem = item;
            }

            if ((DataSourceType.Snapshot == (m_availableDataSourceTypes & DataSourceType.Snapshot)))
            {
                item = cmbSourceType.Items.Add("Snapshot", DataSourceType.Snapshot);
                if (DataSourceType.Snapshot.Equals(currentValue))
                    cmbSourceType.SelectedItem = item;
            }

            // If the old selection is no longer offered, the first item is chosen; e.g. Snapshot
            // selected and the mask narrowed to Database gives Database. With an empty mask there
            // are no items and the selection stays null.
            if (cmbSourceType.SelectedValue == null && cmbSourceType.Items.Count > 0)
                cmbSourceType.SelectedValue = cmbSourceType.Items[0].Value;
        }

        private void CheckInterface()
        {
            // One panel is shown for a recognised selection; with no selection the visibility is
            // left unchanged.
            if (DataSourceType.Database.Equals(cmbSourceType.SelectedValue))
            {
                sqlServerDatasourceEditor.Visible = true;
                tlpSnapshot.Visible = false;
                axBackupDataSourceEditor.Visible = false;
            }
            else if (DataSourceType.Snapshot.Equals(cmbSourceType.SelectedValue))
            {
                sqlServerDatasourceEditor.Visible = false;
                tlpSnapshot.Visible = true;
                axBackupDataSourceEditor.Visible = false;
            }
            else if (DataSourceType.Backup.Equals(cmbSourceType.SelectedValue))
            {
                sqlServerDatasourceEditor.Visible = false;
                tlpSnapshot.Visible = false;
                axBackupDataSourceEditor.Visible = true;
            }

            // Recomputed last from the combo, so it is false for Snapshot, Backup or no selection.
            isDatabaseSource = DataSourceType.Database.Equals(cmbSourceType.SelectedValue);
        }

        /// <summary>
        /// Used for source changes made through the combo: update the panels, then mark the control
        /// dirty.
        /// </summary>
        private void InterfaceChanged()
        {
            CheckInterface();
            SetDirty();
        }
        #endregion

        #region IDatabaseInfo Members

        [Browsable(false)]
        public string Login
        {
            get
            {
                return sqlServerDatasourceEditor.UserName;
            }
            set
            {
                sqlServerDatasourceEditor.UserName = value;
            }
        }

        /// <summary>
        /// Loads with populating enabled, and the source type is inferred from the snapshot name as
        /// usual.
        /// </summary>
        public void Clone(IDatabaseInfo dbInfo)
        {
            LoadOptions(dbInfo, true, true);
        }

        #endregion

        #region IBackupDatasource Members

        public string[] BackupFiles { get { return new string[0]; } set { } }

        #endregion

        #region INGDataStore Members

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The dialog opens at the current text and the remembered directory. A cancelled or
            // empty result leaves everything unchanged.
            string filename = DialogHelper.ShowOpenSnapShotDialog(edtSnapshot.Text, InitialDirectory);
            if (string.IsNullOrEmpty(filename) == false)
            {
                // A subscriber returning false vetoes the file, so the text, the directory and the
                // dirty state stay as they were.
                if (CheckSnapshot != null && CheckSnapshot(filename) == false)
                    return;

                // The new text goes through the TextChanged handler wired in the designer, which
                // refreshes the snapshot card.
                edtSnapshot.Text = filename;
                // Remembers the folder for the next browse and for the backup editor; e.g.
                // C:\snap\a.snp stores C:\snap.
                InitialDirectory = Path.GetDirectoryName(filename);
                SetDirty();
            }
        }

        private void cmbSourceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            InterfaceChanged();
        }

        [Browsable(false)]
        public bool TrustedConnection
        {
            get
            {
                return sqlServerDatasourceEditor.IntergratedSecurity;
            }
            set
            {
                sqlServerDatasourceEditor.IntergratedSecurity = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataSourceType SourceType
        {
            get
            {
                // Falls back to Database when the combo has no typed selection, for example when
                // no source types are available.
                if (cmbSourceType.SelectedValue is DataSourceType)
                    return (DataSourceType)cmbSourceType.SelectedValue;
                else
                    return DataSourceType.Database;
            }
            set
            {
                // Enum.IsDefined accepts only values equal to a declared member, so a combination
                // of flags that is not itself a declared member is rejected.
                if (Enum.IsDefined(typeof(DataSourceType), value) == false)
                    throw new ArgumentOutOfRangeException(string.Format("The value '{0}' is not valid.", value));

                // The value must lie within the available mask. With Database | Snapshot
                // available, Backup & mask is 0, which differs from Backup, so the setter throws.
                if ((value & m_availableDataSourceTypes) != value)
                    throw new ArgumentOutOfRangeException();

                cmbSourceType.SelectedValue = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ServerName
        {
            get
            {
                return sqlServerDatasourceEditor.ServerName;
            }
            set
            {
                sqlServerDatasourceEditor.ServerName = value;
            }
        }

        [Browsable(false)]
        public string ConnectionString
        {
            get
            {
                return "";
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Password
        {
            get
            {
                return sqlServerDatasourceEditor.Password;
            }
            set
            {
                sqlServerDatasourceEditor.Password = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SnapshotFilename
        {
            get
            {
                // Empty when data mode is on or the database source is selected. Otherwise, with
                // Snapshot, Backup or nothing selected, the text is returned trimmed.
                if (dataMode == true || IsDatabaseSource == true)
                    return string.Empty;
                return edtSnapshot.Text.Trim();
            }
            set
            {
                // The setter writes the raw text without trimming.
                edtSnapshot.Text = value;
            }
        }

        [Browsable(false)]
        public string DatabaseName
        {
            get
            {
                // In server-only mode the database name reads as empty whatever the editor holds;
                // the setter still writes through.
                if (isServerOnly == true)
                    return string.Empty;
                return sqlServerDatasourceEditor.DatabaseName;
            }
            set
            {
                sqlServerDatasourceEditor.DatabaseName = value;
            }
        }

        [Browsable(false)]
        public bool StoreEncryptedPassword
        {
            get
            {
                return sqlServerDatasourceEditor.RememberPassword;
            }
            set
            {
                sqlServerDatasourceEditor.RememberPassword = value;
            }
        }

        [Browsable(false)]
        [ReadOnly(true)]
        public uint Timeout
        {
            get
            {
                // Converts between the editor's int timeout and the interface's uint.
                return (uint)sqlServerDatasourceEditor.ConnectionTimeout;
            }
            set
            {
                sqlServerDatasourceEditor.ConnectionTimeout = (int)value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ExecutionTimeout
        {
            get
            {
                return sqlServerDatasourceEditor.ExecutionTimeout;
            }
            set
            {
                sqlServerDatasourceEditor.ExecutionTimeout = value;
            }
        }

        [Browsable(false)]
        public bool Pooling
        {
            get
            {
                return sqlServerDatasourceEditor.Pooling;
            }
            set
            {
                sqlServerDatasourceEditor.Pooling = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Encrypt
        {
            get
            {
                return sqlServerDatasourceEditor.Encrypt;
            }
            set
            {
                sqlServerDatasourceEditor.Encrypt = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string InitialDirectory
        {
            get
            {
                return initialDirectory;
            }
            set
            {
                initialDirectory = value;
                // The directory is mirrored into the backup editor as well.
                axBackupDataSourceEditor.InitialDirectory = value;
            }
        }
        #endregion

        /// <summary>
        /// Passes the untrimmed text to the subscriber. A non-null result is copied into a
        /// SnapshotInfo so that blank fields show N/A, while a null result or no subscriber
        /// restores the placeholder row.
        /// </summary>
        private void edtSnapshot_TextChanged(object sender, EventArgs e)
        {
            if (SnapshotInfoNeededEvent != null)
            {
                SnapshotInfoNeededEvent(edtSnapshot.Text, out m_snapshotInfo);
                if (m_snapshotInfo != null)
                    gexSnapshotInfo.DataSource = new ISnapshotInfo[] { new SnapshotInfo(m_snapshotInfo) };
                else
                {
                    SetEmptySnapshotDetails();
                }
            }
            else
            {
                SetEmptySnapshotDetails();
            }
        }

        private void SetEmptySnapshotDetails()
        {
            gexSnapshotInfo.DataSource = emptySnapShotInfo;
        }

        #region IBackupDatasource Members

        /// <summary>
        /// The getter returns the editor's collection itself, whereas LoadOptions assigns a clone.
        /// </summary>
        public BackupFileCollection BackupInfo
        {
            get
            {
                return axBackupDataSourceEditor.BackupInfo;
            }
            set
            {
                axBackupDataSourceEditor.BackupInfo = value;
            }
        }

        #endregion

        #region Server Refresh

        public event EventHandler ServerListChanged;

        protected void OnServerListChanged()
        {
            if (ServerListChanged != null)
                ServerListChanged(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// Delegates to the SQL editor, passing keepSelectedServer through.
        /// </summary>
        public void RefreshServerList(bool keepSelectedServer)
        {
            sqlServerDatasourceEditor.RefreshServerList(keepSelectedServer);
        }
        #endregion
    }
}
