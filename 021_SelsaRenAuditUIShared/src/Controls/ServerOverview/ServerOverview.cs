using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Audit.UI.Shared.Classes.ViewModel;

namespace SelsaRen.Audit.UI.Shared.Controls.ServerOverview
{
    /// <summary>
    /// The main window's status page: loads the overview of the node chosen in the
    /// servers tree through ServerOverviewViewModel (on a worker) and shows the central instance's global and
    /// own status, an audited instance's status, or the fix-server panel when the server cannot be reached.
    /// Reports whether the loaded data holds a problem.
    /// </summary>
    public class ServerOverview : BaseControl
    {
        private readonly ServerOverviewViewModel m_model = new ServerOverviewViewModel();
        private readonly Global m_global = new Global { Dock = DockStyle.Top };
        private readonly Central m_central = new Central { Dock = DockStyle.Fill };
        private readonly AuditedInstanceStatus m_audited = new AuditedInstanceStatus { Dock = DockStyle.Fill };
        private readonly FixServer m_fixServer = new FixServer { Dock = DockStyle.Fill };

        public event Action OnFixServer;
        public event Action ProblemOccured;
        public event Action ProblemResolved;

        public ServerOverview()
        {
            m_global.SetModel(m_model);
            m_central.SetModel(m_model);
            m_audited.SetModel(m_model);
            m_fixServer.OnFixClick += () => OnFixServer?.Invoke();
            Controls.Add(m_central);
            Controls.Add(m_audited);
            Controls.Add(m_fixServer);
            Controls.Add(m_global);
            ShowPage(null);
            m_model.DataFetchingDone += Model_DataFetchingDone;
        }

        public void LoadData(ServersTreeItemWrapper server)
        {
            if (server == null)
                return;

            Task.Run(() => m_model.LoadData(server));
        }

        private void Model_DataFetchingDone(ServersTreeItemWrapper server)
        {
            if (InvokeRequired)
            {
                BeginInvoke((Action<ServersTreeItemWrapper>)Model_DataFetchingDone, server);
                return;
            }

            ShowPage(server);

            if (m_model.HasProblem || m_model.HasActivationProblem)
                ProblemOccured?.Invoke();
            else
                ProblemResolved?.Invoke();
        }

        private void ShowPage(ServersTreeItemWrapper server)
        {
            bool connected = server != null && server.IsConnected;
            m_fixServer.Visible = server != null && !connected;
            m_global.Visible = connected && server.IsCentral;
            m_central.Visible = connected && server.IsCentral;
            m_audited.Visible = connected && !server.IsCentral;

            if (m_global.Visible)
            {
                m_global.LoadUI();
                m_central.LoadUI();
            }
            else if (m_audited.Visible)
                m_audited.LoadUI();
        }
    }
}
