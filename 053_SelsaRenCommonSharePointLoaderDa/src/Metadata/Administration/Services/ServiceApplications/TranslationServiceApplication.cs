/*
 * Models a translation service application whose database loading records one database looked up
 * under the name "Database".
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
    public class TranslationServiceApplication : IisWebServiceApplication
    {
        public TranslationServiceApplication(object spObject) : base(spObject)
        {
        }

        public override void LoadDatabases(System.Guid serviceId)
        {
            Databases = new System.Collections.Generic.List<DatabaseMetadata>();
            try
            {
                // The result is kept both in Database and, when not null, as the sole entry of
                // Databases. A helper exception is logged and leaves Databases empty.
                Database = SelsaRen.Common.SharePointLoader.Code.Helper.ServiceHelper.InitDatabase(serviceId, Id, "Database");
                if (Database != null)
                    Databases.Add(Database);
            }
            catch (System.Exception ex)
            {
                SelsaRen.Common.Logging.Logger.Error($"Failed to load databases for TranslationServiceApplication");
                SelsaRen.Common.Logging.Logger.Exception(ex);
            }
        }
    }
}
