/*
 * Describes the five-column result of a trigger-event query as ordinal constants, a MetadataColumn
 * array and an empty DataTable schema, and loads its SQL from the Queries2005 resource namespace.
 * The constants 0 to 4 index both the array and the DataTable columns, with matching names and
 * types. GetQueryById appends a WHERE filter on t1.object_id to the loaded text.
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
    /// Defines TriggersEvents2005 metadata
    /// </summary>
    public class TriggersEvents2005
    {
        internal const string TABLE_NAME = "TriggersEvents2005";
        /// <summary>
        /// The file name contains an underscore (triggers_events2005.sql), unlike the class and
        /// table names. It must match the embedded resource exactly.
        /// </summary>
        internal const string FILE_NAME = "triggers_events2005.sql";
        internal const int TRIGGER_ID = 0;
        internal const int EVENT_TYPE = 1;
        internal const int EVENT_DESCRIPTION = 2;
        internal const int IS_FIRST = 3;
        internal const int IS_LAST = 4;
        private readonly MetadataColumn[] columns;

        /// <summary>
        /// Gets read-only list of TriggersEvents2005 metadata columns
        /// </summary>
        public ReadOnlyCollection<MetadataColumn> Columns => Array.AsReadOnly(columns);

        /// <summary>
        /// Initializes a new instance of the <see cref="TriggersEvents2005"/> class
        /// </summary>
        public TriggersEvents2005()
        {
            // The length is 5, the highest ordinal (4) plus one.
            columns = new MetadataColumn[5];
            columns[TRIGGER_ID] = new MetadataColumn(TRIGGER_ID, "trigger_id", typeof(int));
            columns[EVENT_TYPE] = new MetadataColumn(EVENT_TYPE, "event_type", typeof(int));
            columns[EVENT_DESCRIPTION] = new MetadataColumn(EVENT_DESCRIPTION, "event_description", typeof(string));
            columns[IS_FIRST] = new MetadataColumn(IS_FIRST, "is_first", typeof(bool));
            columns[IS_LAST] = new MetadataColumn(IS_LAST, "is_last", typeof(bool));
        }

        /// <summary>
        /// Creates data table for TriggersEvents2005 metadata
        /// </summary>
        public static DataTable CreateDataTable()
        {
            // Columns are added in ordinal order, so table.Columns[IS_FIRST] is is_first as
            // Boolean.
            DataTable table = new DataTable(TABLE_NAME)
            {
                Columns =
                {
                    {"trigger_id", Type.GetType("System.Int32")},
                    {"event_type", Type.GetType("System.Int32")},
                    {"event_description", Type.GetType("System.String")},
                    {"is_first", Type.GetType("System.Boolean")},
                    {"is_last", Type.GetType("System.Boolean")}
                }
            };

            return table;
        }

        /// <summary>
        /// Gets TriggersEvents2005 query
        /// </summary>
        public static string GetQuery()
        {
            // An unknown resource name makes GetManifestResourceStream return null, and the
            // StreamReader constructor then throws.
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
            // For id 42 the result is the resource text, CRLF and WHERE t1.object_id=42, formatted
            // with the invariant culture.
            return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(), id);
        }
    }
}
