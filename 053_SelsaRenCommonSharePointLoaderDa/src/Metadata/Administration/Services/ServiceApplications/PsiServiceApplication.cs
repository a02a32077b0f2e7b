/*
 * Models a project server service application that carries site collections, required SQL database
 * roles and all of its databases.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ProjectService;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
    public class PsiServiceApplication : IisWebServiceApplication
    {
        public List<BaseMetadata> SiteCollection { get; internal set; }

        public List<SqlDatabaseRole> SqlRolesTheIdentityMustBeIn { get; internal set; }

        public PsiServiceApplication(object spObject) : base(spObject)
        {
        }

        public override void LoadDatabases(System.Guid serviceId)
        {
            Databases = new List<DatabaseMetadata>();

            try
            {
                // Unlike the single-database applications, the helper returns a whole list read
                // from the Databases member, which replaces the empty list. If it throws, the
                // empty list set above stays and the error is only logged.
                Databases = Code.Helper.ServiceHelper.InitDatabases(serviceId, Id, "Databases");
            }
            catch (System.Exception ex)
            {
                Logging.Logger.Error($"Failed to load databases for PsiServiceApplication");
                Logging.Logger.Exception(ex);
            }

        }
    }
}
