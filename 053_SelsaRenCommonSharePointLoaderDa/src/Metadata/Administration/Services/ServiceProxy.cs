/*
 * Persisted proxy item whose constructor replaces the type name set by the base class with a
 * user-friendly name whenever the lookup table has one.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using SelsaRen.Common.SharePointLoader.Code.Resources;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services
{
    public class ServiceProxy : PersistedBaseItem
    {
        internal ServiceProxy(object spObject)
            : base(spObject)
        {
            // A type name missing from the table is kept as it is. This check also stops the
            // indexer from throwing KeyNotFoundException.
            if (ServiceProxyTypes.UserFriendlyServiceProxyNames.ContainsKey(this.TypeName))
            {
                this.TypeName = ServiceProxyTypes.UserFriendlyServiceProxyNames[this.TypeName];
            }
        }

        public List<ServiceApplicationProxyMetadata> ApplicationProxies { get; internal set; }
    }
}
