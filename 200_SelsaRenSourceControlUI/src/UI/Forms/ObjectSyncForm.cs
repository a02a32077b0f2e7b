// The sync summary dialog over the sync view (summaries, warnings, parse errors and the script to run); OK runs the script, "Open script" hands it on.
using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlUI.UI.Controls;

namespace SelsaRen.SourceControlUI.UI.Forms
{
    public class ObjectSyncForm : Form, IUISyncForm
    {
        private readonly string m_syncScript;
        private readonly Button m_openScript = new Button { Text = "Open script", AutoSize = true };
        private readonly StatusStrip m_statusBar = new StatusStrip();
        private readonly ToolStripStatusLabel m_database = new ToolStripStatusLabel();
        private readonly ToolStripStatusLabel m_label = new ToolStripStatusLabel();

        public ObjectSyncForm(Summary[] summaries, Warning[] warnings, string[] errors, string syncScript, bool scriptDependencies, bool readOnly)
        {
            m_syncScript = syncScript;
            Text = "Synchronization";
            Size = new Size(820, 560);
            var view = new ObjecySyncCtrl();
            view.Initialize(summaries, warnings, errors, syncScript);
            m_openScript.Click += (s, e) => OpenScript?.Invoke(m_syncScript);
            m_statusBar.Items.Add(m_database);
            m_statusBar.Items.Add(m_label);
            Controls.Add(m_statusBar);
            var run = new Button { Text = "Run", DialogResult = DialogResult.OK, Enabled = !readOnly };
            DialogLayout.Arrange(this, view, run, m_openScript, new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
        }

        public event OpenScriptHandler OpenScript;

        public bool ShowOpenScriptButton
        {
            get => m_openScript.Visible;
            set => m_openScript.Visible = value;
        }

        public void SetStatusBar(string database, string label = null)
        {
            m_database.Text = database;
            m_label.Text = label ?? string.Empty;
        }
    }
}
