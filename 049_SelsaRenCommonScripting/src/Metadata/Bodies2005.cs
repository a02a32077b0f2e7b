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
    /// Provides metadata information about the procedural objects in the specific database
    /// </summary>
    public class Bodies2005
    {
        #region Constants

        /// <summary>
        /// Name of resource providing information about all procedural objects in the specified database
        /// </summary>
        internal const string TABLE_NAME = "Bodies2005";

        /// <summary>
        /// Name of file providing information about all procedural objects in the specified database
        /// </summary>
        internal const string FILE_NAME = "bodies2005.sql";

        /// <summary>
        /// Provides information about a column that contains an object identifier
        /// </summary>
        internal const int ID_OF_OBJECT = 0;

        /// <summary>
        /// Provides information about a column that stores state of encryption specific for a procedural objects
        /// </summary>
        internal const int IS_ENCRYPTED = 1;

        /// <summary>
        /// Provides information about a column that contains definition of a procedural objects
        /// </summary>
        internal const int DEFINITION = 2;

        /// <summary>
        /// Provides information about a column that stores information about ANSI NULLS setting of procedural objects
        /// </summary>
        internal const int USES_ANSI_NULLS = 3;

        /// <summary>
        /// Provides information about a column that stores information about QUOTED IDENTIFIERS setting of procedural objects
        /// </summary>
        internal const int USES_QUOTED_IDENTIFIER = 4;

        /// <summary>
        /// Provides information about a column that stores information about SCHEMABINDING state of procedural objects
        /// </summary>
        internal const int IS_SCHEMA_BOUND = 5;

        /// <summary>
        /// Provides information about a column that stores information about DATABASE COLLATION setting of procedural objects
        /// </summary>
        internal const int USES_DATABASE_COLLATION = 6;

        /// <summary>
        /// Provides information about a column that stores state of recompilation marker for procedural objects
        /// </summary>
        internal const int IS_RECOMPILED = 7;

        /// <summary>
        /// Provides information about a column stores information about NULLS ON NULL INPUT procedural objects
        /// </summary>
        internal const int NULL_ON_NULL_INPUT = 8;

        /// <summary>
        /// Provides information about a column stores information about execution principal identifier of procedural objects
        /// </summary>
        internal const int EXECUTE_AS_PRINCIPAL_ID = 9;

        #endregion

        #region Fields

        /// <summary>
        /// Metadata information about all columns
        /// </summary>
        protected readonly List<MetadataColumn> columns;

        #endregion

        #region Properties

        /// <summary>
        /// Gets all columns
        /// </summary>
        public ReadOnlyCollection<MetadataColumn> Columns
        {
            // Returns a new read-only view over the same list on each call. Callers cannot add or
            // remove columns through it.
            get { return new ReadOnlyCollection<MetadataColumn>(columns); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Bodies2005" /> class
        /// </summary>
        public Bodies2005()
        {
            // The ordinal given to each column equals its position in this list and in the table
            // from CreateDataTable, so readers can index rows by these constants. Inserting a
            // column means renumbering every later constant.
            columns = new List<MetadataColumn>();
            columns.Add(new MetadataColumn(ID_OF_OBJECT, "id_of_object", typeof(int)));
            columns.Add(new MetadataColumn(IS_ENCRYPTED, "is_encrypted", typeof(int)));
            columns.Add(new MetadataColumn(DEFINITION, "definition", typeof(string)));
            columns.Add(new MetadataColumn(USES_ANSI_NULLS, "uses_ansi_nulls", typeof(bool)));
            columns.Add(new MetadataColumn(USES_QUOTED_IDENTIFIER, "uses_quoted_identifier", typeof(bool)));
            columns.Add(new MetadataColumn(IS_SCHEMA_BOUND, "is_schema_bound", typeof(bool)));
            columns.Add(new MetadataColumn(USES_DATABASE_COLLATION, "uses_database_collation", typeof(bool)));
            columns.Add(new MetadataColumn(IS_RECOMPILED, "is_recompiled", typeof(bool)));
            columns.Add(new MetadataColumn(NULL_ON_NULL_INPUT, "null_on_null_input", typeof(bool)));
            columns.Add(new MetadataColumn(EXECUTE_AS_PRINCIPAL_ID, "execute_as_principal_id", typeof(int)));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a <see cref="DataTable"/> object to hold metadata data 
        /// </summary>
        /// <returns>New <see cref="DataTable"/> object that will hold metadata information</returns>
        public static DataTable CreateDataTable()
        {
            // Column order and types must match both the constructor's list and the columns the
            // embedded query returns. Here is_encrypted is Int32 while the other flags are
            // Boolean.
            return new DataTable(Bodies2005.TABLE_NAME)
            {
                Columns =
                {
                    {"id_of_object", Type.GetType("System.Int32")},
                    {"is_encrypted", Type.GetType("System.Int32")},
                    {"definition", Type.GetType("System.String")},
                    {"uses_ansi_nulls", Type.GetType("System.Boolean")},
                    {"uses_quoted_identifier", Type.GetType("System.Boolean")},
                    {"is_schema_bound", Type.GetType("System.Boolean")},
                    {"uses_database_collation", Type.GetType("System.Boolean")},
                    {"is_recompiled", Type.GetType("System.Boolean")},
                    {"null_on_null_input", Type.GetType("System.Boolean")},
                    {"execute_as_principal_id", Type.GetType("System.Int32")}
                }
            };
        }

        /// <summary>
        /// Reads query embedded as a resource and returns it
        /// </summary>
        public static string GetQuery()
        {
            // If the resource name does not match an embedded resource, the stream is null and the
            // StreamReader constructor throws. The text is read fresh on every call.
            StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.bodies2005.sql"));
            string result = streamReader.ReadToEnd();
            streamReader.Close();

            return result;
        }

        /// <summary>
        /// Get query to read definition infomation about a procedural object by object id
        /// </summary>
        /// <param name="id">Id of object to get query for</param>
        /// <returns>Parametrized query that can be used to get information about a specific procedural object</returns>
        internal static string GetQueryById(int id)
        {
            // Appends a filter after a line break, so the stored query must end where a WHERE
            // clause can follow and must have no WHERE of its own. For example, id 42 gives
            // "...\r\nWHERE t1.object_id=42". Invariant culture keeps a negative id as "-5", with
            // no group separators.
            return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(), id);
        }

        #endregion
    }
}
