using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.Logging;
using SelsaRen.Defrag.UI.Extensions;

namespace SelsaRen.Defrag.UI
{
    /// <summary>
    /// Runs the agent's setup over the installed agent: OK when it ends well, Abort when it fails, Cancel when the
    /// user closes the form first.
    /// </summary>
    public class AgentUpdateForm : XtraForm
    {
        private const string AGENT_UPDATE_ARGUMENTS = "/SP /VERYSILENT /NOCANCEL /NORESTART";

        public AgentUpdateForm()
        {
            Text = "Updating agent";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(360, 90);
            var cancel = new SimpleButton { Text = "Cancel", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            Controls.Add(new LabelControl { Text = "The agent is being updated...", Dock = DockStyle.Fill });
            Controls.Add(cancel);
            CancelButton = cancel;
        }

        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);
            bool updated;
            try
            {
                updated = await Task.Run(() =>
                {
                    var process = Process.Start(new ProcessStartInfo(Path.Combine(Program.ProgramFolder, Program.AgentSetupFileName),
                        AGENT_UPDATE_ARGUMENTS)
                    {
                        Verb = "runas",
                        CreateNoWindow = true,
                        UseShellExecute = true
                    });
                    if (process == null)
                        return false;
                    process.WaitForExit();
                    return process.ExitCode == 0;
                });
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message.RemoveLastDot());
                updated = false;
            }
            if (Visible)
                DialogResult = updated ? DialogResult.OK : DialogResult.Abort;
        }
    }
}
