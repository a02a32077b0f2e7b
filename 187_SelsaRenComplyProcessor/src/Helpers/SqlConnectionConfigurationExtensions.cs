using System.Collections.Generic;
using System.Data.SqlClient;
using SelsaRen.Comply.Shared;

namespace SelsaRen.Comply.Processor.Helpers
{
    internal static class SqlConnectionConfigurationExtensions
    {
        private const string SELECT_DATABASE_NAMES_QUERY = "SELECT name FROM sys.databases";

        /// <summary>
        /// The configuration with an entry for every database the server holds now: databases it
        /// already lists keep their settings, the others are added as new databases are audited
        /// (included when all new databases are audited, excluded otherwise).
        /// </summary>
        internal static ConfigurationBuilder RetrevieDatabaseCurrentConfiguartionAndMerge(this SqlConnection connection, Configuration configuration)
        {
            var builder = new ConfigurationBuilder(configuration);

            var databaseNames = new List<string>();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = SELECT_DATABASE_NAMES_QUERY;
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        databaseNames.Add(reader.GetString(0));
                    }
                }
            }

            foreach (var databaseName in databaseNames)
            {
                var key = new SqlObjectName(databaseName, "", SqlObjectType.None);
                if (!builder.DatabasesConfiguration.ContainsKey(key))
                {
                    builder.DatabasesConfiguration[key] = new DatabaseAuditingConfigurationBuilder
                    {
                        DatabaseFilterOption = builder.AuditAllNewDatabasesDetected ? FilterOption.Include : FilterOption.Exclude
                    };
                }
            }
            return builder;
        }
    }
}
