using System.ServiceModel;
using SelsaRen.Manage.AgentUpdater.AgentUpdaterServiceReference;
using SelsaRen.Manage.Communications.UIServiceReference;

namespace SelsaRen.Manage.Communications
{
    /// <summary>
    /// Creates the clients of the services the console, the agent and the agent updater host on net.tcp.
    /// The hosts (AgentServer, the console's UIServer) take their addresses and binding from here too.
    /// </summary>
    public static partial class ServiceUtils
    {
        private const int AgentPort = 8286;
        private const int UIPort = 8287;
        private const int AgentUpdaterPort = 8288;

        public static UIClient GetUIClient(string machineAddress)
        {
            return new UIClient(GetTcpBinding(), GetAddress(machineAddress, UIPort, "UI"));
        }

        public static AgentUpdaterClient GetAgentUpdaterClient(string machineAddress)
        {
            return new AgentUpdaterClient(GetTcpBinding(), GetAddress(machineAddress, AgentUpdaterPort, "AgentUpdater"));
        }

        public static string GetAgentUri(string machineAddress)
        {
            return GetAddress(machineAddress, AgentPort, "Agent").Uri.ToString();
        }

        public static string GetUIUri(string machineAddress)
        {
            return GetAddress(machineAddress, UIPort, "UI").Uri.ToString();
        }

        public static NetTcpBinding GetTcpBinding()
        {
            // files (agent updates, log files) travel in one message
            NetTcpBinding binding = new NetTcpBinding();
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            return binding;
        }

        private static EndpointAddress GetAddress(string machineAddress, int port, string service)
        {
            return new EndpointAddress(string.Format("net.tcp://{0}:{1}/{2}", machineAddress, port, service));
        }
    }
}
