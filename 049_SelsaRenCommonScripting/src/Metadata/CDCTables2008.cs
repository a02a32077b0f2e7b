using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Data;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Provides metadata information about CDC tables
    /// </summary>
    public class CDCTables2008
    {
        #region Constants

        /// <summary>
        /// Name of resource providing information about CDC tables
        /// </summary>
        internal const string TABLE_NAME = "CDCTables2008";

        /// <summary>
        /// Name of file providing information about CDC tables
        /// </summary>
        internal const string FILE_NAME = "CDCTables2008.sql";

        /// <summary>
        /// Provides information about column containing capture instance OBJECT_ID of source table
        /// </summary>
        internal const int OBJECT_ID = 0;

        /// <summary>
        /// Provides information about column containing source table OBJECT_ID of captured table
        /// </summary>
        internal const int SOURCE_OBJECT_ID = 1;

        /// <summary>
        /// Provides information about column containing CAPTURE_INSTANCE
        /// </summary>
        internal const int CAPTURE_INSTANCE = 2;

        /// <summary>
        /// Provides information about column containing SUPPORTS_NET_CHANGES
        /// </summary>
        internal const int SUPPORTS_NET_CHANGES = 3;

        /// <summary>
        /// Provides information about column containing ROLE_NAME
        /// </summary>
        internal const int ROLE_NAME = 4;

        /// <summary>
        /// Provides information about column containing INDEX_NAME
        /// </summary>
        internal const int INDEX_NAME = 5;

        /// <summary>
        /// Provides information about column containing FILEGROUP_NAME
        /// </summary>
        internal const int FILEGROUP_NAME = 6;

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
        /// Initializes a new instance of the <see cref="CDCTables2008" /> class
        /// </summary>
        public CDCTables2008()
        {
            // The array is sized to the seven constants, and each slot is indexed by its constant.
            columns = new MetadataColumn[7];
            columns[OBJECT_ID] = new MetadataColumn(OBJECT_ID, "object_id", typeof(int));
            columns[SOURCE_OBJECT_ID] = new MetadataColumn(SOURCE_OBJECT_ID, "source_object_id", typeof(int));
            columns[CAPTURE_INSTANCE] = new MetadataColumn(CAPTURE_INSTANCE, "capture_instance", typeof(string));
            columns[SUPPORTS_NET_CHANGES] = new MetadataColumn(SUPPORTS_NET_CHANGES, "supports_net_changes", typeof(bool));
            columns[ROLE_NAME] = new MetadataColumn(ROLE_NAME, "role_name", typeof(string));
            columns[INDEX_NAME] = new MetadataColumn(INDEX_NAME, "index_name", typeof(string));
            columns[FILEGROUP_NAME] = new MetadataColumn(FILEGROUP_NAME, "filegroup_name", typeof(string));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a <see cref="DataTable" /> object to hold metadata data for CDC tables
        /// </summary>
        /// <returns>New <see cref="DataTable" /> object that will hold metadata information</returns>
        public static DataTable CreateDataTable()
        {
            // Column order and types must match the constructor's list and the embedded query's
            // result.
            DataTable table = new DataTable(CDCTables2008.TABLE_NAME);
            table.Columns.Add("object_id", Type.GetType("System.Int32"));
            table.Columns.Add("source_object_id", Type.GetType("System.Int32"));
            table.Columns.Add("capture_instance", Type.GetType("System.String"));
            table.Columns.Add("supports_net_changes", Type.GetType("System.Boolean"));
            table.Columns.Add("role_name", Type.GetType("System.String"));
            table.Columns.Add("index_name", Type.GetType("System.String"));
            table.Columns.Add("filegroup_name", Type.GetType("System.String"));

            return table;
        }

        /// <summary>
        /// Reads query embedded as a resource and returns it
        /// </summary>
        public static string GetQuery()
        {
            // A misspelt resource name yields a null stream, and the StreamReader constructor then
            // throws.
            StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.CDCTables2008.sql"));
            string result = streamReader.ReadToEnd();
            streamReader.Close();

            return result;
        }

        /// <summary>
        /// Get query to read information about a CDC table by object id
        /// </summary>
        /// <param name="id">Id of object to get query for</param>
        /// <returns>Parametrized query that can be used to get information about the CDC tables of a specific source table</returns>
        internal static string GetQueryById(int id)
        {
            // This filters on source_object_id, the captured table, so one id can return several
            // capture instances. The stored query must end where a WHERE clause can follow.
            return String.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE source_object_id={1}", GetQuery(), id);
        }

        #endregion
    }
}
