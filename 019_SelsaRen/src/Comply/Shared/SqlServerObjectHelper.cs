/*
 * Static helpers that query a SQL Server instance's catalog views for databases, objects, table
 * columns, triggers, logins, schemas and connected programs, each turning the rows into a list
 * through SqlHelper.GetData with a row-mapping lambda. Several methods first point the connection
 * string at a given database or at master, and the last two pull parts out of a connection string
 * with SqlConnectionStringBuilder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Linq;
using System.Data.SqlClient;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Shared
{
    public static class SqlServerObjectHelper
    {
        private static string GET_DATABASE_LIST_QUERY = "SELECT name as [Name] FROM sys.databases";

        /// <summary>
        /// The database name is placed inside brackets in a USE statement, so a closing bracket in
        /// the name must be doubled first, as GetDatabaseObjects does.
        /// </summary>
        private static string GET_DB_OBJECTS_QUERY = "USE [{0}] " +
                                                     "SELECT SCHEMA_NAME(schema_id) " +
                                                     "AS [Schema], name " +
                                                     "AS [Name] , type " +
                                                     "as [Type] " +
                                                     "FROM sys.objects;";
        private static string GET_LOGINS_QUERY = @"SELECT 
CASE
	WHEN
		CHARINDEX('\', @@SERVERNAME) > 0
	THEN
		REPLACE(name, SUBSTRING(@@SERVERNAME, 1, CHARINDEX('\', @@SERVERNAME) - 1), CAST(SERVERPROPERTY('MachineName') AS nvarchar(128))) 
	ELSE
		REPLACE(name, @@SERVERNAME, CAST(SERVERPROPERTY('MachineName') AS nvarchar(128))) 
	END
AS name FROM sys.syslogins ORDER BY name";

        private static string GET_SCHEMAS_QUERY = "SELECT name FROM sys.schemas ORDER BY name";
        private static string GET_APPLICATIONS_QUERY = "select distinct program_name FROM sys.dm_exec_sessions WHERE NOT program_name IS NULL ORDER BY program_name";

        /// <summary>
        /// Columns of type text, ntext and image are left out, and rows are sorted by table, then
        /// schema, then column position.
        /// </summary>
        private static string GET_TABLE_COLUMNS =
            @"SELECT s.name SchemaName, t.name TableName, c.name ColumnName
FROM
	sys.tables t
	inner join sys.columns c ON t.object_id = c.object_id
	inner join sys.schemas s ON t.schema_id = s.schema_id
WHERE c.system_type_id NOT IN (select system_type_id from sys.types WHERE name IN ('text', 'ntext', 'image'))
ORDER BY 
	t.name, 
	s.name, 
	c.column_id";

        private const string COLUMN_NAME = "Name";
        private const string COLUMN_TYPE = "Type";
        private const string COLUMN_SCHEMA = "Schema";

        /// <summary>
        /// Keeps tables with exactly one trigger-event row flagged as first; a table whose first
        /// triggers cover two events, or none, is left out.
        /// </summary>
        private static string GET_TABLES_WITH_FIRST_TRIGGER =
@"
SELECT
    s.name SchemaName,
    t.name TableName
FROM
    sys.tables t
    inner join sys.schemas s ON t.schema_id = s.schema_id
WHERE
	(SELECT COUNT(*) FROM sys.triggers inner join sys.trigger_events on sys.trigger_events.object_id = sys.triggers.object_id WHERE t.object_id = sys.triggers.parent_id AND is_first = 1) = 1";

        public static List<SqlObjectName> GetDatabaseObjects(string connectionString, string databaseName)
        {
            var connectionStringBuilder = new SqlConnectionStringBuilder(connectionString);
            connectionStringBuilder.InitialCatalog = databaseName;
            // The catalog is set both in the connection string and in the USE statement; the
            // bracket doubling applies only to the query text.
            var query = string.Format(GET_DB_OBJECTS_QUERY, databaseName.Replace("]", "]]"));

            var sqlData = SqlHelper.GetData(connectionStringBuilder.ToString(), query, r =>
                    new SqlObjectName
                    {
                        Schema = r.GetString(0),
                        Name = r.GetString(1),
                        ObjectType = GetObjectType(r.GetString(2))
                    });
            return sqlData.ToList();
        }

        public static List<ColumnName> GetTables(string connectionString, string databaseName)
        {
            var connectionStringWithInitalCatalog = SqlHelper.SetInitialCatalog(connectionString, databaseName);
            
            // GET_TABLE_COLUMNS has no placeholder, so formatting leaves it unchanged and the
            // database is chosen only by the initial catalog.
            var query = string.Format(GET_TABLE_COLUMNS, databaseName);
            var sqlData = SqlHelper.GetData(connectionStringWithInitalCatalog, query, r =>
                    new ColumnName
                    { 
                        TableSchema = r.GetString(0),
                        TableName = r.GetString(1),
                        Name = r.GetString(2) });

            return sqlData.ToList();
        }

        public static List<SqlObjectName> GetTablesWithFirstTrigger(string auditingConnectionString, string databaseName)
        {
            var connectionStringWithInitalCatalog = SqlHelper.SetInitialCatalog(auditingConnectionString, databaseName);
            
            var query = GET_TABLES_WITH_FIRST_TRIGGER.With(databaseName);
            var sqlData = SqlHelper.GetData(connectionStringWithInitalCatalog, query, r =>
                    new SqlObjectName
                    {
                        Schema = r.GetString(0),
                        Name = r.GetString(1),
                        ObjectType = SqlObjectType.Table
                    });

            return sqlData.ToList();
        }

        public static List<string> GetDatabases(string connectionString)
        {
            var connectionStringBuilder = new SqlConnectionStringBuilder(connectionString);
            connectionStringBuilder.InitialCatalog = "master";
            // Reads from master so the list can be fetched even when the catalog named in the
            // connection string does not exist.
            var sqlData = SqlHelper.GetData(connectionStringBuilder.ToString(), GET_DATABASE_LIST_QUERY, r => r.GetString(0));

            return sqlData.ToList();
        }

        /// <summary>
        /// With no name given, the catalog of the connection string itself is checked; matching
        /// defaults to case-insensitive under the current culture.
        /// </summary>
        public static bool DatabaseExists(string connectionString, string databaseName = null, StringComparison comparison = StringComparison.CurrentCultureIgnoreCase)
        {
            if (databaseName == null)
            {
                databaseName = ExtractDatabaseName(connectionString);
            }

            var databases = GetDatabases(connectionString);
            return databases.Any(p => p.Equals(databaseName, comparison));
        }

        /// <summary>
        /// The sys.objects type column is char(2), so one-letter codes such as U arrive padded with
        /// a space and must be trimmed before the lookup.
        /// </summary>
        public static SqlObjectType GetObjectType(string typeName)
        {
            return Mappings.SysObjectTypeToObjectType[typeName.Trim()];
        }

        public static List<string> GetLogins(string connectionString)
        {
            // These three run in whatever catalog the connection string names; logins and sessions
            // are server-wide, while schemas belong to that database.
            var sqlData = SqlHelper.GetData(connectionString, GET_LOGINS_QUERY, r => r.GetString(0));
            return sqlData.ToList();
        }

        public static List<string> GetSchemaNames(string connectionString)
        {
            var sqlData = SqlHelper.GetData(connectionString, GET_SCHEMAS_QUERY, r => r.GetString(0));
            return sqlData.ToList();
        }

        public static List<string> GetApplications(string connectionString)
        {
            var sqlData = SqlHelper.GetData(connectionString, GET_APPLICATIONS_QUERY, r => r.GetString(0));
            return sqlData.ToList();
        }

        /// <summary>
        /// Returns the DataSource string typed as object.
        /// </summary>
        public static object ExtractServerName(string cnnString)
        {
            var connectionStringBuilder = new SqlConnectionStringBuilder(cnnString);
            return connectionStringBuilder.DataSource;
        }

        public static string ExtractDatabaseName(string cnnString)
        {
            var connectionStringBuilder = new SqlConnectionStringBuilder(cnnString);
            return connectionStringBuilder.InitialCatalog;
        }
    }
}
