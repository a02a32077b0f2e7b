/*
 * Describes the 13-column result of a trigger-metadata query as ordinal constants, a
 * MetadataColumn array and an empty DataTable schema, and loads the query text from an embedded
 * resource under the unsuffixed Queries namespace. Every column is Int32, including the is_ flags,
 * so those flags are held as integers rather than booleans. The constants index both the array and
 * the DataTable columns. GetQueryById filters by appending an AND condition on t1.[id] instead of
 * a WHERE clause.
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
    /// Defines Triggers2000 metadata
    /// </summary>
    public class Triggers2000
    {
        /// <summary>
        /// TABLE_NAME names the DataTable; FILE_NAME completes the resource name
        /// Queries.triggers2000.sql.
        /// </summary>
        internal const string TABLE_NAME = "Triggers2000";
        internal const string FILE_NAME = "triggers2000.sql";
        /// <summary>
        /// Ordinals 0 to 12, shared by the array slots, the MetadataColumn ordinals and the
        /// DataTable column positions.
        /// </summary>
        internal const int TRIGGER_ID = 0;
        internal const int PARENT_ID = 1;
        internal const int IS_INSERT_TRIGGER = 2;
        internal const int IS_UPDATE_TRIGGER = 3;
        internal const int IS_DELETE_TRIGGER = 4;
        internal const int IS_DISABLED = 5;
        internal const int IS_INSTEAD_OF_TRIGGER = 6;
        internal const int IS_FIRST_DELETE = 7;
        internal const int IS_FIRST_INSERT = 8;
        internal const int IS_FIRST_UPDATE = 9;
        internal const int IS_LAST_DELETE = 10;
        internal const int IS_LAST_INSERT = 11;
        internal const int IS_LAST_UPDATE = 12;
        private readonly MetadataColumn[] columns;

        /// <summary>
        /// Gets read-only list of Triggers2000 metadata columns
        /// </summary>
        public ReadOnlyCollection<MetadataColumn> Columns => Array.AsReadOnly(columns);

        /// <summary>
        /// Initializes a new instance of the <see cref="Triggers2000"/> class
        /// </summary>
        public Triggers2000()
        {
            // The length is 13, the highest ordinal (12) plus one.
            columns = new MetadataColumn[13];
            columns[TRIGGER_ID] = new MetadataColumn(TRIGGER_ID, "trigger_id", typeof(int));
            columns[PARENT_ID] = new MetadataColumn(PARENT_ID, "parent_id", typeof(int));
            columns[IS_INSERT_TRIGGER] = new MetadataColumn(IS_INSERT_TRIGGER, "is_insert_trigger", typeof(int));
            columns[IS_UPDATE_TRIGGER] = new MetadataColumn(IS_UPDATE_TRIGGER, "is_update_trigger", typeof(int));
            columns[IS_DELETE_TRIGGER] = new MetadataColumn(IS_DELETE_TRIGGER, "is_delete_trigger", typeof(int));
            columns[IS_DISABLED] = new MetadataColumn(IS_DISABLED, "is_disabled", typeof(int));
            columns[IS_INSTEAD_OF_TRIGGER] = new MetadataColumn(IS_INSTEAD_OF_TRIGGER, "is_instead_of_trigger", typeof(int));
            columns[IS_FIRST_DELETE] = new MetadataColumn(IS_FIRST_DELETE, "is_first_delete", typeof(int));
            columns[IS_FIRST_INSERT] = new MetadataColumn(IS_FIRST_INSERT, "is_first_insert", typeof(int));
            columns[IS_FIRST_UPDATE] = new MetadataColumn(IS_FIRST_UPDATE, "is_first_update", typeof(int));
            columns[IS_LAST_DELETE] = new MetadataColumn(IS_LAST_DELETE, "is_last_delete", typeof(int));
            columns[IS_LAST_INSERT] = new MetadataColumn(IS_LAST_INSERT, "is_last_insert", typeof(int));
            columns[IS_LAST_UPDATE] = new MetadataColumn(IS_LAST_UPDATE, "is_last_update", typeof(int));
        }
        
        /// <summary>
        /// Creates data table for Triggers2000 metadata
        /// </summary>
        public static DataTable CreateDataTable()
        {
            // Columns are added in ordinal order, so table.Columns[IS_DISABLED] is is_disabled.
            // Every column is System.Int32, matching the constructor.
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
                    {"is_instead_of_trigger", Type.GetType("System.Int32")},
                    {"is_first_delete", Type.GetType("System.Int32")},
                    {"is_first_insert", Type.GetType("System.Int32")},
                    {"is_first_update", Type.GetType("System.Int32")},
                    {"is_last_delete", Type.GetType("System.Int32")},
                    {"is_last_insert", Type.GetType("System.Int32")},
                    {"is_last_update", Type.GetType("System.Int32")}
                }
            };

            return table;
        }

        /// <summary>
        /// Gets Triggers2000 query
        /// </summary>
        public static string GetQuery()
        {
            // This uses the Queries namespace without a version suffix, unlike the 2005 and later
            // classes. An unknown name makes GetManifestResourceStream return null and the
            // StreamReader constructor throw.
            const string RESOURCE_NAME = "SelsaRen.Common.Scripting.Queries." + FILE_NAME;
            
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
            // Appends AND, not WHERE, so the result is valid SQL only when the resource text
            // already ends inside a WHERE clause. For example, id 15 yields the text followed by
            // CRLF and AND t1.[id]=15, formatted with the invariant culture.
            return string.Format(CultureInfo.InvariantCulture, "{0}\r\nAND t1.[id]={1}", GetQuery(), id);
        }
    }
}
