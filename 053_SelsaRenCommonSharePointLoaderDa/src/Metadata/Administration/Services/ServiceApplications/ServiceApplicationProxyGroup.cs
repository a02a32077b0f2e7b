/*
 * Holds a service application proxy group with two proxy lists, DefaultProxies and Proxies. The
 * constructor only passes the source object to the base class.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
	public class ServiceApplicationProxyGroup : PersistedBaseItem
	{
		internal ServiceApplicationProxyGroup(object prGroup)
			: base(prGroup)
		{
		}

		public List<ServiceApplicationProxyMetadata> DefaultProxies { get; internal set; }
		public List<ServiceApplicationProxyMetadata> Proxies { get; internal set; }
	}
}
