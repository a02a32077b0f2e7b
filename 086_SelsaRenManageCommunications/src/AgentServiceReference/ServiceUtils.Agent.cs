using SelsaRen.Manage.Communications.AgentServiceReference;

namespace SelsaRen.Manage.Communications
{
    public static partial class ServiceUtils
    {
        public static AgentClient GetAgentClient(string machineAddress)
        {
            return new AgentClient(GetTcpBinding(), new System.ServiceModel.EndpointAddress(GetAgentUri(machineAddress)));
        }
    }
}
