// Client proxy of the IAgent service contract, in the form the service reference tool generates for it.
namespace SelsaRen.Manage.Communications.AgentServiceReference {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class AgentClient : System.ServiceModel.ClientBase<IAgent>, IAgent {
        
        public AgentClient() {
        }
        
        public AgentClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AgentClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool AddColumn(SelsaRen.Manage.Shared.Info.SqlInstanceAddressInfo instanceAddress, string database, string table, string column, string type) {
            return base.Channel.AddColumn(instanceAddress, database, table, column, type);
        }
        
        public System.Threading.Tasks.Task<bool> AddColumnAsync(SelsaRen.Manage.Shared.Info.SqlInstanceAddressInfo instanceAddress, string database, string table, string column, string type) {
            return base.Channel.AddColumnAsync(instanceAddress, database, table, column, type);
        }
        
        public bool CheckFilepath(SelsaRen.Manage.Shared.Info.SqlInstanceAddressInfo instanceAddress, string path) {
            return base.Channel.CheckFilepath(instanceAddress, path);
        }
        
        public System.Threading.Tasks.Task<bool> CheckFilepathAsync(SelsaRen.Manage.Shared.Info.SqlInstanceAddressInfo instanceAddress, string path) {
            return base.Channel.CheckFilepathAsync(instanceAddress, path);
        }
        
        public void ExecuteCommand(System.Guid jobId, SelsaRen.Manage.Shared.Info.JobInfo job) {
            base.Channel.ExecuteCommand(jobId, job);
        }
        
        public System.Threading.Tasks.Task ExecuteCommandAsync(System.Guid jobId, SelsaRen.Manage.Shared.Info.JobInfo job) {
            return base.Channel.ExecuteCommandAsync(jobId, job);
        }
        
        public SelsaRen.Manage.Shared.Classes.OperationStatus ExecuteCommandSync(SelsaRen.Manage.Shared.Info.JobInfo job) {
            return base.Channel.ExecuteCommandSync(job);
        }
        
        public System.Threading.Tasks.Task<SelsaRen.Manage.Shared.Classes.OperationStatus> ExecuteCommandSyncAsync(SelsaRen.Manage.Shared.Info.JobInfo job) {
            return base.Channel.ExecuteCommandSyncAsync(job);
        }
        
        public GetLogFileResponse GetLogFile(GetLogFileRequest request) {
            return base.Channel.GetLogFile(request);
        }
        
        public System.Threading.Tasks.Task<GetLogFileResponse> GetLogFileAsync(GetLogFileRequest request) {
            return base.Channel.GetLogFileAsync(request);
        }
        
        public void Sync(SelsaRen.Manage.Shared.Enums.SyncFlagsEnum flags) {
            base.Channel.Sync(flags);
        }
        
        public System.Threading.Tasks.Task SyncAsync(SelsaRen.Manage.Shared.Enums.SyncFlagsEnum flags) {
            return base.Channel.SyncAsync(flags);
        }
        
        public SelsaRen.Manage.Shared.Info.CurrentJobInfo[] GetProcessID(string dbName) {
            return base.Channel.GetProcessID(dbName);
        }
        
        public System.Threading.Tasks.Task<SelsaRen.Manage.Shared.Info.CurrentJobInfo[]> GetProcessIDAsync(string dbName) {
            return base.Channel.GetProcessIDAsync(dbName);
        }
        
        public int[] GetRunningJobs() {
            return base.Channel.GetRunningJobs();
        }
        
        public System.Threading.Tasks.Task<int[]> GetRunningJobsAsync() {
            return base.Channel.GetRunningJobsAsync();
        }
        
        public System.Version GetVersion() {
            return base.Channel.GetVersion();
        }
        
        public System.Threading.Tasks.Task<System.Version> GetVersionAsync() {
            return base.Channel.GetVersionAsync();
        }
        
        public bool IsAzure(SelsaRen.Manage.Shared.Info.SqlConnectionInfo sqlConnectionInfo) {
            return base.Channel.IsAzure(sqlConnectionInfo);
        }
        
        public System.Threading.Tasks.Task<bool> IsAzureAsync(SelsaRen.Manage.Shared.Info.SqlConnectionInfo sqlConnectionInfo) {
            return base.Channel.IsAzureAsync(sqlConnectionInfo);
        }
        
        public bool IsServerRunning(SelsaRen.Manage.Shared.Info.SqlConnectionInfo connection) {
            return base.Channel.IsServerRunning(connection);
        }
        
        public System.Threading.Tasks.Task<bool> IsServerRunningAsync(SelsaRen.Manage.Shared.Info.SqlConnectionInfo connection) {
            return base.Channel.IsServerRunningAsync(connection);
        }
        
        public void KillProcess(int id, string dbName) {
            base.Channel.KillProcess(id, dbName);
        }
        
        public System.Threading.Tasks.Task KillProcessAsync(int id, string dbName) {
            return base.Channel.KillProcessAsync(id, dbName);
        }
        
        public bool Ping() {
            return base.Channel.Ping();
        }
        
        public System.Threading.Tasks.Task<bool> PingAsync() {
            return base.Channel.PingAsync();
        }
        
        public void RunJobNow(int jobId) {
            base.Channel.RunJobNow(jobId);
        }
        
        public System.Threading.Tasks.Task RunJobNowAsync(int jobId) {
            return base.Channel.RunJobNowAsync(jobId);
        }
        
        public void SaveHealthServer(SelsaRen.Manage.Shared.ViewModels.HealthCheckViewModel healthCheck) {
            base.Channel.SaveHealthServer(healthCheck);
        }
        
        public System.Threading.Tasks.Task SaveHealthServerAsync(SelsaRen.Manage.Shared.ViewModels.HealthCheckViewModel healthCheck) {
            return base.Channel.SaveHealthServerAsync(healthCheck);
        }
        
        public bool StartAgentUpdater() {
            return base.Channel.StartAgentUpdater();
        }
        
        public System.Threading.Tasks.Task<bool> StartAgentUpdaterAsync() {
            return base.Channel.StartAgentUpdaterAsync();
        }
        
        public bool StopAgentUpdater() {
            return base.Channel.StopAgentUpdater();
        }
        
        public System.Threading.Tasks.Task<bool> StopAgentUpdaterAsync() {
            return base.Channel.StopAgentUpdaterAsync();
        }
        
        public void StoreAgentInfo(SelsaRen.Manage.Shared.Info.SqlConnectionInfo connection) {
            base.Channel.StoreAgentInfo(connection);
        }
        
        public System.Threading.Tasks.Task StoreAgentInfoAsync(SelsaRen.Manage.Shared.Info.SqlConnectionInfo connection) {
            return base.Channel.StoreAgentInfoAsync(connection);
        }
        
        public bool TestConnection(SelsaRen.Manage.Shared.Info.SqlConnectionInfo connection) {
            return base.Channel.TestConnection(connection);
        }
        
        public System.Threading.Tasks.Task<bool> TestConnectionAsync(SelsaRen.Manage.Shared.Info.SqlConnectionInfo connection) {
            return base.Channel.TestConnectionAsync(connection);
        }
        
        public bool UpdateAgentUpdater(byte[] data) {
            return base.Channel.UpdateAgentUpdater(data);
        }
        
        public System.Threading.Tasks.Task<bool> UpdateAgentUpdaterAsync(byte[] data) {
            return base.Channel.UpdateAgentUpdaterAsync(data);
        }
        
        public bool GetLogFile(out byte[] data) {
            GetLogFileResponse retVal = ((IAgent)(this)).GetLogFile(new GetLogFileRequest());
            data = retVal.data;
            return retVal.GetLogFileResult;
        }
    }
}
