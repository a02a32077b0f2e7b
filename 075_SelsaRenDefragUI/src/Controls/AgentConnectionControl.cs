using System;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Defrag.Shared.Services;
using SelsaRen.Defrag.UI.Clients;

namespace SelsaRen.Defrag.UI.Controls
{
    /// <summary>
    /// Where the agent answers (its endpoint address), whether to install it on this machine and under which service
    /// account (LocalSystem, LocalService, NetworkService, or a user with domain and password), and a progress bar
    /// shown while the connection is made. ConnectAsync opens the agent's configuration service.
    /// </summary>
    public class AgentConnectionControl : XtraUserControl
    {
        private readonly TextEdit m_endpoint = new TextEdit { Dock = DockStyle.Fill };
        private readonly CheckEdit m_install = new CheckEdit { Dock = DockStyle.Fill, Text = "Install the agent on this machine" };
        private readonly ComboBoxEdit m_account = new ComboBoxEdit { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextEdit m_username = new TextEdit { Dock = DockStyle.Fill };
        private readonly TextEdit m_password = new TextEdit { Dock = DockStyle.Fill, UseSystemPasswordChar = true };
        private readonly TextEdit m_domain = new TextEdit { Dock = DockStyle.Fill };
        private readonly MarqueeProgressBarControl m_progress = new MarqueeProgressBarControl { Dock = DockStyle.Fill, Visible = false };

        public AgentConnectionControl()
        {
            m_account.Items.AddRange(new object[] { "LocalSystem", "LocalService", "NetworkService", "User" });
            m_account.SelectedIndex = 0;
            m_install.CheckedChanged += (s, e) => UpdateAccountFields();
            m_account.SelectedIndexChanged += (s, e) => UpdateAccountFields();

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            AddRow(layout, "Agent address", m_endpoint);
            AddRow(layout, null, m_install);
            AddRow(layout, "Account", m_account);
            AddRow(layout, "User name", m_username);
            AddRow(layout, "Password", m_password);
            AddRow(layout, "Domain", m_domain);
            AddRow(layout, null, m_progress);
            Controls.Add(layout);
            UpdateAccountFields();
        }

        public string EndpointAddress { get => m_endpoint.Text; set => m_endpoint.Text = value ?? string.Empty; }

        public bool NeedsToInstall { get => m_install.Checked; set => m_install.Checked = value; }

        public string Account => m_account.SelectedItem as string;

        public string Username => m_username.Text;

        public string Password => m_password.Text;

        public string Domain => m_domain.Text;

        /// <summary>Whether the progress bar has a place in the control.</summary>
        public bool ShowsProgress { get; set; } = true;

        public void ShowProgress()
        {
            m_progress.Visible = ShowsProgress;
        }

        public void HideProgress()
        {
            m_progress.Visible = false;
        }

        /// <summary>
        /// Opens the configuration service of the agent at the endpoint address; the caller disposes it. A cancelled
        /// or failed open aborts the channel and throws.
        /// </summary>
        public async Task<IConfigurationService> ConnectAsync(CancellationToken cancellationToken)
        {
            var client = new ConfigurationServiceClient(EndpointAddress + "/defrag/configuration");
            try
            {
                using (cancellationToken.Register(client.Abort))
                    await Task.Factory.FromAsync(client.InnerChannel.BeginOpen, client.InnerChannel.EndOpen, null);
                cancellationToken.ThrowIfCancellationRequested();
                return client;
            }
            catch
            {
                client.Abort();
                throw;
            }
        }

        private void UpdateAccountFields()
        {
            m_account.Enabled = NeedsToInstall;
            bool user = NeedsToInstall && Account == "User";
            m_username.Enabled = m_password.Enabled = m_domain.Enabled = user;
        }

        private static void AddRow(TableLayoutPanel layout, string caption, Control control)
        {
            int row = layout.RowCount++;
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            if (caption != null)
                layout.Controls.Add(new LabelControl { Text = caption, Anchor = AnchorStyles.Left }, 0, row);
            layout.Controls.Add(control, 1, row);
        }
    }
}
