// Used by the console's start when no agent service is found: offers to install the agent on this
// machine with the agent's setup; OK when it is installed.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.Manage.UI.Forms
{
    public class InstallAgentForm : XtraForm
    {
        private readonly Label m_status = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
        private readonly Button m_install = new Button { Text = "Install" };

        public InstallAgentForm(string machineName)
        {
            Text = "Install agent";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(380, 110);
            m_status.Text = "No agent is installed on " + machineName + ". Install it now?";
            m_install.Click += InstallClick;
            Controls.Add(m_status);
            DialogLayout.AddButtons(this, m_install);
        }

        private async void InstallClick(object sender, EventArgs e)
        {
            m_install.Enabled = false;
            m_status.Text = "The agent is being installed...";
            bool installed = await AgentSetup.RunAsync();
            if (installed)
            {
                DialogResult = DialogResult.OK;
                return;
            }
            m_status.Text = "The agent could not be installed.";
            m_install.Enabled = true;
        }
    }
}
