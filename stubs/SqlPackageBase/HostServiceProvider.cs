// Stand-in for the SSMS host's service provider: the services the host registers, asked for by type or by service GUID.
using System;
using System.Collections.Generic;

namespace Microsoft.SqlServer.Management.UI.VSIntegration
{
    public class HostServiceProvider : IServiceProvider
    {
        private readonly Dictionary<Guid, object> m_services = new Dictionary<Guid, object>();

        public void AddService(Type serviceType, object service)
        {
            m_services[serviceType.GUID] = service;
        }

        public void AddService(Guid serviceGuid, object service)
        {
            m_services[serviceGuid] = service;
        }

        public object GetService(Type serviceType)
        {
            return GetService(serviceType.GUID);
        }

        public object GetService(Guid serviceGuid)
        {
            object service;
            return m_services.TryGetValue(serviceGuid, out service) ? service : null;
        }
    }
}
