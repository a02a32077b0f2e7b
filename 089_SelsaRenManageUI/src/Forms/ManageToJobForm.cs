// Used by the hand-off of a server to the Job tool: picks what the Job tool does on the server
// (create, edit or delete a job) and the job's name, filled into the hand-off parameters.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Manage.Shared.Classes.Helpers;

namespace SelsaRen.Manage.UI.Forms
{
    public class ManageToJobForm : XtraForm
    {
        private readonly ManageToJobParameters m_parameters;
        private readonly ComboBox m_action = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly TextBox m_jobName = new TextBox { Width = 220 };

        public ManageToJobForm(ManageToJobParameters parameters, string serverName)
        {
            m_parameters = parameters;
            Text = "SQL Server Agent job on " + serverName;
            Width = 380;
            Height = 170;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            m_action.Items.AddRange(new object[] { Jobs.create, Jobs.edit, Jobs.delete });
            m_action.SelectedIndex = 0;
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            table.Controls.Add(new Label { Text = "Action", AutoSize = true }, 0, 0);
            table.Controls.Add(m_action, 1, 0);
            table.Controls.Add(new Label { Text = "Job name", AutoSize = true }, 0, 1);
            table.Controls.Add(m_jobName, 1, 1);
            Controls.Add(table);
            AcceptButton = DialogLayout.AddButtons(this, "OK", OkClick);
        }

        private void OkClick(object sender, EventArgs e)
        {
            m_parameters.Job = (Jobs)m_action.SelectedItem;
            m_parameters.JobName = m_jobName.Text.Trim().Length > 0 ? new List<string> { m_jobName.Text.Trim() } : new List<string>();
            DialogResult = DialogResult.OK;
        }
    }
}
