/*
 * Reads SQL Server metadata such as databases, schemas, objects, logins, client program names and
 * table columns through SqlHelper.GetData, mapping each row to a string or a small name object.
 * Connection strings are parsed with SqlConnectionStringBuilder. The database to query is chosen
 * by its initial catalog, and object listing also uses a USE statement. DatabaseExists builds on
 * GetDatabases, which always targets master.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using SelsaRen.Audit.Shared.Event;
using SelsaRen.Audit.Shared.Messages;

namespace SelsaRen.Audit.Shared
{
  public static class SqlServerObjectHelper
  {
    #region Sql Queries for Metadata

    private static string GET_DATABASE_LIST_QUERY = "SELECT name as [Name] FROM sys.databases";
    private static string GET_SCHEMAS_QUERY = "SELECT name FROM sys.schemas ORDER BY name";
    private static string GET_DB_OBJECTS_QUERY = "USE [{0}] SELECT SCHEMA_NAME(schema_id) AS [Schema], name AS [Name] , type as [Type] FROM sys.objects;";
    private static string GET_LOGINS_QUERY = "SELECT\r\nCASE\r\n\tWHEN\r\n\t\tCHARINDEX('\\', @@SERVERNAME) > 0\r\n\tTHEN\r\n\t\tREPLACE(name, SUBSTRING(@@SERVERNAME, 1, CHARINDEX('\\', @@SERVERNAME) - 1), CAST(SERVERPROPERTY('MachineName') AS nvarchar(128)))\r\n\tELSE\r\n\t\tREPLACE(name, @@SERVERNAME, CAST(SERVERPROPERTY('MachineName') AS nvarchar(128)))\r\n\tEND\r\nAS name FROM sys.syslogins ORDER BY name";
    private static string GET_APPLICATIONS_QUERY = "select distinct program_name FROM sys.dm_exec_sessions WHERE NOT program_name IS NULL ORDER BY program_name";
    /// <summary>
    /// Leaves out columns of the text, ntext, image and varbinary types.
    /// </summary>
    private static string GET_TABLE_COLUMNS = "SELECT s.name SchemaName, t.name TableName, c.name ColumnName\r\nFROM\r\n\tsys.tables t\r\n\tinner join sys.columns c ON t.object_id = c.object_id\r\n\tinner join sys.schemas s ON t.schema_id = s.schema_id\r\nWHERE c.system_type_id NOT IN (select system_type_id from sys.types WHERE name IN ('text', 'ntext', 'image', 'varbinary'))\r\nORDER BY\r\n\tt.name,\r\n\ts.name,\r\n\tc.column_id";
    /// <summary>
    /// Keeps a table only when exactly one joined trigger-event row is marked is_first; a table
    /// with none, or with two such rows, is left out.
    /// </summary>
    private static string GET_TABLES_WITH_FIRST_TRIGGER = "\r\nSELECT\r\n    s.name SchemaName,\r\n    t.name TableName\r\nFROM\r\n    sys.tables t\r\n    inner join sys.schemas s ON t.schema_id = s.schema_id\r\nWHERE\r\n\t(SELECT COUNT(*) FROM sys.triggers inner join sys.trigger_events on sys.trigger_events.object_id = sys.triggers.object_id WHERE t.object_id = sys.triggers.parent_id AND is_first = 1) = 1";

    const string COLUMN_SCHEMA = "Schema";
    const string COLUMN_NAME = "Name";
    const string COLUMN_TYPE = "Type";

    #endregion

    /// <summary>
    /// True if the database exists in the current SQL Server instance
    /// </summary>
    /// <param name="connectionString">Connection string</param>
    /// <param name="databaseName">Database name, if null will be taken from the connection string</param>
    public static bool DatabaseExists(string connectionString, string databaseName = null, System.StringComparison comparison = System.StringComparison.CurrentCultureIgnoreCase)
    {
      // A null name falls back to the connection string's initial catalog; the default comparison
      // ignores case.
      if(databaseName == null) databaseName = ExtractDatabaseName(connectionString);

      return GetDatabases(connectionString).Any(p => p.Equals(databaseName, comparison));
    }

    public static string ExtractDatabaseName(string cnnString)
    {
      var cnnStringBuilder = new SqlConnectionStringBuilder(cnnString);
      return cnnStringBuilder.InitialCatalog;
    }

    /// <summary>
    /// Returns the Data Source value typed as object.
    /// </summary>
    public static object ExtractServerName(string cnnString)
    {
      var cnnStringBuilder = new SqlConnectionStringBuilder(cnnString);
      return cnnStringBuilder.DataSource;
    }

    public static List<string> GetApplications(string connectionString)
    {
      // Returns distinct, non-null program names of the current sessions, in sorted order.
      return SqlHelper.GetData(connectionString, GET_APPLICATIONS_QUERY, r => r.GetString(0)).ToList();
    }

    public static List<SqlObjectName> GetDatabaseObjects(string connectionString, string databaseName)
    {
      var cnnStringBuilder = new SqlConnectionStringBuilder(connectionString);
      cnnStringBuilder.InitialCatalog = databaseName;
      string cnn = cnnStringBuilder.ToString();
      // Doubling closing brackets keeps the name valid inside [ ]: a]b becomes a]]b, and null
      // becomes an empty name.
      string quotedDatabaseName = (databaseName ?? string.Empty).Replace("]", "]]");

      return SqlHelper.GetData(cnn, string.Format(GET_DB_OBJECTS_QUERY, quotedDatabaseName), r => new SqlObjectName { Schema = r.GetString(0), Name = r.GetString(1), ObjectType = GetObjectType(r.GetString(2)) }).ToList();
    }

    public static List<string> GetDatabases(string connectionString)
    {
      var cnnStringBuilder = new SqlConnectionStringBuilder(connectionString);
      // Uses master so the list can be read even when the configured database does not exist.
      cnnStringBuilder.InitialCatalog = "master";
      string cnn = cnnStringBuilder.ToString();

      return SqlHelper.GetData(cnn, GET_DATABASE_LIST_QUERY, r => r.GetString(0)).ToList();
    }

    public static List<string> GetLogins(string connectionString)
    {
      return SqlHelper.GetData(connectionString, GET_LOGINS_QUERY, r => r.GetString(0)).ToList();
    }

    public static SqlObjectType GetObjectType(string typeName)
    {
      // sys.objects.type is char(2), so one-letter codes arrive padded, as 'U ', and must be
      // trimmed before the lookup.
      return Mappings.SysObjectTypeToObjectType[typeName.Trim()];
    }

    public static List<string> GetSchemaNames(string connectionString)
    {
      return SqlHelper.GetData(connectionString, GET_SCHEMAS_QUERY, r => r.GetString(0)).ToList();
    }

    public static List<ColumnName> GetTables(string connectionString, string databaseName)
    {
      // The database comes from the initial catalog of the returned connection string; the query
      // text has no placeholder for the name.
      string updatedCs = SqlHelper.SetInitialCatalog(connectionString, databaseName);

      return SqlHelper.GetData(updatedCs, string.Format(GET_TABLE_COLUMNS, databaseName), r => new ColumnName {
        TableSchema = r.GetString(0), TableName = r.GetString(1), Name = r.GetString(2) }).ToList();
    }

    public static List<SqlObjectName> GetTablesWithFirstTrigger(string auditingConnectionString, string databaseName)
    {
      // As in GetTables, the target database is set through the connection string and not through
      // the query text.
      string updatedCs = SqlHelper.SetInitialCatalog(auditingConnectionString, databaseName);

      return SqlHelper.GetData(updatedCs, string.Format(GET_TABLES_WITH_FIRST_TRIGGER, databaseName), r => new SqlObjectName{
        Schema = r.GetString(0), Name = r.GetString(1), ObjectType = SqlObjectType.Table }).ToList();
    }
  }
}
