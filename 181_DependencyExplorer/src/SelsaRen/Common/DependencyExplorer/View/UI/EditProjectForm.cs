// Used by the explorer control's New and Edit buttons: the project dialog, in its plainest form. It edits
// the server and database of the current project's session (a new project starts from the defaults and the last session);
// OK keeps the project as the current one, Cancel leaves the current project as it was.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.DependencyExplorer.Model;

namespace SelsaRen.Common.DependencyExplorer.View.UI
{
    public class EditProjectForm : XtraForm
    {
        private readonly AnalyzeProject m_project;
        private readonly TextBox m_server = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox m_database = new TextBox { Dock = DockStyle.Top };

        public EditProjectForm(bool edit)
        {
            if (edit && DeContext.Instance.CurrentProject != null)
                m_project = DeContext.Instance.CurrentProject;
            else
            {
                m_project = new AnalyzeProject();
                m_project.SetDefaults();
            }
            m_server.Text = m_project.CurrentSession.ServerName;
            m_database.Text = m_project.CurrentSession.DatabaseName;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            var btnCancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var btnOk = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            Controls.Add(buttons);
            Controls.Add(m_database);
            Controls.Add(new Label { Text = "Database", Dock = DockStyle.Top });
            Controls.Add(m_server);
            Controls.Add(new Label { Text = "Server", Dock = DockStyle.Top });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(360, 150);
            StartPosition = FormStartPosition.CenterParent;
            btnOk.Click += (sender, e) =>
            {
                m_project.CurrentSession.ServerName = m_server.Text;
                m_project.CurrentSession.DatabaseName = m_database.Text;
                DeContext.Instance.CurrentProject = m_project;
            };
        }
    }
}
