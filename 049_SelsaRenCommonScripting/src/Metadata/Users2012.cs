/*
 * Describes an 11-column user and principal result set, loads its SQL from a resource under the
 * Queries2012 prefix, and can narrow that SQL to one principal. The constructor fills a
 * MetadataColumn array, exposed read-only through Columns. The static CreateDataTable builds an
 * empty DataTable named Users2012 with the same names and types in the same order.
 * GetQuery(string) calls GetQuery() and wraps its text in an outer SELECT filtered on
 * principal_id.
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
    /// Defines dataset schema for getting users metadata
    /// </summary>
    public class Users2012
    {
        #region Constants

        /// <summary>
        /// The DataTable takes this name. FILE_NAME is the last segment of the embedded resource
        /// name.
        /// </summary>
        internal const string TABLE_NAME = "Users2012";
        internal const string FILE_NAME = "users2012.sql";
        /// <summary>
        /// Ordinals from 0 to 10 give both the array slot and the DataTable column position, so the
        /// two lists must keep the same order.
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
        /// Assigned only in the constructor. Columns exposes it through a read-only wrapper over
        /// the same array.
        /// </summary>
        private readonly MetadataColumn[] m_columns;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public Users2012()
        {
            // The literal 11 equals DEFAULT_LANGUAGE_NAME + 1 and must grow with any new trailing
            // column.
            m_columns = new MetadataColumn[11];
            m_columns[PRINCIPAL_ID] = new MetadataColumn(PRINCIPAL_ID, "principal_id", typeof(Int32));
            m_columns[PRINCIPAL_NAME] = new MetadataColumn(PRINCIPAL_NAME, "principal_name", typeof(String));
            m_columns[PRINCIPAL_TYPE] = new MetadataColumn(PRINCIPAL_TYPE, "principal_type", typeof(String));
            // The SID is a byte array, matching System.Byte[] in CreateDataTable.
            m_columns[SID] = new MetadataColumn(SID, "sid", typeof(Byte[]));
            m_columns[LOGIN_NAME] = new MetadataColumn(LOGIN_NAME, "login_name", typeof(String));
            m_columns[OWNING_PRINCIPAL_ID] = new MetadataColumn(OWNING_PRINCIPAL_ID, "owning_principal_id", typeof(Int32));
            m_columns[OWNING_PRINCIPAL_NAME] = new MetadataColumn(OWNING_PRINCIPAL_NAME, "owning_principal_name", typeof(String));
            m_columns[DEFAULT_SCHEMA_NAME] = new MetadataColumn(DEFAULT_SCHEMA_NAME, "default_schema_name", typeof(String));
            // create_date is DateTime in both lists.
            m_columns[CREATE_DATE] = new MetadataColumn(CREATE_DATE, "create_date", typeof(DateTime));
            m_columns[AUTHENTICATION_TYPE] = new MetadataColumn(AUTHENTICATION_TYPE, "authentication_type", typeof(Int32));
            m_columns[DEFAULT_LANGUAGE_NAME] = new MetadataColumn(DEFAULT_LANGUAGE_NAME, "default_language_name", typeof(String));
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets columns reference
        /// </summary>
        public ReadOnlyCollection<MetadataColumn> Columns => Array.AsReadOnly(m_columns);

        /// <summary>
        /// Creates DataTable with needed schema
        /// </summary>
        /// <returns>DataSet table</returns>
        public static DataTable CreateDataTable()
        {
            // This is static and returns an empty table whose column positions equal the constants
            // above.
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
        /// Gets SQL query for users metadata
        /// </summary>
        /// <returns>SQL script</returns>
        public static string GetQuery(string id)
        {
            // If id is null, empty, non-numeric or outside the Int32 range, TryParse returns false
            // and leaves principalId at 0. NumberStyles.Integer accepts surrounding whitespace and
            // a leading sign, so " 12 " gives 12.
            int principalId;
            int.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out principalId);
            // The base script becomes a derived table t1, so its own WHERE or ORDER BY clauses
            // don't clash with the added filter. For example, id "7" gives "SELECT * FROM
            // (<script>) t1 WHERE t1.principal_id=7", and an unparsable id gives principal_id=0.
            // Only the formatted integer is inserted, never the raw id string.
            return string.Format(CultureInfo.InvariantCulture, "SELECT * FROM ({0}) t1\r\n WHERE t1.principal_id={1}",
                GetQuery(), principalId);
        }
        /// <summary>
        /// Gets SQL query for users metadata
        /// </summary>
        /// <returns>SQL script</returns>
        public static string GetQuery()
        {
            // The resource name becomes "SelsaRen.Common.Scripting.Queries2012.users2012.sql". A
            // missing resource gives a null stream, and the StreamReader constructor throws. The
            // file is read again on every call, including each call from GetQuery(string).
            var reader = new StreamReader(Assembly.GetAssembly(typeof (Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2012." + FILE_NAME));
            var query = reader.ReadToEnd();
            // Closing the reader releases the resource stream after the full script has been read
            // into query.
            reader.Close();
            return query;
        }

        #endregion
    }
}
