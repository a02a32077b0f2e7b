using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;


namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Defines dataset schema for getting views Azure metadata
    /// </summary>
    public class ViewsAzure
    {
        #region Constants

        /// <summary>
        /// The ordinals below must follow the column order of the views query and of
        /// CreateDataTable.
        /// </summary>
        internal const string TABLE_NAME = "ViewsAzure";
        internal const string FILE_NAME = "views_azure.sql";
        internal const int VIEW_ID = 0;
        internal const int DATA_SPACE_ID = 1;
        internal const int VIEW_ROWS = 2;

        #endregion

        #region Members

        private readonly MetadataColumn[] columns;

        #endregion

        #region Properties

        /// <summary>
        /// Returns read only list of dataset columns
        /// </summary>
        public ReadOnlyCollection<MetadataColumn> Columns => Array.AsReadOnly(columns);

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ViewsAzure()
        {
            columns = new MetadataColumn[3];
            columns[VIEW_ID] = new MetadataColumn(VIEW_ID, "view_id", typeof(Int32));
            columns[DATA_SPACE_ID] = new MetadataColumn(DATA_SPACE_ID, "data_space_id", typeof(Int32));
            // view_rows is Int64, unlike the other id columns.
            columns[VIEW_ROWS] = new MetadataColumn(VIEW_ROWS, "view_rows", typeof(Int64));
            
        }
        #endregion

        #region Methods

        /// <summary>
        /// Creates DataTable with needed schema
        /// </summary>
        /// <returns>DataSet table</returns>
        public static DataTable CreateDataTable()
        {
            return new DataTable(TABLE_NAME)
            {
                Columns =
                {
                    {"view_id", Type.GetType("System.Int32")},
                    {"data_space_id", Type.GetType("System.Int32")},
                    {"view_rows", Type.GetType("System.Int64")}
                }
            };
        }

        /// <summary>
        /// Gets SQL query for views Azure metadata
        /// </summary>
        /// <returns>SQL script</returns>
        public static string GetQuery()
        {
            var reader = new StreamReader(Assembly.GetAssembly(typeof (Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.QueriesAzure." + FILE_NAME));
            var query = reader.ReadToEnd();
            reader.Close();
            return query;
        }

        /// <summary>
        /// Gets SQL query for views Azure metadata
        /// </summary>
        /// <param name="id">Object Id</param>
        /// <returns>SQL script</returns>
        internal static string GetQueryById(int id)
        {
            // The filter is appended after the whole script. This only works if the base query has
            // no WHERE clause of its own, ends in a clause that can be followed by WHERE, and
            // aliases the view source as t1.
            return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}",
                GetQuery(), id);
        }

        #endregion
    }
}
