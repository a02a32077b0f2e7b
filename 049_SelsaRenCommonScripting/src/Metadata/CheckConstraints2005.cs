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
    public class CheckConstraints2005
    {
        #region Constants

        /// <summary>
        /// Name of resource providing information about check constraints in the specified database
        /// </summary>
        internal const string TABLE_NAME = "CheckConstraints2005";

        /// <summary>
        /// Name of file providing information about check constraints in the specified database
        /// </summary>
        internal const string FILE_NAME = "check_constraints2005.sql";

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

        /// <summary>
        /// Provides information about column containing state that that indicates if check constraint uses DATABASE_DEFAULT option instead of explicit collation
        /// </summary>
        internal const int USES_DATABASE_COLLATION = 8;

        /// <summary>
        /// Provides information about column containing state that that indicates if check constraint is system generated
        /// </summary>
        internal const int IS_SYSTEM_NAMED = 9;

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
        /// Initializes a new instance of the <see cref="CheckConstraints2005" /> class
        /// </summary>
        public CheckConstraints2005()
        {
            // Positions 0 to 9 must match the constants and the column order of CreateDataTable.
            columns = new MetadataColumn[10];
            columns[0] = new MetadataColumn(CHECK_CONSTRAINT_ID, "check_constraint_id", typeof(int));
            columns[1] = new MetadataColumn(CHECK_CONSTRAINT_NAME, "check_constraint_name", typeof(string));
            columns[2] = new MetadataColumn(PARENT_TABLE_ID, "parent_table_id", typeof(int));
            columns[3] = new MetadataColumn(PARENT_COLUMN_ID, "parent_column_id", typeof(int));
            columns[4] = new MetadataColumn(DEFINITION, "definition", typeof(string));
            columns[5] = new MetadataColumn(IS_DISABLED, "is_disabled", typeof(bool));
            columns[6] = new MetadataColumn(IS_NOT_FOR_REPLICATION, "is_not_for_replication", typeof(bool));
            columns[7] = new MetadataColumn(IS_NOT_TRUSTED, "is_not_trusted", typeof(bool));
            columns[8] = new MetadataColumn(USES_DATABASE_COLLATION, "uses_database_collation", typeof(bool));
            columns[9] = new MetadataColumn(IS_SYSTEM_NAMED, "is_system_named", typeof(bool));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a <see cref="DataTable" /> object to hold metadata data for 2005 version of databases
        /// </summary>
        /// <returns>New <see cref="DataTable" /> object that will hold metadata information</returns>
        public static DataTable CreateDataTable()
        {
            // Column order and types must match the constructor's list and the embedded query.
            DataTable table = new DataTable(CheckConstraints2005.TABLE_NAME);
            table.Columns.Add("check_constraint_id", Type.GetType("System.Int32"));
            table.Columns.Add("check_constraint_name", Type.GetType("System.String"));
            table.Columns.Add("parent_table_id", Type.GetType("System.Int32"));
            table.Columns.Add("parent_column_id", Type.GetType("System.Int32"));
            table.Columns.Add("definition", Type.GetType("System.String"));
            table.Columns.Add("is_disabled", Type.GetType("System.Boolean"));
            table.Columns.Add("is_not_for_replication", Type.GetType("System.Boolean"));
            table.Columns.Add("is_not_trusted", Type.GetType("System.Boolean"));
            table.Columns.Add("uses_database_collation", Type.GetType("System.Boolean"));
            table.Columns.Add("is_system_named", Type.GetType("System.Boolean"));

            return table;
        }

        /// <summary>
        /// Reads query embedded as a resource and returns it
        /// </summary>
        public static string GetQuery()
        {
            // A misspelt resource name yields a null stream, and the StreamReader constructor then
            // throws.
            StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.check_constraints2005.sql"));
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
            // This appends WHERE, so the stored query must have no WHERE of its own. The filter is
            // on the parent object, so one id can return many constraints.
            return String.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.parent_object_id={1}", GetQuery(), id);
        }

        #endregion
    }
}
