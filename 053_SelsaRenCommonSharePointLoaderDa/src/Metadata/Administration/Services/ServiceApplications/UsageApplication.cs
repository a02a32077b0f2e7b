/*
 * Models the usage application, which derives directly from ServiceApplication rather than from
 * the IIS base, and loads its single usage database.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
    public class UsageApplication : ServiceApplication
    {
        [Ignore]
        public DatabaseMetadata UsageDatabase { get; internal set; }

        public UsageApplication(object spObject) : base(spObject)
        {
        }

        public override void LoadDatabases(System.Guid serviceId)
        {
            Databases = new List<DatabaseMetadata>();

            try
            {
                // The database is looked up under the member name "UsageDatabase" and stored in
                // its own property instead of Database. A null result keeps Databases empty, and a
                // helper exception is logged, not rethrown.
                UsageDatabase = ServiceHelper.InitDatabase(serviceId, Id, "UsageDatabase");

                if (UsageDatabase != null)
                    Databases.Add(UsageDatabase);
            }
            catch (System.Exception ex)
            {
                Logging.Logger.Error($"Failed to load databases for UsageApplication");
                Logging.Logger.Exception(ex);
            }
        }
    }
}
