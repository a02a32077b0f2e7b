using SelsaRen.QueryExecutionPlan.DataModel;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// Interface that defines common form for interaction with Query Store across different server version.
    /// </summary>
    public interface IQueryStoreProvider
    {
        /// <summary>
        /// Clears the content asynchronous.
        /// </summary>
        /// <param name="dbConnection">The database connection.</param>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        Task ClearContentAsync(DbConnectionViewModel dbConnection, QueryStorePropertiesViewModel model);

        /// <summary>
        /// Flushes the data asynchronous.
        /// </summary>
        /// <param name="dbConnection">The database connection.</param>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        Task FlushDataAsync(DbConnectionViewModel dbConnection, QueryStorePropertiesViewModel model);

        /// <summary>
        /// Gets the query store parameters asynchronous.
        /// </summary>
        /// <param name="dbConnection">The database connection.</param>
        /// <param name="model">The model.</param>
        /// <param name="sqlConnection">The SQL connection.</param>
        /// <returns></returns>
        Task GetQueryStoreParametersAsync(DbConnectionViewModel dbConnection, QueryStorePropertiesViewModel model,
            SqlConnection sqlConnection = null);

        /// <summary>
        /// Gets the stored queries asynchronous.
        /// </summary>
        /// <param name="dbConnectionViewModel">The database connection.</param>
        /// <param name="selectedCategory">The selected category.</param>
        /// <param name="topRecords">The top records.</param>
        /// <returns></returns>
        Task<List<DataModel.QueryStore>> GetStoredQueriesAsync(DbConnectionViewModel dbConnectionViewModel, QueryStoreCategory selectedCategory, int topRecords);

        /// <summary>
        /// Installs the query store asynchronous.
        /// </summary>
        /// <param name="dbConnection">The database connection.</param>
        /// <returns></returns>
        Task InstallQueryStoreAsync(DbConnectionViewModel dbConnection);

        /// <summary>
        /// Determines whether [is query store enabled asynchronous].
        /// </summary>
        /// <param name="dbConnectionViewModel">The database connection.</param>
        /// <param name="dbName">Name of the database.</param>
        /// <returns></returns>
        Task<bool> IsQueryStoreEnabledAsync(DbConnectionViewModel dbConnectionViewModel, string dbName);

        /// <summary>
        /// Determines whether [is query store installed asynchronous].
        /// </summary>
        /// <param name="dbConnection">The database connection.</param>
        /// <returns></returns>
        Task<bool> IsQueryStoreInstalledAsync(DbConnectionViewModel dbConnection);

        /// <summary>
        /// Restarts the query store asynchronous.
        /// </summary>
        /// <param name="dbConnection">The database connection.</param>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        Task RestartQueryStoreAsync(DbConnectionViewModel dbConnection, QueryStorePropertiesViewModel model);

        /// <summary>
        /// Sets the query store enabled asynchronous.
        /// </summary>
        /// <param name="dbConnectionViewModel">The database connection.</param>
        /// <param name="dbName">Name of the database.</param>
        /// <param name="value">if set to <c>true</c> Query Store will be enabled for database.</param>
        /// <returns></returns>
        Task SetQueryStoreEnabledAsync(DbConnectionViewModel dbConnectionViewModel, string dbName, bool value);

        /// <summary>
        /// Sets the query store parameters asynchronous.
        /// </summary>
        /// <param name="dbConnection">The database connection.</param>
        /// <param name="model">The model.</param>
        /// <param name="isDefault">if set to <c>true</c> [is default].</param>
        /// <returns></returns>
        Task SetQueryStoreParametersAsync(DbConnectionViewModel dbConnection, QueryStorePropertiesViewModel model,
            bool isDefault);

        /// <summary>
        /// Uninstalls the query store asynchronous.
        /// </summary>
        /// <param name="dbConnection">The database connection.</param>
        /// <returns></returns>
        Task UninstallQueryStoreAsync(DbConnectionViewModel dbConnection);
    }
}
