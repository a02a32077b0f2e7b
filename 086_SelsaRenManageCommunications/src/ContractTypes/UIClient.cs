// Client proxy of the IUI service contract, in the form the service reference tool generates for it.
namespace SelsaRen.Manage.Communications.UIServiceReference {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class UIClient : System.ServiceModel.ClientBase<IUI>, IUI {
        
        public UIClient() {
        }
        
        public UIClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public UIClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool Ping() {
            return base.Channel.Ping();
        }
        
        public System.Threading.Tasks.Task<bool> PingAsync() {
            return base.Channel.PingAsync();
        }
        
        public void UpdateJobStatus(int jobId, SelsaRen.Manage.Shared.Enums.JobStatusEnum status) {
            base.Channel.UpdateJobStatus(jobId, status);
        }
        
        public System.Threading.Tasks.Task UpdateJobStatusAsync(int jobId, SelsaRen.Manage.Shared.Enums.JobStatusEnum status) {
            return base.Channel.UpdateJobStatusAsync(jobId, status);
        }
        
        public void NotifyCommandExecuted(System.Guid jobId, SelsaRen.Manage.Shared.Classes.OperationStatus status) {
            base.Channel.NotifyCommandExecuted(jobId, status);
        }
        
        public System.Threading.Tasks.Task NotifyCommandExecutedAsync(System.Guid jobId, SelsaRen.Manage.Shared.Classes.OperationStatus status) {
            return base.Channel.NotifyCommandExecutedAsync(jobId, status);
        }
    }
}
