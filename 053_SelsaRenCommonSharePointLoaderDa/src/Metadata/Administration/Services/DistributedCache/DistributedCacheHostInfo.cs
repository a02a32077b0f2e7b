/*
 * Describes a cache host built on PersistedBaseItem. After the base constructor runs, the cache
 * size and the cluster, replication and arbitration ports are read by reflection from non-public
 * instance properties of the source object. Each read sits in its own try, so one missing or
 * unconvertible property leaves only that field at zero while the others still load.
 */
using System;
using System.Reflection;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.DistributedCache
{
    public class DistributedCacheHostInfo : PersistedBaseItem
    {
        #region Properties

        public int ArbitrationPort { get; internal set; }

        public DistributedCacheHostStatus CacheHostStatus { get; internal set; }

        public int CachePort { get; internal set; }

        public uint CacheSizeInMB { get; internal set; }

        public int ClusterPort { get; internal set; }

        public string HostName { get; internal set; }

        public int ReplicationPort { get; internal set; }

        #endregion

        #region Constructor

        public DistributedCacheHostInfo(object spObject) : base(spObject)
        {
            // GetType runs outside every try, so a null spObject makes the constructor throw here.
            Type metadataType = spObject.GetType();

            try
            {
                // Only non-public instance properties are searched. A missing one yields null,
                // GetValue on it then throws NullReferenceException, and the empty catch absorbs
                // it.
                PropertyInfo cacheSizeProperty = metadataType.GetProperty("CacheSizeInMB", BindingFlags.Instance | BindingFlags.NonPublic |BindingFlags.GetProperty);
                // Convert.ToUInt32 accepts any convertible number, so a boxed int 1024 becomes
                // 1024. A negative value throws OverflowException and CacheSizeInMB stays 0.
                this.CacheSizeInMB = System.Convert.ToUInt32(cacheSizeProperty.GetValue(spObject, null));
            }
            catch { }

            try
            {
                PropertyInfo clusterPortProperty = metadataType.GetProperty("ClusterPort", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty);
                this.ClusterPort = System.Convert.ToInt32(clusterPortProperty.GetValue(spObject, null));
            }
            catch { }

            try
            {
                PropertyInfo replicationPortProperty = metadataType.GetProperty("ReplicationPort", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty);
                this.ReplicationPort = System.Convert.ToInt32(replicationPortProperty.GetValue(spObject, null));
            }
            catch { }

            try
            {
                PropertyInfo arbitrationPortProperty = metadataType.GetProperty("ArbitrationPort", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty);
                this.ArbitrationPort = System.Convert.ToInt32(arbitrationPortProperty.GetValue(spObject, null));
            }
            catch { }
        }

        #endregion
    }
}
