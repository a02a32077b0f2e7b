using System.Data.SqlClient;


namespace SelsaRen.Comply.Crd.Api
{
    public static class Helper
    {
        /// <summary>
        /// Construct connection string for default, newly created databse.
        /// Can be used as argument for e.g. Fluent API
        /// </summary>
        public static string GetDefaultCrdConnectionString(string serverName)
        {
			// Integrated security and the fixed database name SelsaRenCrd are used, matching the
			// name the installer gives the database.
			var sb = new SqlConnectionStringBuilder
			{
				DataSource = serverName,
				InitialCatalog = "SelsaRenCrd",
				IntegratedSecurity = true
			};

			return sb.ConnectionString;
        }
    }
}
