using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using SelsaRen.Comply.Gui.Alerting.Models.Base;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Gui.InstanceManager
{
    /// <summary>
    /// The "add auditing instance" dialog: the machines the central knows an instance manager on, each with its SQL Server
    /// instances (a cluster with its nodes); the instances ticked are added through the central, which refuses them past the
    /// licence count.
    /// </summary>
    public class InstanceManagerControlViewModel : NotifyPropertyChanged<InstanceManagerControlViewModel>
    {
        private readonly BaseCommunicationViewModel m_communication = new BaseCommunicationViewModel();

        public InstanceManagerControlViewModel()
        {
            Servers = new ObservableCollection<ServerWrapper>();
        }

        public ObservableCollection<ServerWrapper> Servers { get; private set; }

        /// <summary>
        /// The central's instance managers (registered instances and connected managers), then each machine's instances.
        /// </summary>
        public async Task LoadServers()
        {
            var reply = await m_communication.SendMessageEx(new CommGetListOfInstanceManagers());
            if (!reply.Success || reply.Message.AuditingInstances == null)
            {
                return;
            }

            foreach (var hostName in reply.Message.AuditingInstances.Select(i => i.HostName).Distinct())
            {
                var instancesReply = await m_communication.SendMessageEx(new CommRequestSqlServerInstaces { ServerName = hostName });
                AddServer(hostName, instancesReply);
            }
        }

        /// <summary>
        /// A machine's row from its instance manager's reply: a cluster when it names nodes (the central's list doesn't tell
        /// audited instances from machines: the instance manager refuses one already there).
        /// </summary>
        public ServerWrapper AddServer(string hostName, ReplyMessage<CommRequestSqlServerInstaces> reply)
        {
            bool isCluster = reply.Success && reply.Message.NodeNames != null && reply.Message.NodeNames.Count > 0;
            ServerWrapper server = isCluster ? new ClusterWrapper(hostName) : new ServerWrapper(hostName);
            if (isCluster)
            {
                ((ClusterWrapper)server).ClusterNodeNames.AddRange(reply.Message.NodeNames);
            }

            if (!reply.Success)
            {
                server.SetError(reply.Error, reply.FailureReason);
            }
            else if (reply.Message.SqlServerInstances != null)
            {
                foreach (var instanceName in reply.Message.SqlServerInstances.Keys)
                {
                    var instance = isCluster ? new ClusterNodeInstanceWrapper(instanceName) : new InstanceWrapper(instanceName);
                    instance.PropertyChanged += Instance_PropertyChanged;
                    server.Instances.Add(instance);
                }
            }

            Servers.Add(server);
            return server;
        }

        private void Instance_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnChildPropertyChanged(sender, e.PropertyName);
        }

        /// <summary>
        /// Something must be ticked; a cluster's instances are added on all its nodes or none, and only where every node
        /// runs an instance manager.
        /// </summary>
        public bool Validate(out string validationMessage)
        {
            validationMessage = null;
            if (!Servers.SelectMany(s => s.Instances).Any(i => i.Checked && !i.Audited))
            {
                validationMessage = GuiStrings.SelectAtLeastOneInstanceToAdd;
                return false;
            }

            foreach (var cluster in Servers.OfType<ClusterWrapper>().Where(c => c.Instances.Any(i => i.Checked)))
            {
                if (!cluster.IsComplyInstalledOnAllClusterNodes)
                {
                    validationMessage = string.Format(GuiStrings.ClusterInstancesMustBeAddedOnAllNodes, cluster.ServerName);
                    return false;
                }

                cluster.ShowClusterWarning = !cluster.IsComplyDeployedOnAllClusterNodes;
                if (cluster.ShowClusterWarning)
                {
                    validationMessage = string.Format(GuiStrings.InstallOnAllClusterNodesFirst, cluster.ServerName);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sends each ticked instance to the central to be audited; past the licence count the central adds none.
        /// </summary>
        public async Task AddComplyInstances()
        {
            foreach (var instance in Servers.SelectMany(s => s.Instances).Where(i => i.Checked && !i.Audited).ToList())
            {
                instance.ClearError();
                instance.IsInstalling = true;
                var reply = await m_communication.SendMessageEx(new CommComplyAddMessage(new InstanceData(instance.InstanceName, false, null), false), 5 * 60 * 1000);
                instance.IsInstalling = false;
                if (!reply.Success)
                {
                    instance.SetError(reply.Error, reply.FailureReason);
                }
                else if (reply.Message.LicenseLimitReached)
                {
                    instance.SetError(GuiStrings.LicenseLimitReached, GuiStrings.LicenseLimitReached);
                }
                else
                {
                    instance.Checked = false;
                    instance.Audited = true;
                }
            }
        }
    }
}
