/*
 * Runs metadata queries against the audited SQL Server for the central server: the list of
 * databases and the schema, name and type of each object in one database. Each call builds its own
 * connection string from the one passed in.
 */
using SelsaRen.Comply.Shared;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply.Processor.Distributed.Misc
{
    internal static class SqlServerObjectHelper
    {
        /// <summary>
        /// The SelsaRenCrd database is left out of the list returned to the central server.
        /// </summary>
        private static String GET_DATABASE_LIST_QUERY = "SELECT name as [Name] FROM sys.databases where name not IN ('SelsaRenCrd' );";
        /// <summary>
        /// The database name is put in brackets, and any ']' in it is doubled first. Example: a]b
        /// becomes [a]]b].
        /// </summary>
        private static String GET_DB_OBJECTS_QUERY = "USE [{0}] SELECT SCHEMA_NAME(schema_id) AS [Schema], name AS [Name] , type as [Type] FROM sys.objects;";

        private const string COLUMN_NAME = "Name";
        private const string COLUMN_TYPE = "Type";
        private const string COLUMN_SCHEMA = "Schema";

        public static List<SqlObjectName> GetDatabaseObjects(string connectionString, string databaseName)
        {
            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder(connectionString);
            // The connection's initial catalog is also set to the target database, alongside the
            // USE statement.
            csb.InitialCatalog = databaseName;
            String fullQuery = String.Format(GET_DB_OBJECTS_QUERY, databaseName == null ? null : databaseName.Replace("]", "]]"));
            IEnumerable<SqlObjectName> result = SqlHelper.GetData<SqlObjectName>(csb.ToString(), fullQuery, r => new SqlObjectName { Schema = r.GetString(0), Name = r.GetString(1), ObjectType = GetObjectType(r.GetString(2)) });
            return result.ToList();
        }

        public static List<string> GetDatabasesListFromServer(string connectionString)
        {
            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder(connectionString);
            // sys.databases is read from master, whatever catalog the passed connection string
            // names.
            csb.InitialCatalog = "master";
            IEnumerable<string> result = SqlHelper.GetData<string>(csb.ToString(), GET_DATABASE_LIST_QUERY, r => r.GetString(0));
            return result.ToList();
        }

        private static SqlObjectType GetObjectType(String typeName)
        {
            // sys.objects type codes are padded to two characters, for example "U ", so they are
            // trimmed before lookup. A code with no mapping makes the dictionary indexer throw,
            // which fails the whole object query.
            return Mappings.SysObjectTypeToObjectType[typeName.Trim()];
        }
    }
}
