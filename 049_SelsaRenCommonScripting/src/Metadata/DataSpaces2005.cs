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
    /// Provides metadata information about data spaces
    /// </summary>
    public class DataSpaces2005
    {
        #region Constants

        /// <summary>
        /// Name of resource providing information about data spaces
        /// </summary>
        internal const string TABLE_NAME = "DataSpaces2005";

        /// <summary>
        /// Name of file providing information about data spaces
        /// </summary>
        internal const string FILE_NAME = "data_spaces2005.sql";

        /// <summary>
        /// Provides information about column containing data space id
        /// </summary>
        internal const int DATA_SPACE_ID = 0;

        /// <summary>
        /// Provides information about column containing data space name
        /// </summary>
        internal const int DATA_SPACE_NAME = 1;

        /// <summary>
        /// Provides information about column containing data space type
        /// </summary>
        internal const int DATA_SPACE_TYPE = 2;

        /// <summary>
        /// Provides information about column containing default data space setting
        /// </summary>
        internal const int IS_DEFAULT = 3;

        /// <summary>
        /// Provides information about column containing read only setting of data space
        /// </summary>
        internal const int IS_READONLY = 4;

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
        /// Initializes a new instance of the <see cref="DataSpaces2005" /> class
        /// </summary>
        public DataSpaces2005()
        {
            // Slots are indexed by their constants, and the length must cover the largest one.
            columns = new MetadataColumn[5];
            columns[DATA_SPACE_ID] = new MetadataColumn(DATA_SPACE_ID, "data_space_id", typeof(int));
            columns[DATA_SPACE_NAME] = new MetadataColumn(DATA_SPACE_NAME, "data_space_name", typeof(string));
            columns[DATA_SPACE_TYPE] = new MetadataColumn(DATA_SPACE_TYPE, "data_space_type", typeof(string));
            columns[IS_DEFAULT] = new MetadataColumn(IS_DEFAULT, "is_default", typeof(bool));
            columns[IS_READONLY] = new MetadataColumn(IS_READONLY, "is_readonly", typeof(bool));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a <see cref="DataTable" /> object to hold metadata data for data spaces
        /// objects
        /// </summary>
        /// <returns>New <see cref="DataTable" /> object that will hold metadata information</returns>
        public static DataTable CreateDataTable()
        {
            // Column order and types must match the constructor's list and the embedded query.
            DataTable table = new DataTable(DataSpaces2005.TABLE_NAME);
            table.Columns.Add("data_space_id", Type.GetType("System.Int32"));
            table.Columns.Add("data_space_name", Type.GetType("System.String"));
            table.Columns.Add("data_space_type", Type.GetType("System.String"));
            table.Columns.Add("is_default", Type.GetType("System.Boolean"));
            table.Columns.Add("is_readonly", Type.GetType("System.Boolean"));

            return table;
        }

        /// <summary>
        /// Reads query embedded as a resource and returns it
        /// </summary>
        public static string GetQuery()
        {
            // A misspelt resource name yields a null stream, and the StreamReader constructor then
            // throws.
            StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.data_spaces2005.sql"));
            string result = streamReader.ReadToEnd();
            streamReader.Close();

            return result;
        }

        /// <summary>
        /// Get query to read information about a specific data space
        /// </summary>
        /// <param name="id">Id of data space to get query for</param>
        /// <returns>Parametrized query that can be used to get information about a specific data space</returns>
        public static string GetQuery(string id)
        {
            int dataSpaceId;
            // Only a parsed integer reaches the SQL. Null, empty, non-numeric or overflowing input
            // becomes NULL, giving "data_space_id=NULL", which matches no rows under ANSI_NULLS.
            string safeId = int.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out dataSpaceId) ? dataSpaceId.ToString(CultureInfo.InvariantCulture) : "NULL";
            return String.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.data_space_id={1}", GetQuery(), safeId);
        }

        #endregion
    }
}
