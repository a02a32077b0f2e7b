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
    /// Provides metadata information about contract message usages
    /// </summary>
    public class ContractMessageUsages2005
    {
        #region Constants

        /// <summary>
        /// Name of resource providing information about contract message usages
        /// </summary>
        internal const string TABLE_NAME = "ContractMessageUsages2005";

        /// <summary>
        /// Name of file providing information about contract message usages
        /// </summary>
        internal const string FILE_NAME = "contract_message_usages2005.sql";

        /// <summary>
        /// Provides information about column containing id of contract
        /// </summary>
        internal const int CONTRACT_ID = 0;

        /// <summary>
        /// Provides information about column containing id of message type
        /// </summary>
        internal const int MESSAGE_TYPE_ID = 1;

        /// <summary>
        /// Provides information about column containing state that indicates if message is sent by initiator
        /// </summary>
        internal const int IS_SENT_BY_INITIATOR = 2;

        /// <summary>
        /// Provides information about column containing state that indicates if message is sent by target
        /// </summary>
        internal const int IS_SENT_BY_TARGET = 3;

        /// <summary>
        /// Provides information about column containing name of message type
        /// </summary>
        internal const int MESSAGE_TYPE_NAME = 4;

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
        /// Initializes a new instance of the <see cref="ContractMessageUsages2005" /> class
        /// </summary>
        public ContractMessageUsages2005()
        {
            // Slots are indexed by their constants, and the length must cover the largest one.
            columns = new MetadataColumn[5];
            columns[CONTRACT_ID] = new MetadataColumn(CONTRACT_ID, "contract_id", typeof(int));
            columns[MESSAGE_TYPE_ID] = new MetadataColumn(MESSAGE_TYPE_ID, "message_type_id", typeof(int));
            columns[IS_SENT_BY_INITIATOR] = new MetadataColumn(IS_SENT_BY_INITIATOR, "is_sent_by_initiator", typeof(bool));
            columns[IS_SENT_BY_TARGET] = new MetadataColumn(IS_SENT_BY_TARGET, "is_sent_by_target", typeof(bool));
            columns[MESSAGE_TYPE_NAME] = new MetadataColumn(MESSAGE_TYPE_NAME, "message_type_name", typeof(string));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a <see cref="DataTable" /> object to hold metadata data for contract message usages
        /// objects
        /// </summary>
        /// <returns>New <see cref="DataTable" /> object that will hold metadata information</returns>
        public static DataTable CreateDataTable()
        {
            // Column order and types must match the constructor's list and the embedded query.
            DataTable table = new DataTable(ContractMessageUsages2005.TABLE_NAME);
            table.Columns.Add("contract_id", Type.GetType("System.Int32"));
            table.Columns.Add("message_type_id", Type.GetType("System.Int32"));
            table.Columns.Add("is_sent_by_initiator", Type.GetType("System.Boolean"));
            table.Columns.Add("is_sent_by_target", Type.GetType("System.Boolean"));
            table.Columns.Add("message_type_name", typeof(string));
            return table;
        }

        /// <summary>
        /// Reads query embedded as a resource and returns it
        /// </summary>
        public static string GetQuery()
        {
            // A misspelt resource name yields a null stream, and the StreamReader constructor then
            // throws.
            StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.contract_message_usages2005.sql"));
            string result = streamReader.ReadToEnd();
            streamReader.Close();

            return result;
        }

        /// <summary>
        /// Get query to read information about message usages of a specific contract
        /// </summary>
        /// <param name="id">Id of contract to get query for</param>
        /// <returns>Parametrized query that can be used to get information about message usages of a specific contract</returns>
        public static string GetQueryById(int id)
        {
            // The filter is on the contract, so one id returns one row per message type in that
            // contract. Invariant culture formats a negative id as "-5".
            return String.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.service_contract_id={1}", GetQuery(), id);
        }

        #endregion
    }
}
