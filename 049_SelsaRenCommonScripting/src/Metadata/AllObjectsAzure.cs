using System;
using System.Data;
using System.Globalization;

using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Class that represents all objects structure for SQL Azure
    /// </summary>
    public class AllObjectsAzure
    {
        #region Constants
        internal const string TABLE_NAME = "ObjectsAzure";

        /// <summary>
        /// The name of the .sql file in the program resources that 
        /// contains the query to fill this info
        /// </summary>
        internal const string FILE_NAME = "objects_azure.sql";
        /// <summary>
        /// Indexes into the columns array, 0 through 5.
        /// </summary>
        internal const int ID_OF_OBJECT = 0;
        internal const int NAME_OF_OBJECT = 1;
        internal const int SCHEMA_ID = 2;
        internal const int SCHEMA_NAME = 3;
        internal const int OBJECT_TYPE = 4;
        internal const int IS_SYSTEM_OBJECT = 5;
        readonly MetadataColumn[] columns;
        #endregion Constants

        /// <summary>
        /// Collection of all the columns (MetaColumns) in this Metadata structure
        /// </summary>
        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get
            {
                return Array.AsReadOnly(columns);
            }
        }

        /// <summary>
        /// All Objects costructor (MetaData for all objects)
        /// </summary>
        public AllObjectsAzure()
        {
            // IS_SYSTEM_OBJECT + 1 gives 6 slots, 0 through 5. A higher index needs this size
            // raised.
            columns = new MetadataColumn[IS_SYSTEM_OBJECT + 1];
            columns[ID_OF_OBJECT] = new MetadataColumn(ID_OF_OBJECT, "id_of_object", typeof(int));
            columns[NAME_OF_OBJECT] = new MetadataColumn(NAME_OF_OBJECT, "name_of_object", typeof(string));
            columns[SCHEMA_ID] = new MetadataColumn(SCHEMA_ID, "schema_id", typeof(int));
            columns[SCHEMA_NAME] = new MetadataColumn(SCHEMA_NAME, "schema_name", typeof(string));
            columns[OBJECT_TYPE] = new MetadataColumn(OBJECT_TYPE, "object_type", typeof(string));
            // is_system_object is declared int, not bool, here and in CreateDataTable, so values
            // read from it are ints.
            columns[IS_SYSTEM_OBJECT] = new MetadataColumn(IS_SYSTEM_OBJECT, "is_system_object", typeof(int));
        }

        /// <summary>
        /// Creates data table for this metadata structure
        /// </summary>
        /// <returns>New data table for this metadata</returns>
        public static DataTable CreateDataTable()
        {
            // The columns match the constructor's array in name, type and order.
            DataTable ret = new DataTable(TABLE_NAME)
            {
                Columns =
                {
                    { "id_of_object", Type.GetType("System.Int32") },
                    { "name_of_object", Type.GetType("System.String") },
                    { "schema_id", Type.GetType("System.Int32") },
                    { "schema_name", Type.GetType("System.String") },
                    { "object_type", Type.GetType("System.String") },
                    { "is_system_object", Type.GetType("System.Int32") }
                }
            };
            return ret;
        }

		/// <summary>
		/// Use to get the query to fill the SchemaMetadata with the
		/// database objects
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
        {
            StreamReader reader;
            // Read from the QueriesAzure folder, not QueriesAzureV12. A missing resource makes the
            // StreamReader constructor throw.
            reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.QueriesAzure.all_objects_azure.sql"));
            String query = reader.ReadToEnd();
            reader.Close();
            return query;            
        }
        public static string GetQuery(string id)
        {
		    // The appended "and" assumes the loaded query already ends inside a WHERE clause with
		    // its table aliased t1. The id text is parsed as an integer.
		    return String.Format(CultureInfo.InvariantCulture, "{0}\r\n and t1.object_id={1}", GetQuery(), int.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture));
        }        
    }
}
