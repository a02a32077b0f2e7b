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
    /// Provides metadata information about contracts
    /// </summary>
    public class Contracts2005
    {
        #region Constants

        /// <summary>
        /// Name of resource providing information about contracts
        /// </summary>
        internal const string TABLE_NAME = "Contracts2005";

        /// <summary>
        /// Name of file providing information about contracts
        /// </summary>
        internal const string FILE_NAME = "contracts2005.sql";

        /// <summary>
        /// Provides information about column containing id of contract
        /// </summary>
        internal const int CONTRACT_ID = 0;

        /// <summary>
        /// Provides information about column containing contract name
        /// </summary>
        internal const int CONTRACT_NAME = 1;

        /// <summary>
        /// Provides information about column containing principal id of contract
        /// </summary>
        internal const int PRINCIPAL_ID = 2;

        /// <summary>
        /// Provides information about column containing principal name of contract
        /// </summary>
        internal const int PRINCIPAL_NAME = 3;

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
        /// Initializes a new instance of the <see cref="Contracts2005" /> class
        /// </summary>
        public Contracts2005()
        {
            // Slots are indexed by their constants, and the length must cover the largest one.
            columns = new MetadataColumn[4];
            columns[CONTRACT_ID] = new MetadataColumn(CONTRACT_ID, "contract_id", typeof(int));
            columns[CONTRACT_NAME] = new MetadataColumn(CONTRACT_NAME, "contract_name", typeof(string));
            columns[PRINCIPAL_ID] = new MetadataColumn(PRINCIPAL_ID, "principal_id", typeof(int));
            columns[PRINCIPAL_NAME] = new MetadataColumn(PRINCIPAL_NAME, "principal_name", typeof(string));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a <see cref="DataTable" /> object to hold metadata data for contracts
        /// objects
        /// </summary>
        /// <returns>New <see cref="DataTable" /> object that will hold metadata information</returns>
        public static DataTable CreateDataTable()
        {
            // Column order and types must match the constructor's list and the embedded query.
            DataTable table = new DataTable(Contracts2005.TABLE_NAME);
            table.Columns.Add("contract_id", Type.GetType("System.Int32"));
            table.Columns.Add("contract_name", Type.GetType("System.String"));
            table.Columns.Add("principal_id", Type.GetType("System.Int32"));
            table.Columns.Add("principal_name", typeof(string));

            return table;
        }

        /// <summary>
        /// Reads query embedded as a resource and returns it
        /// </summary>
        public static string GetQuery()
        {
            // A misspelt resource name yields a null stream, and the StreamReader constructor then
            // throws.
            StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.contracts2005.sql"));
            string result = streamReader.ReadToEnd();
            streamReader.Close();

            return result;
        }

        /// <summary>
        /// Get query to read information about a specific contract
        /// </summary>
        /// <param name="id">Id of contract to get query for</param>
        /// <returns>Parametrized query that can be used to get information about a specific contract</returns>
        public static string GetQuery(string id)
        {
            int contractId;
            // Only a parsed integer reaches the SQL. Null, empty, non-numeric or overflowing input
            // becomes NULL, which matches no rows under ANSI_NULLS. For example, "+3" gives "3".
            string safeId = int.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out contractId) ? contractId.ToString(CultureInfo.InvariantCulture) : "NULL";
            return String.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.service_contract_id={1}", GetQuery(), safeId);
        }

        #endregion
    }
}
