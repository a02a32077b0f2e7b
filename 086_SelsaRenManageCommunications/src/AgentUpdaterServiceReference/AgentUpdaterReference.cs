// Service contract of the agent updater and its client proxy, in the form the service reference tool generates, with the operations the UI calls (AgentUpdaterController).
namespace SelsaRen.Manage.AgentUpdater.AgentUpdaterServiceReference {
    
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="AgentUpdaterServiceReference.IAgentUpdater")]
    public interface IAgentUpdater {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgentUpdater/Ping", ReplyAction="http://tempuri.org/IAgentUpdater/PingResponse")]
        bool Ping();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgentUpdater/StartAgentService", ReplyAction="http://tempuri.org/IAgentUpdater/StartAgentServiceResponse")]
        bool StartAgentService();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgentUpdater/StopAgentService", ReplyAction="http://tempuri.org/IAgentUpdater/StopAgentServiceResponse")]
        bool StopAgentService();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgentUpdater/CopyFileToServer", ReplyAction="http://tempuri.org/IAgentUpdater/CopyFileToServerResponse")]
        bool CopyFileToServer(string filename, byte[] data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgentUpdater/GetVersion", ReplyAction="http://tempuri.org/IAgentUpdater/GetVersionResponse")]
        System.Version GetVersion();
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class AgentUpdaterClient : System.ServiceModel.ClientBase<IAgentUpdater>, IAgentUpdater {
        
        public AgentUpdaterClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool Ping() {
            return base.Channel.Ping();
        }
        
        public bool StartAgentService() {
            return base.Channel.StartAgentService();
        }
        
        public bool StopAgentService() {
            return base.Channel.StopAgentService();
        }
        
        public bool CopyFileToServer(string filename, byte[] data) {
            return base.Channel.CopyFileToServer(filename, data);
        }
        
        public System.Version GetVersion() {
            return base.Channel.GetVersion();
        }
    }
}
