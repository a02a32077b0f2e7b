using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using RunScript;
using RunScript.EventArguments;
using SelsaRen.Common.Db;

namespace SelsaRen.Common.UI.Forms
{
    /// <summary>
    /// Runs a script through a script runner and lists its progress and errors, or lists the
    /// messages of a syntax check.
    /// </summary>
    public class SQLScriptResults : Metro.MetroForm
    {
        private readonly ScriptRunner m_runner;
        private readonly TextReader m_script;
        private readonly ListBox lstMessages;
        private readonly ProgressBar pbProgress;
        private readonly Label lblStatus;
        private readonly Button btnClose;
        private bool m_running;

        private SQLScriptResults()
        {
            lblStatus = new Label { Dock = DockStyle.Top, Height = 24, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
            pbProgress = new ProgressBar { Dock = DockStyle.Top, Height = 18, Visible = false };
            lstMessages = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };
            btnClose = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Width = 75, Dock = DockStyle.Right };
            usrBottomBar.Controls.Add(btnClose);
            Controls.Add(lstMessages);
            Controls.Add(pbProgress);
            Controls.Add(lblStatus);
            lstMessages.BringToFront();
            CancelButton = btnClose;
            Text = "Results";
            Resizable = true;
            ClientSize = new System.Drawing.Size(600, 400);
            StartPosition = FormStartPosition.CenterParent;
        }

        public SQLScriptResults(ScriptRunner runner, TextReader script, long totalLines)
            : this()
        {
            m_runner = runner;
            m_script = script;
            pbProgress.Maximum = (int)Math.Min(int.MaxValue, Math.Max(1, totalLines));
            pbProgress.Visible = true;
            lblStatus.Text = "Executing...";
            m_runner.ProgressUpdate += Runner_ProgressUpdate;
            m_runner.Finish += Runner_Finish;
        }

        public SQLScriptResults(BaseServerMessage[] messages)
            : this()
        {
            lblStatus.Text = "Script parsing results:";
            foreach (BaseServerMessage message in messages)
            {
                lstMessages.Items.Add(string.Format("Line {0}: {1}", message.ScriptLine, message.Message));
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (m_runner != null)
            {
                m_running = true;
                m_runner.RunScriptAsync(m_script);
            }
        }

        private void Runner_ProgressUpdate(object sender, ProgressUpdateEventArgs e)
        {
            Post(() =>
            {
                pbProgress.Value = (int)Math.Min((ulong)pbProgress.Maximum, e.FirstLineNo);
                if (!e.IsSuccessed)
                {
                    lstMessages.Items.Add(string.Format("Line {0}: {1}", e.FirstLineNo, e.ErrorMessage));
                }
            });
        }

        private void Runner_Finish(object sender, FinishEventArgs e)
        {
            Post(() =>
            {
                m_running = false;
                pbProgress.Value = pbProgress.Maximum;
                lblStatus.Text = e.IsSuccessed
                    ? "Script executed successfully"
                    : string.Format("Script executed with {0} error(s)", e.ErrorCount);
                if (!string.IsNullOrEmpty(e.Message))
                {
                    lstMessages.Items.Add(e.Message);
                }
            });
        }

        private void Post(Action action)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (m_running && m_runner != null)
            {
                m_runner.EndExecution();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_runner != null)
            {
                m_runner.ProgressUpdate -= Runner_ProgressUpdate;
                m_runner.Finish -= Runner_Finish;
            }
            base.Dispose(disposing);
        }
    }
}
