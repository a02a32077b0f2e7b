using System.Data.SqlClient;


namespace SelsaRen.Comply.Crd.Api {
    public static class Helper {
        #region Member Functions

        /// <summary>
        /// The connection string uses integrated security and always targets the "SelsaRenCrd"
        /// database.
        /// </summary>
        public static string GetDefaultCrdConnectionString(string serverName) {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = serverName;
            builder.InitialCatalog = "SelsaRenCrd";
            builder.IntegratedSecurity = true;
            return builder.ConnectionString;
        }

        #endregion // Member Functions

    }
}
