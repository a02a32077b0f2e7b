/*
 * Models a Business Data Connectivity service application whose database loading registers a
 * single database looked up under the name "Database". Models has only an internal setter and is
 * not filled in here.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.BdcService;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
    public class BdcServiceApplication : IisWebServiceApplication
    {
        public List<BdcModel> Models { get; internal set; }

        public BdcServiceApplication(object spObject) : base(spObject)
        {
        }

        public override void LoadDatabases(System.Guid serviceId)
        {
            Databases = new List<DatabaseMetadata>();

            try
            {
                // Databases is reset before the lookup, so a throwing helper leaves an empty list.
                // The error is logged rather than rethrown, and a null result is not added.
                Database = SelsaRen.Common.SharePointLoader.Code.Helper.ServiceHelper.InitDatabase(serviceId, Id, "Database");
                if (Database != null)
                    Databases.Add(Database);
            }
            catch (System.Exception ex)
            {
                SelsaRen.Common.Logging.Logger.Error($"Failed to load databases for BdcServiceApplication");
                SelsaRen.Common.Logging.Logger.Exception(ex);
            }
        }
    }
}
