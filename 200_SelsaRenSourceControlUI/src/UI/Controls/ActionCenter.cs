// The add-in's action center (AddinTheming sets the skin it is drawn with).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;

namespace SelsaRen.SourceControlUI.UI.Controls
{
    public delegate void GetGitBranchesHandler(object dmi, out string activeBranch, out List<string> branchesList);

    /// <summary>
    /// The commit page: the objects that differ between the database and source control, the two scripts of the
    /// selected one, a comment, and the buttons that commit, undo or refresh.
    /// </summary>
    public partial class ActionCenter : XtraUserControl
    {
        private readonly Label m_loadingMessage = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly ProgressBar m_progressBar = new ProgressBar { Dock = DockStyle.Top, Height = 8 };
        private readonly LinkLabel m_offlineLabel = new LinkLabel { AutoSize = true };
        private readonly Label m_refreshInfo = new Label { AutoSize = true, Visible = false };
        private readonly ComboBox m_branches = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Visible = false };
        private readonly DataGridView m_grid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
        private readonly MergeDiffTool m_mergeDiffTool = new MergeDiffTool { Dock = DockStyle.Bottom, Height = 200 };
        private readonly TextBox m_comment = new TextBox { Dock = DockStyle.Bottom, Multiline = true, Height = 48 };
        private readonly Button m_apply = new Button { Text = "Apply" };
        private readonly Button m_undo = new Button { Text = "Undo" };
        private readonly Button m_refresh = new Button { Text = "Refresh" };
        private readonly Button m_conflicts = new Button { Text = "Resolve conflicts" };
        private List<ICommitPageObject> m_datasource = new List<ICommitPageObject>();
        private bool m_workingOfflineOn;
        private bool m_fillingBranches;

        public ActionCenter()
        {
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            top.Controls.AddRange(new Control[] { m_refresh, m_offlineLabel, m_branches, m_refreshInfo });
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { m_apply, m_undo, m_conflicts });
            m_grid.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "CheckedForProcessing", HeaderText = string.Empty, Width = 24 });
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "ObjectType", HeaderText = "Type", ReadOnly = true });
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "DatabaseColumn", HeaderText = "Database", ReadOnly = true });
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "ChangeType", HeaderText = "Change", ReadOnly = true });
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "SourceControlColumn", HeaderText = "Source control", ReadOnly = true });
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "EditedBy", HeaderText = "Edited by", ReadOnly = true });
            Controls.Add(m_grid);
            Controls.Add(m_mergeDiffTool);
            Controls.Add(m_comment);
            Controls.Add(buttons);
            Controls.Add(m_progressBar);
            Controls.Add(m_loadingMessage);
            Controls.Add(top);

            m_apply.Click += (s, e) => ApplyButtonClicked?.Invoke(Dmi);
            m_undo.Click += (s, e) => UndoButtonClicked?.Invoke(this, SelectedObject);
            m_refresh.Click += (s, e) => RefreshButtonClicked?.Invoke(this, EventArgs.Empty);
            m_offlineLabel.LinkClicked += (s, e) => OfflineLabelClicked?.Invoke(this, Dmi);
            m_grid.SelectionChanged += (s, e) => GridExDifferencesSelection?.Invoke(SelectedObject as CommitPageObject, Dmi);
            m_grid.CellDoubleClick += (s, e) =>
            {
                if (SelectedObject is CommitPageObject cpo)
                {
                    if (cpo.ObjectType == SqlObjClass.StaticData)
                        MapAndRecompareStaticDataRow?.Invoke(this, new ObjectEventArgs(cpo));
                    else
                        OpenNewQueryWindow?.Invoke(this, new ObjectEventArgs(cpo));
                }
            };
            m_branches.SelectedIndexChanged += (s, e) =>
            {
                if (!m_fillingBranches && m_branches.SelectedItem != null)
                    ActiveBranchChanged?.Invoke((string)m_branches.SelectedItem);
            };
            m_branches.DropDown += (s, e) => FillBranches();
            SizeChanged += (s, e) =>
            {
                if (Width < 650 || Height < 400)
                    ActionCenterSizeChange?.Invoke();
            };
        }

        public static string Skin { get; set; }

        public event Action<IDatabaseMappingInfo> ApplyButtonClicked;
        public event EventHandler<object> UndoButtonClicked;
        public event EventHandler RefreshButtonClicked;
        public event Action<CommitPageObject, object> GridExDifferencesSelection;
        public event Action<object, IDatabaseMappingInfo> OfflineLabelClicked;
        public event Action ActionCenterSizeChange;
        public event EventHandler<ObjectEventArgs> MapAndRecompareStaticDataRow;
        public event EventHandler<ObjectEventArgs> OpenNewQueryWindow;
        public event Action<string> ActiveBranchChanged;
        public event GetGitBranchesHandler GetGitBranches;

        /// <summary>
        /// The database mapping whose objects the page compares.
        /// </summary>
        public IDatabaseMappingInfo Dmi { get; set; }

        public string ActiveServer { get; private set; }

        public string ActiveDatabase { get; private set; }

        /// <summary>
        /// True while the page loads or compares.
        /// </summary>
        public bool InProgress { get; private set; }

        public string RefreshInfoMessageDisplayed { get; private set; }

        public bool WorkingOfflineOn => m_workingOfflineOn;

        public MergeDiffTool MergeDiffTool => m_mergeDiffTool;

        public string Comment
        {
            get => m_comment.Text;
            set => m_comment.Text = value;
        }

        public bool RequireComment { get; set; }

        public bool ShowCommentBlock
        {
            get => m_comment.Visible;
            set => m_comment.Visible = value;
        }

        public string DefaultTool { get; set; }

        public string ShowDiffAs { get; set; }

        public bool ShowDiffsOnly { get; set; }

        private ICommitPageObject SelectedObject =>
            m_grid.CurrentRow != null && m_grid.CurrentRow.Index < m_datasource.Count ? m_datasource[m_grid.CurrentRow.Index] : null;

        /// <summary>
        /// Clears the page and shows the loading bar for the database the repository information names.
        /// </summary>
        public void PrepareControlForLoadingData(RepoInfo repoInfo, IWin32Window owner, bool onCommitManager)
        {
            OnUi(() =>
            {
                ActiveServer = repoInfo.ServerName;
                ActiveDatabase = repoInfo.DatabaseName;
                InProgress = true;
                m_datasource = new List<ICommitPageObject>();
                m_grid.DataSource = null;
                m_comment.Text = string.Empty;
                m_apply.Enabled = m_undo.Enabled = m_refresh.Enabled = false;
                m_fillingBranches = true;
                m_branches.Items.Clear();
                if (repoInfo.BranchesList != null)
                    m_branches.Items.AddRange(repoInfo.BranchesList.Cast<object>().ToArray());
                m_branches.SelectedItem = repoInfo.ActiveBranch;
                m_branches.Visible = repoInfo.BranchesList != null;
                m_fillingBranches = false;
                m_progressBar.Visible = m_loadingMessage.Visible = true;
            });
        }

        public void FillCommitPageDataSource(IList<ICommitPageObject> datasource, bool isFirstOpening)
        {
            m_datasource = datasource == null ? new List<ICommitPageObject>() : datasource.ToList();
            m_grid.DataSource = m_datasource;
            m_apply.Enabled = m_undo.Enabled = m_refresh.Enabled = true;
            m_comment.Enabled = true;
            m_conflicts.Visible = m_datasource.OfType<CommitPageObject>().Any(c => c.ActionType == SourceControlTool.ActionType.Conflict);
            InProgress = false;
            HideTheLoadingBar();
        }

        /// <summary>
        /// The objects the page shows, with the check marks the user set.
        /// </summary>
        public IList<ICommitPageObject> GetCommitPageDatasource()
        {
            m_grid.EndEdit();
            return m_datasource;
        }

        public void SetLoadingMessage(string message)
        {
            OnUi(() => m_loadingMessage.Text = message);
        }

        public void SetProgressBarMaximum(int maximum)
        {
            OnUi(() =>
            {
                m_progressBar.Value = 0;
                m_progressBar.Maximum = maximum;
            });
        }

        public void FillProgressBar(int value)
        {
            OnUi(() => m_progressBar.Value = Math.Min(value, m_progressBar.Maximum));
        }

        public void HideTheLoadingBar()
        {
            OnUi(() => m_progressBar.Visible = m_loadingMessage.Visible = false);
        }

        public void DisableButtonsAndComment()
        {
            OnUi(() =>
            {
                InProgress = true;
                m_apply.Enabled = m_undo.Enabled = m_refresh.Enabled = false;
                m_comment.Enabled = false;
            });
        }

        public void HideConflictControls()
        {
            OnUi(() => m_conflicts.Visible = false);
        }

        public void SetCommentLength(int maxLength)
        {
            OnUi(() => m_comment.MaxLength = maxLength > 0 ? maxLength : 32767);
        }

        public void SetHeaders(string localHeader, string remoteHeader)
        {
            m_mergeDiffTool.SetCaption(localHeader, remoteHeader);
        }

        public void SetTextToCompare(string localScript, string remoteScript, SqlObjClass type = 0, bool useLineHighlighting = false)
        {
            var onlyDiffs = ShowDiffsOnly && (type & (SqlObjClass.Function | SqlObjClass.View | SqlObjClass.Procedure | SqlObjClass.Trigger | SqlObjClass.DDLTrigger)) != 0;
            m_mergeDiffTool.CompareScripts(localScript, remoteScript, onlyDiffs, useLineHighlighting);
        }

        /// <summary>
        /// Shows or hides the offline link: the repository cannot be reached (or is used offline).
        /// </summary>
        public void SetWorkingOfflineLabel(bool repositoryAvailable, bool isDistributed)
        {
            OnUi(() =>
            {
                m_workingOfflineOn = !repositoryAvailable;
                m_offlineLabel.Text = repositoryAvailable ? string.Empty : "Working offline";
                m_offlineLabel.Visible = !repositoryAvailable;
            });
        }

        /// <summary>
        /// Shows a message asking for a refresh, or hides it.
        /// </summary>
        public void ShowRefreshInfo(bool show, string message = null)
        {
            OnUi(() =>
            {
                RefreshInfoMessageDisplayed = show ? message : null;
                m_refreshInfo.Text = message ?? string.Empty;
                m_refreshInfo.Visible = show;
            });
        }

        /// <summary>
        /// Selects the row of the named object; with onlyThis the other rows are unchecked.
        /// </summary>
        public void SingleObjectActions(string name, bool onlyThis)
        {
            for (int i = 0; i < m_datasource.Count; i++)
            {
                var match = m_datasource[i].Name == name;
                if (onlyThis && m_datasource[i] is CommitPageObject cpo)
                    cpo.CheckedForProcessing = match;
                if (match && i < m_grid.Rows.Count)
                    m_grid.CurrentCell = m_grid.Rows[i].Cells[0];
            }
            m_grid.Refresh();
        }

        /// <summary>
        /// Checks every object whose change comes from source control, to apply it to the database.
        /// </summary>
        public void GetLatestFromSc()
        {
            foreach (var cpo in m_datasource.OfType<CommitPageObject>())
                cpo.CheckedForProcessing = string.IsNullOrEmpty(cpo.DatabaseColumn) || cpo.ActionType == SourceControlTool.ActionType.UpToDate;
            m_grid.Refresh();
        }

        private void FillBranches()
        {
            if (GetGitBranches == null)
                return;
            GetGitBranches(Dmi, out string activeBranch, out List<string> branches);
            m_fillingBranches = true;
            m_branches.Items.Clear();
            if (branches != null)
                m_branches.Items.AddRange(branches.Cast<object>().ToArray());
            m_branches.SelectedItem = activeBranch;
            m_fillingBranches = false;
        }

        private void OnUi(Action action)
        {
            if (InvokeRequired && IsHandleCreated)
                BeginInvoke(action);
            else
                action();
        }
    }
}
