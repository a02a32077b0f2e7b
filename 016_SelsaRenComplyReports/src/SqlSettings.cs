/*
 * Holds the static central-repository connection string and creates objects that use it.
 * CrdConnectionString has to be set before the other members are used. The entity connection
 * string is derived from it on each read, and the two factory methods build a fresh entity context
 * or a fresh database manager per call.
 */
using System.Data.SqlClient;

namespace SelsaRen.Comply.Reports
{
    /// <summary>
    /// Holds the connection settings of the central repository database and creates objects that use them.
    /// </summary>
    public class SqlSettings
    {

        public static string CrdConnectionString { get; set; }

        public static string CrdEntityConnectionString
        {
            get
            {
                var connectionBuilder = new SqlConnectionStringBuilder(CrdConnectionString);
                // Lets the entity context keep more than one result set open on one connection.
                connectionBuilder.MultipleActiveResultSets = true;

                // The SQL connection string is embedded in single quotes after the model metadata
                // resources and the provider name.
                return "metadata=res://*/Shared.CrdModel.csdl|res://*/Shared.CrdModel.ssdl|res://*/Shared.CrdModel.msl;provider=System.Data.SqlClient;provider connection string='{0}'".With(connectionBuilder.ConnectionString);
            }
        }

        public static SelsaRen.Comply.Reports.Shared.SelsaRenCrdEntities GetNewEntityModelContext()
        {
            return new SelsaRen.Comply.Reports.Shared.SelsaRenCrdEntities(CrdEntityConnectionString);
        }

        /// <summary>
        /// Instantiates a new instance of Comply database manager
        /// </summary>
        public static SelsaRen.Comply.Crd.Api.ComplyDbManager GetNewDbManager(SelsaRen.Comply.Shared.Types.ManagerContext context = null)
        {
            if (context != null)
            {
                return new SelsaRen.Comply.Crd.Api.ComplyDbManager(CrdConnectionString, false, context);
            }
            else
            {
                // The typed null keeps this call bound to the same constructor as the branch
                // above.
                return new SelsaRen.Comply.Crd.Api.ComplyDbManager(CrdConnectionString, false, (SelsaRen.Comply.Shared.Types.ManagerContext)null);
            }

        }
    }
}
