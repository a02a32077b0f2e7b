using System;
using System.Data;
using System.Reflection;
using System.Globalization;
using System.Collections.ObjectModel;
using System.IO;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Azure v12 table containing database users
    /// </summary>
    public class UsersAzureV12
    {
        #region Constants
        internal const string TABLE_NAME = "UsersAzure";

        /// <summary>
        /// The name of the .sql file in the program resources that 
        /// contains the query to fill this info
        /// </summary>
        internal const string FILE_NAME = "users_azure.sql";
        /// <summary>
        /// Indexes into m_columns. Each column is stored at the slot named by its own constant.
        /// </summary>
        internal const int PRINCIPAL_ID = 0;
        internal const int PRINCIPAL_NAME = 1;
        internal const int PRINCIPAL_TYPE = 2;
        internal const int SID = 3;
        internal const int LOGIN_NAME = 4;
        internal const int OWNING_PRINCIPAL_ID = 5;
        internal const int OWNING_PRINCIPAL_NAME = 6;
        internal const int DEFAULT_SCHEMA_NAME = 7;
        internal const int CREATE_DATE = 8;
        internal const int AUTHENTICATION_TYPE = 9;
        internal const int DEFAULT_LANGUAGE_NAME = 10;
        internal const int ALLOW_ENCRYPTED_VALUE_MODIFICATIONS = 11;
        internal const int LOGIN_SID = 12;

        readonly MetadataColumn[] m_columns;
        #endregion Constants

        /// <summary>
        /// Users Constructor
        /// </summary>
        public UsersAzureV12()
        {
            // ALLOW_ENCRYPTED_VALUE_MODIFICATIONS + 1 gives 12 slots, 0 through 11, so LOGIN_SID
            // (12) gets no column here. Any assignment to an index past 11 throws
            // IndexOutOfRangeException unless this size is raised.
            m_columns = new MetadataColumn[ALLOW_ENCRYPTED_VALUE_MODIFICATIONS + 1];
            m_columns[PRINCIPAL_ID] = new MetadataColumn(PRINCIPAL_ID, "principal_id", typeof(int));
            m_columns[PRINCIPAL_NAME] = new MetadataColumn(PRINCIPAL_NAME, "principal_name", typeof(string));
            m_columns[PRINCIPAL_TYPE] = new MetadataColumn(PRINCIPAL_TYPE, "principal_type", typeof(string));
            m_columns[SID] = new MetadataColumn(SID, "sid", typeof(Byte[]));
            m_columns[LOGIN_NAME] = new MetadataColumn(LOGIN_NAME, "login_name", typeof(string));
            m_columns[OWNING_PRINCIPAL_ID] = new MetadataColumn(OWNING_PRINCIPAL_ID, "owning_principal_id", typeof(int));
            m_columns[OWNING_PRINCIPAL_NAME] = new MetadataColumn(OWNING_PRINCIPAL_NAME, "owning_principal_name", typeof(string));
            m_columns[DEFAULT_SCHEMA_NAME] = new MetadataColumn(DEFAULT_SCHEMA_NAME, "default_schema_name", typeof(string));
            m_columns[CREATE_DATE] = new MetadataColumn(CREATE_DATE, "create_date", typeof(DateTime));
            m_columns[AUTHENTICATION_TYPE] = new MetadataColumn(AUTHENTICATION_TYPE, "authentication_type", typeof(int));
            m_columns[DEFAULT_LANGUAGE_NAME] = new MetadataColumn(DEFAULT_LANGUAGE_NAME, "default_language_name", typeof(string));
            m_columns[ALLOW_ENCRYPTED_VALUE_MODIFICATIONS] = new MetadataColumn(ALLOW_ENCRYPTED_VALUE_MODIFICATIONS, "allow_encrypted_value_modifications", typeof(bool));
        }

        /// <summary>
        /// Gets meta data columns
        /// </summary>
        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get
            {
                // A read-only wrapper over the array: callers can read the columns but cannot
                // replace them.
                return Array.AsReadOnly(m_columns);
            }
        }
        
        /// <summary>
        /// Creates data table for users
        /// </summary>
        /// <returns>New data table for users</returns>
        public static DataTable CreateDataTable()
        {
            // Mirrors m_columns with the same names, types and order, so rows loaded into it line
            // up with the column indexes.
            DataTable ret = new DataTable(TABLE_NAME)
            {
                Columns =
                {
                    { "principal_id", Type.GetType("System.Int32") },
                    { "principal_name", Type.GetType("System.String") },
                    { "principal_type", Type.GetType("System.String") },
                    { "sid", Type.GetType("System.Byte[]") },
                    { "login_name", Type.GetType("System.String") },
                    { "owning_principal_id", Type.GetType("System.Int32") },
                    { "owning_principal_name", Type.GetType("System.String") },
                    { "default_schema_name", Type.GetType("System.String") },
                    { "create_date", Type.GetType("System.DateTime") },
                    { "authentication_type", Type.GetType("System.Int32") },
                    { "default_language_name", Type.GetType("System.String") },
                    { "allow_encrypted_value_modifications", Type.GetType("System.Boolean") },
                }
            };
            return ret;
        }
        
        /// <summary>
        /// Gets a query for Users with a given id - to be used with UsersAzureV12.GetQuery() for load partially
        /// </summary>
        /// <param name="id">Id of the Users to load</param>
        /// <returns>Query for Users with the given id</returns>
        public static string GetQuery(string id)
        {
            // Wraps the loaded query as derived table t1, so the filter applies whatever WHERE
            // clause that query already has. For example, id "5" ends the text with
            // "t1.principal_id=5". The id is parsed as an integer.
            return String.Format(CultureInfo.InvariantCulture, "SELECT * FROM ({0}) t1\r\n WHERE t1.principal_id={1}", GetQuery(), int.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture));
        }

		/// <summary>
		/// Use to get the query to fill the SchemaMetadata with the
		/// user objects//*.sql
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
        {
            StreamReader reader;
            // Loaded from the AzureV12 query folder. A missing resource makes the StreamReader
            // constructor throw.
            reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.QueriesAzureV12.users_azure.sql"));
            String query = reader.ReadToEnd();
            reader.Close();
            return query;
        }
    }
}
