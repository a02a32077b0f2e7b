using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Defrag.UI.Helpers;

namespace SelsaRen.Defrag.UI.Controls
{
    /// <summary>
    /// Lists the SQL Server instances of this machine and of the network (SqlServerInstanceEnumerator) to pick one.
    /// </summary>
    public class BrowseSqlServersDialog : XtraForm
    {
        private readonly ListBoxControl m_servers = new ListBoxControl { Dock = DockStyle.Fill };
        private readonly SimpleButton m_ok = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Enabled = false };

        public BrowseSqlServersDialog()
        {
            Text = "Browse for servers";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 300);

            var cancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(m_ok);
            Controls.Add(m_servers);
            Controls.Add(buttons);
            AcceptButton = m_ok;
            CancelButton = cancel;

            m_servers.SelectedIndexChanged += (s, e) => m_ok.Enabled = m_servers.SelectedItem != null;
            m_servers.DoubleClick += (s, e) => { if (m_servers.SelectedItem != null) { DialogResult = DialogResult.OK; Close(); } };
        }

        /// <summary>The picked instance name.</summary>
        public string SelectedServer => m_servers.SelectedItem as string;

        protected override async void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            UseWaitCursor = true;
            try
            {
                var local = await SqlServerInstanceEnumerator.EnumerateLocalAsync();
                AddServers(local);
                var network = await SqlServerInstanceEnumerator.EnumerateNetworkAsync();
                AddServers(network);
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Logging.Logger.Exception(ex);
            }
            finally
            {
                UseWaitCursor = false;
            }
        }

        private void AddServers(System.Collections.Generic.IEnumerable<string> servers)
        {
            if (IsDisposed)
                return;
            foreach (string server in servers.Where(s => !string.IsNullOrEmpty(s)))
                if (!m_servers.Items.Contains(server))
                    m_servers.Items.Add(server);
        }
    }
}
