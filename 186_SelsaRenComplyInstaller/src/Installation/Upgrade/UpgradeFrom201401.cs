/*
 * Points a stored data source at a given database and makes it the active source in the user
 * options. The database name comes from the first argument and becomes the catalog of the default
 * connection string for the configured central instance. The data source named "Current CRD" is
 * decoded, given that connection string, re-encoded and saved, and the options are then updated.
 * Returns -1 when no argument is given and 0 otherwise.
 */
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Types;
using System.Linq;
using ComplyDbManager = SelsaRen.Comply.Crd.Api.ComplyDbManager;
using ConnectionState = System.Data.ConnectionState;
using SqlCommand = System.Data.SqlClient.SqlCommand;
using SqlConnection = System.Data.SqlClient.SqlConnection;
using SqlConnectionStringBuilder = System.Data.SqlClient.SqlConnectionStringBuilder;
using UserOptionsData = SelsaRen.Comply.WebForms.Reports.Options.UserOptionsData;

namespace SelsaRen.Comply.Installer.Installation.Upgrade
{
    public class UpgradeFrom201401
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                LogHelper.Log("Not enough arguments.");
                return -1;
            }
            var databaseName = args[0];

            var sysconfig = SystemConfig.Read();
            var builder = new SqlConnectionStringBuilder(SqlHelper.CreateDefaultConnectionString(sysconfig.CentralData.Instance.Name.ToString()));
            // Only the catalog is replaced; all other settings keep the defaults built for the
            // configured instance.
            builder.InitialCatalog = databaseName;

            var manager = new ComplyDbManager(builder.ConnectionString, false, new ManagerContext());
            var ds = manager.DataSources.FirstOrDefault(d => d.Name == "Current CRD");
            // Data holds the source in the form CryptoSerialize produces, so it is read back,
            // changed and written again.
            var source = Serialization.CryptoDeserialize<DataSource>(ds.Data);
            source.ConnectionString = builder.ConnectionString;
            ds.Data = Serialization.CryptoSerialize(source);
            manager.Save();

            var options = UserOptionsData.Load(manager, source);
            // The same updated source object is set as the active one before the options are
            // saved.
            options.ActiveDataSource = source;
            options.Save(manager);
            
            return 0;
        }
    }
}
