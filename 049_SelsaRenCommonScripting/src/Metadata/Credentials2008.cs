using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Collections.ObjectModel;
using System.Data;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Provides metadata information about credentials
    /// </summary>
    public class Credentials2008
    {
        #region Constants

        /// <summary>
        /// Name of resource providing information about credentials
        /// </summary>
        internal const string TABLE_NAME = "Credentials2008";

        /// <summary>
        /// Name of file providing information about credentials
        /// </summary>
        internal const string FILE_NAME = "credentials2008.sql";

        /// <summary>
        /// Provides information about column containing id of credential
        /// </summary>
        internal const int CREDENTIAL_ID = 0;

        /// <summary>
        /// Provides information about column containing name of credential
        /// </summary>
        internal const int CREDENTIAL_NAME = 1;

        /// <summary>
        /// Provides information about column containing identity of credential
        /// </summary>
        internal const int CREDENTIAL_IDENTITY = 2;

        /// <summary>
        /// Provides information about column containing creation date
        /// </summary>
        internal const int CREATE_DATE = 3;

        /// <summary>
        /// Provides information about column containing modification date
        /// </summary>
        internal const int MODIFY_DATE = 4;

        /// <summary>
        /// Provides information about column containing provider name
        /// </summary>
        internal const int PROVIDER_NAME = 5;

        #endregion

        #region Fields

        private readonly MetadataColumn[] columns;

        #endregion

        #region Properties

        /// <summary>
        /// Gets all columns
        /// </summary>
        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get { return Array.AsReadOnly(columns); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Credentials2008" /> class
        /// </summary>
        public Credentials2008()
        {
            // The array is sized to the six constants, and each slot is indexed by its constant.
            columns = new MetadataColumn[6];
            columns[CREDENTIAL_ID] = new MetadataColumn(CREDENTIAL_ID, "credential_id", typeof(int));
            columns[CREDENTIAL_NAME] = new MetadataColumn(CREDENTIAL_NAME, "credential_name", typeof(string));
            columns[CREDENTIAL_IDENTITY] = new MetadataColumn(CREDENTIAL_IDENTITY, "credential_identity", typeof(string));
            columns[CREATE_DATE] = new MetadataColumn(CREATE_DATE, "create_date", typeof(DateTime));
            columns[MODIFY_DATE] = new MetadataColumn(MODIFY_DATE, "modify_date", typeof(DateTime));
            columns[PROVIDER_NAME] = new MetadataColumn(PROVIDER_NAME, "provider_name", typeof(string));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a <see cref="DataTable" /> object to hold metadata data for credentials
        /// objects
        /// </summary>
        /// <returns>New <see cref="DataTable" /> object that will hold metadata information</returns>
        public static DataTable CreateDataTable()
        {
            // Column order and types must match the constructor's list and the embedded query.
            DataTable table = new DataTable(Credentials2008.TABLE_NAME);
            table.Columns.Add("credential_id", Type.GetType("System.Int32"));
            table.Columns.Add("credential_name", Type.GetType("System.String"));
            table.Columns.Add("credential_identity", Type.GetType("System.String"));
            table.Columns.Add("create_date", Type.GetType("System.DateTime"));
            table.Columns.Add("modify_date", Type.GetType("System.DateTime"));
            table.Columns.Add("provider_name", Type.GetType("System.String"));

            return table;
        }

        /// <summary>
        /// Reads query embedded as a resource and returns it
        /// </summary>
        public static string GetQuery()
        {
            // A misspelt resource name yields a null stream, and the StreamReader constructor then
            // throws.
            StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.credentials2008.sql"));
            string result = streamReader.ReadToEnd();
            streamReader.Close();

            return result;
        }

        /// <summary>
        /// Get query to read information about a specific credential
        /// </summary>
        /// <param name="id">Id of credential to get query for</param>
        /// <returns>Parametrized query that can be used to get information about a specific credential</returns>
        public static string GetQuery(string id)
        {
            int credentialId;
            // Only a parsed integer reaches the SQL. Unparsable or overflowing input, for example
            // "abc" or "3000000000", becomes NULL and matches no rows under ANSI_NULLS.
            string safeId = int.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out credentialId) ? credentialId.ToString(CultureInfo.InvariantCulture) : "NULL";
            return String.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.credential_id={1}", GetQuery(), safeId);
        }

        #endregion
    }
}
