// Message contracts of the agent's GetLogFile operation (bool GetLogFile(out byte[] data)), in the form the service reference tool generates for an operation with an out parameter.
namespace SelsaRen.Manage.Communications.AgentServiceReference {
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLogFile", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLogFileRequest {
        
        public GetLogFileRequest() {
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLogFileResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetLogFileResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public bool GetLogFileResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public byte[] data;
        
        public GetLogFileResponse() {
        }
        
        public GetLogFileResponse(bool GetLogFileResult, byte[] data) {
            this.GetLogFileResult = GetLogFileResult;
            this.data = data;
        }
    }
}
