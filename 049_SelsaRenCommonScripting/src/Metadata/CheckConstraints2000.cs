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
    /// Provides metadata information about check constraints in the specific database
    /// </summary>
    public class CheckConstraints2000
    {
        #region Constants

        /// <summary>
        /// Name of resource providing information about check constraints in the specified database
        /// </summary>
        internal const string TABLE_NAME = "CheckConstraints2000";

        /// <summary>
        /// Name of file providing information about check constraints in the specified database
        /// </summary>
        internal const string FILE_NAME = "check_constraints2000.sql";

        /// <summary>
        /// Provides information about column containing id of check constraints
        /// </summary>
        internal const int CHECK_CONSTRAINT_ID = 0;

        /// <summary>
        /// Provides information about column containing name of check constraints
        /// </summary>
        internal const int CHECK_CONSTRAINT_NAME = 1;

        /// <summary>
        /// Provides information about column containing id of table or view that contains check constraint
        /// </summary>
        internal const int PARENT_TABLE_ID = 2;

        /// <summary>
        /// Provides information about column containing id of column to whom check constraint applies
        /// </summary>
        internal const int PARENT_COLUMN_ID = 3;

        /// <summary>
        /// Provides information about column containing definition of check constraints
        /// </summary>
        internal const int DEFINITION = 4;

        /// <summary>
        /// Provides information about column containing state that indicate if check constraints is disabled
        /// </summary>
        internal const int IS_DISABLED = 5;

        /// <summary>
        /// Provides information about column containing state that indicates if check constraint is enforced during replication of source data
        /// </summary>
        internal const int IS_NOT_FOR_REPLICATION = 6;

        /// <summary>
        /// Provides information about column containing state that indicate if check constraint were checked during creation
        /// </summary>
        internal const int IS_NOT_TRUSTED = 7;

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
        /// Initializes a new instance of the <see cref="CheckConstraints2000" /> class
        /// </summary>
        public CheckConstraints2000()
        {
            // Positions 0 to 7 must match the constants and the column order of CreateDataTable.
            columns = new MetadataColumn[8];
            columns[0] = new MetadataColumn(CHECK_CONSTRAINT_ID, "check_constraint_id", typeof(int));
            columns[1] = new MetadataColumn(CHECK_CONSTRAINT_NAME, "check_constraint_name", typeof(string));
            columns[2] = new MetadataColumn(PARENT_TABLE_ID, "parent_table_id", typeof(int));
            // parent_column_id is Int16 here but Int32 in the 2005 class. The flags below are
            // Int32 rather than Boolean.
            columns[3] = new MetadataColumn(PARENT_COLUMN_ID, "parent_column_id", typeof(Int16));
            columns[4] = new MetadataColumn(DEFINITION, "definition", typeof(string));
            columns[5] = new MetadataColumn(IS_DISABLED, "is_disabled", typeof(int));
            columns[6] = new MetadataColumn(IS_NOT_FOR_REPLICATION, "is_not_for_replication", typeof(int));
            columns[7] = new MetadataColumn(IS_NOT_TRUSTED, "is_not_trusted", typeof(int));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a <see cref="DataTable" /> object to hold metadata data for 2000 version of databases
        /// </summary>
        /// <returns>New <see cref="DataTable" /> object that will hold metadata information</returns>
        public static DataTable CreateDataTable()
        {
            // Column order and types must match the constructor's list and the embedded query.
            DataTable table = new DataTable(CheckConstraints2000.TABLE_NAME);
            table.Columns.Add("check_constraint_id", Type.GetType("System.Int32"));
            table.Columns.Add("check_constraint_name", Type.GetType("System.String"));
            table.Columns.Add("parent_table_id", Type.GetType("System.Int32"));
            table.Columns.Add("parent_column_id", Type.GetType("System.Int16"));
            table.Columns.Add("definition", Type.GetType("System.String"));
            table.Columns.Add("is_disabled", Type.GetType("System.Int32"));
            table.Columns.Add("is_not_for_replication", Type.GetType("System.Int32"));
            table.Columns.Add("is_not_trusted", Type.GetType("System.Int32"));

            return table;
        }

        /// <summary>
        /// Reads query embedded as a resource and returns it
        /// </summary>
        public static string GetQuery()
        {
            // A misspelt resource name yields a null stream, and the StreamReader constructor then
            // throws.
            StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries.check_constraints2000.sql"));
            string result = streamReader.ReadToEnd();
            streamReader.Close();

            return result;
        }

        /// <summary>
        /// Get query to read information about check constraints for specified table or view
        /// </summary>
        /// <param name="id">Id of parent table or view to get query for</param>
        /// <returns>Parametrized query that can be used to get information about a check constraints</returns>
        internal static string GetQueryById(int id)
        {
            // This appends AND rather than WHERE, so the stored query must already end inside a
            // WHERE clause. For example, id 5 gives "...\r\nAND t1.parent_obj=5".
            return String.Format(CultureInfo.InvariantCulture, "{0}\r\nAND t1.parent_obj={1}", GetQuery(), id);
        }

        #endregion
    }
}
