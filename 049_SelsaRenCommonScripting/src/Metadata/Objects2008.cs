/*
 * Describes a six-column result set for database objects and supplies the T-SQL that fills it. The
 * constructor builds MetadataColumn entries whose positions are the ordinal constants, and
 * CreateDataTable builds a DataTable with the same names, types and order, so a row read by
 * ordinal lands in the matching column. GetQuery reads the query text from an embedded resource in
 * a full or light form, and the id overload appends a single-object filter to the full form.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Wrapper for the 'metadata.objects'
    /// </summary>
    public class Objects2008
    {
        internal const string TABLE_NAME = "Objects2008";
        internal const string FILE_NAME = "objects2008.sql";
        
        /// <summary>
        /// These ordinals serve as array indexes in the constructor and as column positions, so
        /// they must stay in step with the column order in CreateDataTable.
        /// </summary>
        internal const int ID_OF_OBJECT = 0;
        internal const int NAME_OF_OBJECT = 1;
        internal const int SCHEMA_ID = 2;
        internal const int SCHEMA_NAME = 3;
        internal const int OBJECT_TYPE = 4;
        internal const int IS_SYSTEM_OBJECT = 5;

        readonly MetadataColumn[] columns;

        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get
            {
                // Wraps the array without copying, so callers see the entries but cannot replace
                // them.
                return Array.AsReadOnly(columns);
            }
        }

        public Objects2008()
        {
            columns = new MetadataColumn[6];

            columns[ID_OF_OBJECT] = new MetadataColumn(ID_OF_OBJECT, "id_of_object", typeof(int));
            columns[NAME_OF_OBJECT] = new MetadataColumn(NAME_OF_OBJECT, "name_of_object", typeof(string));
            columns[SCHEMA_ID] = new MetadataColumn(SCHEMA_ID, "schema_id", typeof(int));
            columns[SCHEMA_NAME] = new MetadataColumn(SCHEMA_NAME, "schema_name", typeof(string));
            columns[OBJECT_TYPE] = new MetadataColumn(OBJECT_TYPE, "object_type", typeof(string));
            // Index IS_SYSTEM_OBJECT is described here as "is_system_object" of type Int32, as
            // CreateDataTable names that position.
            columns[IS_SYSTEM_OBJECT] = new MetadataColumn(IS_SYSTEM_OBJECT, "is_system_object", typeof(int));
        }

        /// <summary>
        /// Creates <see cref="DataTable"/> tables with the neccessary column schema for populating with metadata values.
        /// </summary>
        public static DataTable CreateDataTable()
        {
            DataTable table = new DataTable(TABLE_NAME)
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

            return table;
        }

        /// <summary>
        /// Gets the needed T-SQL query to load the objects.
        /// </summary>
        public static string GetQuery(bool lightVersion = false)
        {
            // Both branches load from the assembly that holds the Scripting type; the flag only
            // selects which embedded resource name is read.
            StreamReader sr = new StreamReader(lightVersion ? Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.objects2008Light.sql") : Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.objects2008.sql"));
            string query = sr.ReadToEnd();

            sr.Close();

            return query;
        }

        public static string GetQuery(string id)
        {
            int objectId;
            // NumberStyles.Integer accepts surrounding whitespace and a sign, so " 42" becomes
            // "42"; anything unparsable, including null, becomes the SQL literal NULL.
            string idValue = int.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out objectId)
                ? objectId.ToString(CultureInfo.InvariantCulture)
                : "NULL";

            // Always builds on the full query; with NULL, the comparison t1.object_id=NULL matches
            // no row under default ANSI_NULLS settings.
            return string.Format(CultureInfo.InvariantCulture, "{0}\r\n and t1.object_id={1}", GetQuery(), idValue);
        }
    }
}
