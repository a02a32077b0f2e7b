/*
 * Works out where one data source's audit objects live relative to the central instance and
 * prefixes object names to match. GetSourceDefinition fills the database and server from the
 * source's connection string. GetFullyQualifiedSourceName then picks the shortest name form those
 * values allow.
 */
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Types;

namespace SelsaRen.Audit.Crd.Api.ProxyView
{
    public class SourceDefinition
    {
        public string DatabaseName { get; set; }

        public string ServerName { get; set; }

        public static SourceDefinition GetSourceDefinition(DataSource dataSource, InstanceName centralInstanceName)
        {
            var cp = new SqlConnectionParameters(dataSource.ConnectionString);
            var sd = new SourceDefinition();

            // The source named "Current CRD" keeps both values empty, so its objects are named
            // within the current database.
            if (dataSource.Name == "Current CRD")
                return sd;

            // The server is kept only when it differs from the central instance, which yields a
            // four-part name through that server.
            if (new InstanceName(cp.Server, null) != centralInstanceName)
                sd.ServerName = new InstanceName(cp.Server, null).AccessName;

            sd.DatabaseName = cp.Database;

            return sd;
        }

        public string GetFullyQualifiedSourceName(string sourceName)
        {
            // Example: no database gives SelsaRen.EventView, a local database gives
            // [Db].SelsaRen.EventView, and a remote one gives [Srv].[Db].SelsaRen.EventView.
            if (string.IsNullOrWhiteSpace(DatabaseName))
                return string.Format("{0}.{1}", "SelsaRen", sourceName);

            if (string.IsNullOrWhiteSpace(ServerName))
                return string.Format("[{0}].{1}.{2}", DatabaseName, "SelsaRen", sourceName);

            return string.Format("[{0}].[{1}].{2}.{3}", ServerName, DatabaseName, "SelsaRen", sourceName);
        }
    }
}
