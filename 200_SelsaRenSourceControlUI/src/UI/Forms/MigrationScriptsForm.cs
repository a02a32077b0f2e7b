// The list of a database's migration scripts (edit or delete the selected one).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SelsaRen.SourceControlUI.UI.Forms
{
    public class MigrationScriptsForm : Form
    {
        private readonly string m_server;
        private readonly string m_database;
        private readonly DataGridView m_grid = new DataGridView { ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };
        private List<MigrationScriptContent> m_scripts = new List<MigrationScriptContent>();

        public MigrationScriptsForm(string server, string database)
        {
            m_server = server;
            m_database = database;
            Text = string.Format("Migration scripts: {0}", database);
            Size = new Size(640, 400);
            var edit = new Button { Text = "Edit" };
            var delete = new Button { Text = "Delete" };
            edit.Click += (s, e) => Raise(EditMigrationScript);
            delete.Click += (s, e) =>
            {
                var script = Selected;
                Raise(DeleteMigrationScript);
                if (script != null)
                    SetDataSource(m_scripts.Where(m => m != script).ToList());
            };
            DialogLayout.Arrange(this, m_grid, edit, delete, new Button { Text = "Close", DialogResult = DialogResult.Cancel });
        }

        public event Action<MigrationScriptContent, string, string> EditMigrationScript;
        public event Action<MigrationScriptContent, string, string> DeleteMigrationScript;

        private MigrationScriptContent Selected =>
            m_grid.CurrentRow != null && m_grid.CurrentRow.Index < m_scripts.Count ? m_scripts[m_grid.CurrentRow.Index] : null;

        public void SetDataSource(List<MigrationScriptContent> scripts)
        {
            m_scripts = scripts ?? new List<MigrationScriptContent>();
            m_grid.DataSource = m_scripts.Select(m => new { m.Name, m.FullyQualifiedName, m.Description, m.DeploymentOrder, m.Commited }).ToList();
        }

        private void Raise(Action<MigrationScriptContent, string, string> handler)
        {
            var script = Selected;
            if (script != null)
                handler?.Invoke(script, m_server, m_database);
        }
    }
}
