/*
 * Abstract base for service application metadata: each subclass supplies Database, Databases and
 * ServiceInstances and implements LoadDatabases, which is given the parent service's id to fill
 * the database list.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Servers;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
    public abstract class ServiceApplicationBase : PersistedBaseItem
    {
        public abstract DatabaseMetadata Database { get; internal set; }
        public abstract List<DatabaseMetadata> Databases { get; internal set; }
        public abstract List<ServiceInstanceMetadata> ServiceInstances { get; internal set; }

        public ServiceApplicationBase(object spObject) : base(spObject)
        {


        }

        public abstract void LoadDatabases(Guid serviceId);
    }
}
