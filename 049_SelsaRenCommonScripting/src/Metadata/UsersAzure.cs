/*
 * Describes an 11-column user and principal result set like Users2012, loading its SQL from a
 * resource under the QueriesAzure prefix instead. The constructor fills a MetadataColumn array
 * that Columns exposes read-only. The static CreateDataTable builds an empty DataTable named
 * UsersAzure with matching names, types and order. GetQuery(string) takes the text from GetQuery()
 * and wraps it in an outer SELECT that keeps one principal_id.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Defines dataset schema for getting users Azure metadata
    /// </summary>
    public class UsersAzure
    {
        #region Constants

        /// <summary>
        /// The table name is the class name. FILE_NAME ends the resource name built in GetQuery.
        /// </summary>
        internal const string TABLE_NAME = "UsersAzure";
        internal const string FILE_NAME = "users_azure.sql";
        /// <summary>
        /// Ordinals from 0 to 10 index both the array and the DataTable columns, so both lists must
        /// share one order.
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
       
        #endregion

        #region Members

        /// <summary>
        /// Filled once in the constructor. The Columns property returns a read-only view of it.
        /// </summary>
        private readonly MetadataColumn[] m_columns;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public UsersAzure()
        {
            // Eleven slots, 0 to 10. A column added after DEFAULT_LANGUAGE_NAME needs this number
            // raised.
            m_columns = new MetadataColumn[11];
            m_columns[PRINCIPAL_ID] = new MetadataColumn(PRINCIPAL_ID, "principal_id", typeof(Int32));
            m_columns[PRINCIPAL_NAME] = new MetadataColumn(PRINCIPAL_NAME, "principal_name", typeof(String));
            m_columns[PRINCIPAL_TYPE] = new MetadataColumn(PRINCIPAL_TYPE, "principal_type", typeof(String));
            // The SID is stored as raw bytes, matching System.Byte[] in the DataTable.
            m_columns[SID] = new MetadataColumn(SID, "sid", typeof(Byte[]));
            m_columns[LOGIN_NAME] = new MetadataColumn(LOGIN_NAME, "login_name", typeof(String));
            m_columns[OWNING_PRINCIPAL_ID] = new MetadataColumn(OWNING_PRINCIPAL_ID, "owning_principal_id", typeof(Int32));
            m_columns[OWNING_PRINCIPAL_NAME] = new MetadataColumn(OWNING_PRINCIPAL_NAME, "owning_principal_name", typeof(String));
            m_columns[DEFAULT_SCHEMA_NAME] = new MetadataColumn(DEFAULT_SCHEMA_NAME, "default_schema_name", typeof(String));
            m_columns[CREATE_DATE] = new MetadataColumn(CREATE_DATE, "create_date", typeof(DateTime));
            // authentication_type is an Int32 code in both lists.
            m_columns[AUTHENTICATION_TYPE] = new MetadataColumn(AUTHENTICATION_TYPE, "authentication_type", typeof(Int32));
            m_columns[DEFAULT_LANGUAGE_NAME] = new MetadataColumn(DEFAULT_LANGUAGE_NAME, "default_language_name", typeof(String));
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns read only list of dataset columns
        /// </summary>
        public ReadOnlyCollection<MetadataColumn> Columns => Array.AsReadOnly(m_columns);

        /// <summary>
        /// Creates DataTable with needed schema
        /// </summary>
        /// <returns>DataSet table</returns>
        public static DataTable CreateDataTable()
        {
            // This is static and independent of any instance. Its 11 columns are added in the
            // order of the constants above.
            return new DataTable(TABLE_NAME)
            {
                Columns =
                {
                    {"principal_id", Type.GetType("System.Int32")},
                    {"principal_name", Type.GetType("System.String")},
                    {"principal_type", Type.GetType("System.String")},
                    {"sid", Type.GetType("System.Byte[]")},
                    {"login_name", Type.GetType("System.String")},
                    {"owning_principal_id", Type.GetType("System.Int32")},
                    {"owning_principal_name", Type.GetType("System.String")},
                    {"default_schema_name", Type.GetType("System.String")},
                    {"create_date", Type.GetType("System.DateTime")},
                    {"authentication_type", Type.GetType("System.Int32")},
                    {"default_language_name", Type.GetType("System.String")}
                }
            };
        }

        /// <summary>
        /// Gets SQL query for users Azure metadata
        /// </summary>
        /// <returns>SQL script</returns>
        public static string GetQuery(string id)
        {
            // A failed parse (null, non-numeric or overflowing input) leaves principalId at 0.
            // Leading or trailing whitespace and a sign are accepted under NumberStyles.Integer.
            int principalId;
            int.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out principalId);
            // The script is wrapped as derived table t1 and filtered on its principal_id column.
            // For example, id "42" gives "SELECT * FROM (<script>) t1 WHERE t1.principal_id=42".
            // Because only an int is formatted in, the filter value is always a plain integer
            // literal.
            return string.Format(CultureInfo.InvariantCulture, "SELECT * FROM ({0}) t1\r\n WHERE t1.principal_id={1}",
                GetQuery(), principalId);
        }
        /// <summary>
        /// Gets SQL query for users Azure metadata
        /// </summary>  
        /// <returns>SQL script</returns>
        public static string GetQuery()
        {
            // The resource name becomes "SelsaRen.Common.Scripting.QueriesAzure.users_azure.sql".
            // If nothing by that name is embedded, the stream is null and the StreamReader
            // constructor throws.
            var reader = new StreamReader(Assembly.GetAssembly(typeof (Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.QueriesAzure." + FILE_NAME));
            var query = reader.ReadToEnd();
            // Closing the reader releases the stream. query already holds the complete script.
            reader.Close();
            return query;
        }
        #endregion
    }
}
