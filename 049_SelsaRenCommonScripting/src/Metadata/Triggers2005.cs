/*
 * Describes the 15-column result of a trigger-metadata query as ordinal constants, a
 * MetadataColumn array and an empty DataTable schema, and loads the query from the Queries2005
 * resource namespace. Compared with Triggers2000, it inserts parent_qualified_name at ordinal 7,
 * which shifts the first and last flags up by one. It also adds is_not_for_replication at 14 and
 * holds is_instead_of_trigger as a boolean. The constants index the array and the DataTable
 * columns alike, and GetQueryById filters with WHERE t1.object_id.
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
    /// Defines Triggers2005 metadata
    /// </summary>
    public class Triggers2005
    {
        /// <summary>
        /// TABLE_NAME names the DataTable; FILE_NAME completes the resource name
        /// Queries2005.triggers2005.sql.
        /// </summary>
        internal const string TABLE_NAME = "Triggers2005";
        internal const string FILE_NAME = "triggers2005.sql";
        internal const int TRIGGER_ID = 0;
        internal const int PARENT_ID = 1;
        internal const int IS_INSERT_TRIGGER = 2;
        internal const int IS_UPDATE_TRIGGER = 3;
        internal const int IS_DELETE_TRIGGER = 4;
        internal const int IS_DISABLED = 5;
        internal const int IS_INSTEAD_OF_TRIGGER = 6;
        /// <summary>
        /// Placing this column at 7 moves IS_FIRST_DELETE through IS_LAST_UPDATE to 8 to 13.
        /// Ordinals are therefore not interchangeable with those of Triggers2000, and code handling
        /// both must use each class's own constants.
        /// </summary>
        internal const int PARENT_QUALIFIED_NAME = 7;
        internal const int IS_FIRST_DELETE = 8;
        internal const int IS_FIRST_INSERT = 9;
        internal const int IS_FIRST_UPDATE = 10;
        internal const int IS_LAST_DELETE = 11;
        internal const int IS_LAST_INSERT = 12;
        internal const int IS_LAST_UPDATE = 13;
        internal const int IS_NOT_FOR_REPLICATION = 14;
        private readonly MetadataColumn[] columns;

        /// <summary>
        /// Gets read-only list of Triggers2005 metadata columns
        /// </summary>
        public ReadOnlyCollection<MetadataColumn> Columns => Array.AsReadOnly(columns);
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Triggers2005"/> class
        /// </summary>
        public Triggers2005()
        {
            // The length is 15, the highest ordinal (14) plus one. An ordinal left unassigned
            // would stay null.
            columns = new MetadataColumn[15];
            columns[TRIGGER_ID] = new MetadataColumn(TRIGGER_ID, "trigger_id", typeof(int));
            columns[PARENT_ID] = new MetadataColumn(PARENT_ID, "parent_id", typeof(int));
            columns[IS_INSERT_TRIGGER] = new MetadataColumn(IS_INSERT_TRIGGER, "is_insert_trigger", typeof(int));
            columns[IS_UPDATE_TRIGGER] = new MetadataColumn(IS_UPDATE_TRIGGER, "is_update_trigger", typeof(int));
            columns[IS_DELETE_TRIGGER] = new MetadataColumn(IS_DELETE_TRIGGER, "is_delete_trigger", typeof(int));
            columns[IS_DISABLED] = new MetadataColumn(IS_DISABLED, "is_disabled", typeof(int));
            // This flag is bool while the neighbouring is_ flags stay Int32. CreateDataTable
            // declares the same types, position for position.
            columns[IS_INSTEAD_OF_TRIGGER] = new MetadataColumn(IS_INSTEAD_OF_TRIGGER, "is_instead_of_trigger", typeof(bool));
            columns[PARENT_QUALIFIED_NAME] = new MetadataColumn(PARENT_QUALIFIED_NAME, "parent_qualified_name", typeof(string));
            columns[IS_FIRST_DELETE] = new MetadataColumn(IS_FIRST_DELETE, "is_first_delete", typeof(int));
            columns[IS_FIRST_INSERT] = new MetadataColumn(IS_FIRST_INSERT, "is_first_insert", typeof(int));
            columns[IS_FIRST_UPDATE] = new MetadataColumn(IS_FIRST_UPDATE, "is_first_update", typeof(int));
            columns[IS_LAST_DELETE] = new MetadataColumn(IS_LAST_DELETE, "is_last_delete", typeof(int));
            columns[IS_LAST_INSERT] = new MetadataColumn(IS_LAST_INSERT, "is_last_insert", typeof(int));
            columns[IS_LAST_UPDATE] = new MetadataColumn(IS_LAST_UPDATE, "is_last_update", typeof(int));
            columns[IS_NOT_FOR_REPLICATION] = new MetadataColumn(IS_NOT_FOR_REPLICATION, "is_not_for_replication", typeof(bool));
        }

        /// <summary>
        /// Creates data table for Triggers2005 metadata
        /// </summary>
        public static DataTable CreateDataTable()
        {
            // Columns are added in ordinal order with the same types as in the constructor, so
            // DataTable column n matches constant n. For example, column 7 is
            // parent_qualified_name as String.
            DataTable table = new DataTable(TABLE_NAME)
            {
                Columns =
                {
                    {"trigger_id", Type.GetType("System.Int32")},
                    {"parent_id", Type.GetType("System.Int32")},
                    {"is_insert_trigger", Type.GetType("System.Int32")},
                    {"is_update_trigger", Type.GetType("System.Int32")},
                    {"is_delete_trigger", Type.GetType("System.Int32")},
                    {"is_disabled", Type.GetType("System.Int32")},
                    {"is_instead_of_trigger", Type.GetType("System.Boolean")},
                    {"parent_qualified_name", Type.GetType("System.String")},
                    {"is_first_delete", Type.GetType("System.Int32")},
                    {"is_first_insert", Type.GetType("System.Int32")},
                    {"is_first_update", Type.GetType("System.Int32")},
                    {"is_last_delete", Type.GetType("System.Int32")},
                    {"is_last_insert", Type.GetType("System.Int32")},
                    {"is_last_update", Type.GetType("System.Int32")},
                    {"is_not_for_replication", Type.GetType("System.Boolean")}
                }
            };

            return table;
        }

        /// <summary>
        /// Gets Triggers2005 query
        /// </summary>
        public static string GetQuery()
        {
            // An unknown resource name makes GetManifestResourceStream return null, and the
            // StreamReader constructor then throws ArgumentNullException.
            const string RESOURCE_NAME = "SelsaRen.Common.Scripting.Queries2005." + FILE_NAME;

            Assembly extractingAssembly = Assembly.GetAssembly(typeof(Scripting));
            Stream resourceStream = extractingAssembly.GetManifestResourceStream(RESOURCE_NAME);
            StreamReader streamReader = new StreamReader(resourceStream);

            // Reads the whole script; Close also closes the resource stream.
            string query = streamReader.ReadToEnd();
            streamReader.Close();

            return query;
        }

        internal static string GetQueryById(int id)
        {
            // Returns the resource text, then CRLF and WHERE t1.object_id=id formatted with the
            // invariant culture. For id 300 the tail is WHERE t1.object_id=300.
            return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(), id);
        }
    }
}
