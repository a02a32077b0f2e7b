using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;


namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Defines dataset schema for getting objects (tables, views, triggers) metadata
    /// </summary>
    public class ObjectsAzure
    {
        #region Constants

        internal const string TABLE_NAME = "ObjectsAzure";
        internal const string FILE_NAME = "objects_azure.sql";
        /// <summary>
        /// Ordinals must follow the result column order of the objects query.
        /// </summary>
        internal const int ID_OF_OBJECT = 0;
        internal const int NAME_OF_OBJECT = 1;
        internal const int SCHEMA_ID = 2;
        internal const int SCHEMA_NAME = 3;
        internal const int OBJECT_TYPE = 4;
        internal const int IS_SYSTEM_OBJECT = 5;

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
        public ObjectsAzure()
        {
            columns = new MetadataColumn[6];
            columns[ID_OF_OBJECT] = new MetadataColumn(ID_OF_OBJECT, "id_of_object", typeof(Int32));
            columns[NAME_OF_OBJECT] = new MetadataColumn(NAME_OF_OBJECT, "name_of_object", typeof(String));
            columns[SCHEMA_ID] = new MetadataColumn(SCHEMA_ID, "schema_id", typeof(Int32));
            columns[SCHEMA_NAME] = new MetadataColumn(SCHEMA_NAME, "schema_name", typeof(String));
            columns[OBJECT_TYPE] = new MetadataColumn(OBJECT_TYPE, "object_type", typeof(String));
            // The slot named IS_SYSTEM_OBJECT is declared here as "is_system_object" of type Int32,
            // as CreateDataTable adds "is_system_object" as Int32.
            columns[IS_SYSTEM_OBJECT] = new MetadataColumn(IS_SYSTEM_OBJECT, "is_system_object", typeof(Int32));            
            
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
                    {"id_of_object", Type.GetType("System.Int32")},
                    {"name_of_object", Type.GetType("System.String")},
                    {"schema_id", Type.GetType("System.Int32")},
                    {"schema_name", Type.GetType("System.String")},
                    {"object_type", Type.GetType("System.String")},
                    {"is_system_object", Type.GetType("System.Int32")}
                }
            };
        }

        /// <summary>
        /// Gets SQL query for objects metadata
        /// </summary>
        /// <returns>SQL script</returns>
        public static string GetQuery()
        {
            var reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.QueriesAzure." + FILE_NAME));
            var query = reader.ReadToEnd();
            reader.Close();
            return query;
        }

        /// <summary>
        /// Gets SQL query for objects metadata
        /// </summary>
        /// <returns>SQL script</returns>
        public static string GetQuery(string id)
        {
            int objectId;
            // If parsing fails, including for a null or non-numeric id, TryParse leaves objectId
            // at 0, and the filter then asks for object_id 0.
            int.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out objectId);
            // The condition is joined with "and", so the base script must already end inside a
            // WHERE clause that aliases the source as t1.
            return string.Format(CultureInfo.InvariantCulture, "{0}\r\n and t1.object_id={1}",
                GetQuery(), objectId);
        }
        #endregion
    }
}
