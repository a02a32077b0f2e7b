using System;
using SelsaRen.Defrag.Shared.Services;
using System.ServiceModel.Discovery;

namespace SelsaRen.Defrag.Agent
{
    /// <summary>
    /// Host for configuration service
    /// </summary>
    internal class ConfigurationServiceHost : ServiceHost<ConfigurationService>
    {
        /// <summary>
        /// Create instance of configuration service
        /// </summary>
        /// <param name="baseAddresses">Base address</param>
        public ConfigurationServiceHost(params Uri[] baseAddresses) : base(new ConfigurationService(), baseAddresses)
        {
        }

        /// <summary>
        /// Apply configuration
        /// </summary>
        protected override void ApplyConfiguration()
        {
            base.ApplyConfiguration();
            AddServiceEndpoint(typeof(IConfigurationService), WcfConstants.Binding(), "/defrag/configuration");
       
            Description.Behaviors.Add(new ServiceDiscoveryBehavior());
            
            this.AddServiceEndpoint(new UdpDiscoveryEndpoint());
        }
    }
}
