/*
 * Captures the distributed cache service instance, together with one DistributedCacheHostInfo for
 * each host in the local distributed cache cluster. The cluster is read from
 * SPDistributedCacheClusterInfoManager.Local when the object is constructed.
 */
using System.Collections.Generic;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.DistributedCache;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.DistributedCaching.Utilities;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Instances
{
	/// <summary>
	/// Covers DistributedCacheService service instance data to be serialized and gets sent as a message to backup service.
	/// </summary>
	public class DistributedCacheServiceInstance : WindowsServiceInstance
	{
		public DistributedCacheServiceInstance(object spObject)
			: base(spObject)
		{
			// Any exception while reading the cluster is caught and discarded. Construction
			// therefore still succeeds, and HostsInfo keeps whatever hosts were added before the
			// failure, possibly none.
			try
			{
				// Created before any lookup, so HostsInfo is an empty list rather than null when
				// the manager is missing or the lookup throws.
				HostsInfo = new List<DistributedCacheHostInfo>();

				SPDistributedCacheClusterInfoManager hostInfoMgr = SPDistributedCacheClusterInfoManager.Local;
				if (hostInfoMgr != null)
				{
					SPDistributedCacheClusterInfo clusterInfo = hostInfoMgr
						.GetSPDistributedCacheClusterInfo(SPDistributedCacheClusterConfigHelper.SPDistributedCacheClusterName);

					foreach (SPDistributedCacheHostInfo hostInfo in clusterInfo.CacheHostsInfoCollection)
						HostsInfo.Add(new DistributedCacheHostInfo(hostInfo));
				}
			}
			catch
			{
			}
		}

		public List<DistributedCacheHostInfo> HostsInfo { get; internal set; }

	}
}
