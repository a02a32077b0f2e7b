using System;
using System.ServiceModel;
using SelsaRen.Defrag.Shared.Services;

namespace SelsaRen.Defrag.Agent
{
    /// <summary>
    /// Service host for any WCF service
    /// </summary>
    internal class ServiceHost<TService> : ServiceHost
    {
        /// <summary>
        /// Get instance of service
        /// </summary>
        public TService Service => (TService) this.SingletonInstance;

        /// <summary>
        /// Create an instance of service 
        /// </summary>
        /// <param name="service">Service</param>
        /// <param name="baseAddresses">Base addresses</param>
        public ServiceHost(TService service, params Uri[] baseAddresses) : base(service, baseAddresses)
        {
        }
    }
}
