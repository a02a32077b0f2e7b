// The history of an object or of the whole repository (the versions; the picked version's script beside the database's; apply a version to the database).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;
using SelsaRen.SourceControlUI.UI.Controls;

namespace SelsaRen.SourceControlUI.UI.Forms
{
    public class ViewAllHistoryForm : Form
    {
        private readonly NativeSCItem m_item;
        private readonly IDatabaseMappingInfo m_dmi;
        private readonly bool m_isProject;
        private readonly DataGridView m_versionsGrid = new DataGridView { ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, Dock = DockStyle.Top, Height = 160 };
        private readonly ListBox m_changes = new ListBox { Dock = DockStyle.Left, Width = 220 };
        private readonly MergeDiffTool m_diff = new MergeDiffTool { Dock = DockStyle.Fill };
        private List<ISCVersion> m_versions = new List<ISCVersion>();
        private SqlObjectInfo m_objectInfo;
        private Func<SqlObjectInfo, string> m_getObjectScript;
        private Func<string, IDatabaseMappingInfo, string> m_getScriptFromPath;
        private Action<string, IDatabaseMappingInfo, string> m_applyVersion;
        private Func<IDatabaseMappingInfo, SqlObjClass, string, string, NativeSCItem> m_getOmi;
        private string m_currentPath;
        private string m_currentTempPath;

        /// <summary>
        /// History of one object.
        /// </summary>
        public ViewAllHistoryForm(string name, SqlObjClass objectType, NativeSCItem item, NativeSCItem parentItem, IDatabaseMappingInfo dmi)
            : this(string.Format("History: {0} ({1})", name, objectType), item, dmi, false)
        {
        }

        /// <summary>
        /// History of the repository the database is linked to.
        /// </summary>
        public ViewAllHistoryForm(string server, string repository, NativeSCItem item, IDatabaseMappingInfo dmi)
            : this(string.Format("History: {0} {1}", server, repository), item, dmi, true)
        {
        }

        private ViewAllHistoryForm(string title, NativeSCItem item, IDatabaseMappingInfo dmi, bool isProject)
        {
            m_item = item;
            m_dmi = dmi;
            m_isProject = isProject;
            Text = title;
            Size = new Size(900, 600);
            var content = new Panel();
            content.Controls.Add(m_diff);
            if (isProject)
                content.Controls.Add(m_changes);
            content.Controls.Add(m_versionsGrid);
            var apply = new Button { Text = "Apply to database", AutoSize = true };
            apply.Click += (s, e) =>
            {
                if (m_currentPath != null)
                    m_applyVersion?.Invoke(m_currentPath, m_dmi, m_currentTempPath);
            };
            var reload = new Button { Text = "Reload", AutoSize = true };
            reload.Click += (s, e) => OnReloadObjectScript?.Invoke(this, EventArgs.Empty);
            DialogLayout.Arrange(this, content, apply, reload, new Button { Text = "Close", DialogResult = DialogResult.Cancel });
            m_versionsGrid.SelectionChanged += (s, e) => ShowSelectedVersion();
            m_changes.SelectedIndexChanged += (s, e) => ShowChangedObject();
            Load += (s, e) => FillVersions();
        }

        public event Func<string, SqlObjClass> GetGridExObjsTypeIcons;
        public event EventHandler OnReloadObjectScript;

        public int ChangesetsNumber { get; set; }

        public void SetSqlObjectInfo(SqlObjectInfo info, Func<SqlObjectInfo, string> getObjectScript)
        {
            m_objectInfo = info;
            m_getObjectScript = getObjectScript;
        }

        public void SetSqlObjectScriptCallback(Func<string, IDatabaseMappingInfo, string> getScriptFromPath)
        {
            m_getScriptFromPath = getScriptFromPath;
        }

        public void SetApplyVersionCallback(Action<string, IDatabaseMappingInfo, string> applyVersion)
        {
            m_applyVersion = applyVersion;
        }

        public void GetOmi(Func<IDatabaseMappingInfo, SqlObjClass, string, string, NativeSCItem> getOmi)
        {
            m_getOmi = getOmi;
        }

        /// <summary>
        /// Shows the selected version again beside the database's current script.
        /// </summary>
        public void ReloadCurrentScript()
        {
            if (m_isProject)
                ShowChangedObject();
            else
                ShowSelectedVersion();
        }

        private ISCVersion SelectedVersion =>
            m_versionsGrid.CurrentRow != null && m_versionsGrid.CurrentRow.Index < m_versions.Count ? m_versions[m_versionsGrid.CurrentRow.Index] : null;

        private void FillVersions()
        {
            IEnumerable<ISCVersion> versions = m_item.Versions.Cast<ISCVersion>().OrderByDescending(v => v.Date);
            if (ChangesetsNumber > 0)
                versions = versions.Take(ChangesetsNumber);
            m_versions = versions.ToList();
            m_versionsGrid.DataSource = m_versions.Select(v => new { Version = v.VersionNumber, v.Date, User = v.UserName, v.Comment, v.Label }).ToList();
        }

        private void ShowSelectedVersion()
        {
            var version = SelectedVersion;
            if (version == null)
                return;
            m_currentTempPath = Path.Combine(Path.GetTempPath(), "History", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_currentTempPath);
            if (m_isProject)
            {
                m_changes.Items.Clear();
                foreach (var change in m_item.GetListOfChangesForVersion(version, m_currentTempPath))
                    m_changes.Items.Add(change.Key);
                return;
            }
            m_item.GetByVersion(version.VersionNumber, m_currentTempPath);
            string file = Directory.GetFiles(m_currentTempPath, "*", SearchOption.AllDirectories).FirstOrDefault();
            m_currentPath = m_item.Location;
            string database = m_objectInfo != null && m_getObjectScript != null ? m_getObjectScript(m_objectInfo) : string.Empty;
            m_diff.SetCaption("Database", string.Format("Version {0}", version.VersionNumber));
            m_diff.CompareScripts(database ?? string.Empty, file == null ? string.Empty : File.ReadAllText(file));
        }

        private void ShowChangedObject()
        {
            var path = m_changes.SelectedItem as string;
            if (path == null)
                return;
            m_currentPath = path;
            string versionFile = Path.Combine(m_currentTempPath, path);
            string database = m_getScriptFromPath != null ? m_getScriptFromPath(path, m_dmi) : string.Empty;
            m_diff.SetCaption("Database", path);
            m_diff.CompareScripts(database ?? string.Empty, File.Exists(versionFile) ? File.ReadAllText(versionFile) : string.Empty);
        }
    }
}
