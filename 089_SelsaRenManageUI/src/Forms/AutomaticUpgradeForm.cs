// Used by the console's start and the repository install when the agent or the repository is
// older than the console: upgrades the agent with the agent's setup; OK when it ends well, Abort when it fails.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.Manage.UI.Forms
{
    public class AutomaticUpgradeForm : XtraForm
    {
        public AutomaticUpgradeForm()
        {
            Text = "Upgrading";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(360, 90);
            var cancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            Controls.Add(new Label { Text = "The agent is being upgraded...", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
            Controls.Add(cancel);
            CancelButton = cancel;
        }

        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);
            bool upgraded = await AgentSetup.RunAsync();
            if (Visible)
                DialogResult = upgraded ? DialogResult.OK : DialogResult.Abort;
        }
    }
}
