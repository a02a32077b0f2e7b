namespace SelsaRen.Audit.BeforeAfter.AppLogic.DBAccessUtility
{
    /// <summary>
    /// Factory interface for producing database access objects
    /// </summary>
    public interface IDBAccessFactory
    {
        /// <summary>
        /// Create a connection using individually specified settings
        /// </summary>
        /// <param name="serverName">The SQL server to connect to</param>
        /// <param name="dbName">The database to target</param>
        /// <param name="auth">The authentication method to use on connect</param>
        IDBAccess CreateConnection(string serverName, string dbName, SqlAuthSettings auth);
        
        /// <summary>
        /// Create a connection using an ADO sqlconnection string
        /// </summary>
        /// <param name="connectionString">ADO connection string</param>
        /// <param name="dbName">Case sensitive database name</param>
        IDBAccess CreateConnection(string connectionString, string dbName);
    }
}
