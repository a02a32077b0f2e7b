/*
 * Shared WCF settings: a binding factory, plus the default port, scheme prefix, service paths and
 * a namespace constant.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace SelsaRen.Defrag.Shared.Services
{
    public static class WcfConstants
    {
        public static Binding Binding()
        {
            // Returns a new net.tcp binding with security mode None on every call, so callers may
            // change it freely.
            var binding = new NetTcpBinding(SecurityMode.None);
            
            return binding;
        }

        public const int DEFAULT_PORT = 53124;
        public const string PROTOCOL_PREFIX = "net.tcp://";
        public const string MANAGEMENT_SERVICE_ADDRESS = "/defrag/management";
        public const string CONFIGURATION_SERVICE_ADDRESS = "/defrag/configuration";

        public const string NAMESPACE = @"http://selsaren.com/defrag";
    }
}
