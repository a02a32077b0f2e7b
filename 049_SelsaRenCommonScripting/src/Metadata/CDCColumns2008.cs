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
    /// Provides metadata information about CDC columns
    /// </summary>
    public class CDCColumns2008
    {
        #region Constants

        /// <summary>
        /// Name of resource providing information about CDC columns
        /// </summary>
        internal const string TABLE_NAME = "CDCColumns2008";

        /// <summary>
        /// Name of file providing information about CDC columns
        /// </summary>
        internal const string FILE_NAME = "CDCColumns2008.sql";

        /// <summary>
        /// Provides information about column containing capture instance OBJECT_ID of source table
        /// </summary>
        internal const int OBJECT_ID = 0;

        /// <summary>
        /// Provides information about column containing source table OBJECT_ID of captured table
        /// </summary>
        internal const int SOURCE_OBJECT_ID = 1;

        /// <summary>
        /// Provides information about column containing COLUMN_ID
        /// </summary>
        internal const int COLUMN_ID = 2;

        /// <summary>
        /// Provides information about column containing COLUMN_NAME
        /// </summary>
        internal const int COLUMN_NAME = 3;

        /// <summary>
        /// Provides information about column containing COLUMN_ORDINAL
        /// </summary>
        internal const int COLUMN_ORDINAL = 4;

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
        /// Initializes a new instance of the <see cref="CDCColumns2008" /> class
        /// </summary>
        public CDCColumns2008()
        {
            // Each slot is indexed by its own constant, so the array length must be at least the
            // largest constant plus one.
            columns = new MetadataColumn[5];
            columns[OBJECT_ID] = new MetadataColumn(OBJECT_ID, "object_id", typeof(int));
            columns[SOURCE_OBJECT_ID] = new MetadataColumn(SOURCE_OBJECT_ID, "source_object_id", typeof(int));
            columns[COLUMN_ID] = new MetadataColumn(COLUMN_ID, "column_id", typeof(int));
            columns[COLUMN_NAME] = new MetadataColumn(COLUMN_NAME, "column_name", typeof(string));
            columns[COLUMN_ORDINAL] = new MetadataColumn(COLUMN_ORDINAL, "column_ordinal", typeof(int));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a <see cref="DataTable" /> object to hold metadata data for CDC tables
        /// </summary>
        /// <returns>New <see cref="DataTable" /> object that will hold metadata information</returns>
        public static DataTable CreateDataTable()
        {
            // Column names, order and types must match the constructor's list and the result of
            // the embedded query.
            DataTable table = new DataTable(CDCColumns2008.TABLE_NAME);
            table.Columns.Add("object_id", Type.GetType("System.Int32"));
            table.Columns.Add("source_object_id", Type.GetType("System.Int32"));
            table.Columns.Add("column_id", Type.GetType("System.Int32"));
            table.Columns.Add("column_name", Type.GetType("System.String"));
            table.Columns.Add("column_ordinal", Type.GetType("System.Int32"));

            return table;
        }

        /// <summary>
        /// Reads query embedded as a resource and returns it
        /// </summary>
        public static string GetQuery()
        {
            // A misspelt resource name yields a null stream, and the StreamReader constructor then
            // throws.
            StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.CDCColumns2008.sql"));
            string result = streamReader.ReadToEnd();
            streamReader.Close();

            return result;
        }

        /// <summary>
        /// Get query to read information about CDC columns for a specific CDC table
        /// </summary>
        /// <param name="id">Id of object to get query for</param>
        /// <returns>Parametrized query that can be used to get information about the CDC columns of a specific table</returns>
        internal static string GetQueryById(int id)
        {
            // This uses a separate resource rather than appending a filter to the general query.
            StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.CDCColumns_by_id2008.sql"));
            string result = streamReader.ReadToEnd();
            streamReader.Close();

            // The resource text is itself the format string, with the id going into {0}. Any
            // literal braces in that SQL must be doubled, or Format throws a FormatException. For
            // example, id 7 replaces every {0} with "7".
            return String.Format(CultureInfo.InvariantCulture, result, id);
        }

        #endregion
    }
}
