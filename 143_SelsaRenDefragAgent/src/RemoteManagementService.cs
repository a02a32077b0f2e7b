using System.ServiceModel;
using SelsaRen.Defrag.Shared.Data;

namespace SelsaRen.Defrag.Agent
{
    /// <summary>
    /// Agent management service that can accept web calls
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    internal class RemoteManagementService : AgentManagementService
    {
        /// <summary>
        /// Create an instance of remote management service
        /// </summary>
        public RemoteManagementService() : base(new DataContextFactory(Settings.Load()))
        {
        }
    }
}
