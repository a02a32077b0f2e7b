// Used by the licence count check: lists the registered servers so that the user removes some from
// the central repository; OK once the checked ones are removed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.UI.Classes.Controller;

namespace SelsaRen.Manage.UI.Forms
{
    public class RemoveServers : XtraForm
    {
        private readonly CheckedListBox m_servers = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public RemoveServers()
        {
            Text = "Remove servers";
            Width = 420;
            Height = 360;
            StartPosition = FormStartPosition.CenterParent;
            foreach (SqlServerInfo server in XController.Repository?.GetAllServers() ?? new List<SqlServerInfo>())
            {
                m_servers.Items.Add(server);
            }
            Controls.Add(m_servers);
            DialogLayout.AddButtons(this, "Remove", OkClick);
        }

        private void OkClick(object sender, EventArgs e)
        {
            List<ServerInstance> checkedServers = m_servers.CheckedItems.Cast<SqlServerInfo>()
                .Where(server => server.DiscoveryParams?.ServerInstance != null)
                .Select(server => server.DiscoveryParams.ServerInstance).ToList();
            if (checkedServers.Count == 0)
                return;
            XController.Repository.DeleteServers(checkedServers);
            DialogResult = DialogResult.OK;
        }
    }
}
