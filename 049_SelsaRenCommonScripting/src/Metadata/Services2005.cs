/*
 * Describes the seven-column result set of the service query and supplies its SQL text. The index
 * constants fix the positions that both the constructor and CreateDataTable follow. GetQuery reads
 * the text from a resource embedded in the assembly holding Scripting, and the string overload of
 * GetQuery appends a quoted filter on t1.service_id. Each call rereads the resource.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Collections.Generic;

namespace SelsaRen.Common.Scripting.Metadata
{
    public class Services2005
    {
        internal const string TABLE_NAME = "Services2005";
        internal const string FILE_NAME = "services2005.sql";

        /// <summary>
        /// Positions 0 to 6 are shared by the constructor and CreateDataTable, so both must change
        /// together with this list.
        /// </summary>
        internal const int SERVICE_ID = 0;
        internal const int SERVICE_NAME = 1;
        internal const int PRINCIPAL_ID = 2;
        internal const int SERVICE_QUEUE_ID = 3;
        internal const int PRINCIPAL_NAME = 4;
        internal const int SERVICE_QUEUE_SCHEMA_NAME = 5;
        internal const int SERVICE_QUEUE_NAME = 6;

        private readonly MetadataColumn[] columns;

        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get { return Array.AsReadOnly(columns); }
        }

        public Services2005()
        {
            columns = new MetadataColumn[7];
            columns[SERVICE_ID] = new MetadataColumn(SERVICE_ID, "service_id", typeof(int));
            columns[SERVICE_NAME] = new MetadataColumn(SERVICE_NAME, "service_name", typeof(string));
            columns[PRINCIPAL_ID] = new MetadataColumn(PRINCIPAL_ID, "principal_id", typeof(int));
            columns[SERVICE_QUEUE_ID] = new MetadataColumn(SERVICE_QUEUE_ID, "service_queue_id", typeof(int));
            columns[PRINCIPAL_NAME] = new MetadataColumn(PRINCIPAL_NAME, "principal_name", typeof(string));
            columns[SERVICE_QUEUE_SCHEMA_NAME] = new MetadataColumn(SERVICE_QUEUE_SCHEMA_NAME, "service_queue_schema_name", typeof(string));
            columns[SERVICE_QUEUE_NAME] = new MetadataColumn(SERVICE_QUEUE_NAME, "service_queue_name", typeof(string));
        }

        public static DataTable CreateDataTable()
        {
            return new DataTable(TABLE_NAME) { Columns = {
                        {"service_id", System.Type.GetType("System.Int32")},
                        {"service_name", System.Type.GetType("System.String")},
                        {"principal_id", System.Type.GetType("System.Int32")},
                        {"service_queue_id", System.Type.GetType("System.Int32")},
                        {"principal_name", typeof(string)},
                        {"service_queue_schema_name", typeof(string)},
                        {"service_queue_name", typeof(string)}}};
        }

        public static string GetQuery()
        {
            Assembly assembly = Assembly.GetAssembly(typeof(Scripting));
            // The name must match the embedded resource exactly; otherwise the null stream makes
            // the StreamReader constructor throw.
            Stream stream = assembly.GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.services2005.sql");
            StreamReader reader = new StreamReader(stream);
            string query = reader.ReadToEnd();
            reader.Close();
            return query;
        }

        /// <summary>
        /// This builds a Unicode string literal rather than a bare number. Single quotes are
        /// doubled, so id a'b becomes N'a''b'. A null id stays null, string.Format renders it as
        /// nothing, and the result is WHERE t1.service_id=N''.
        /// </summary>
        public static string GetQuery(string id)
        {
            // Doubling the quotes keeps an embedded apostrophe from ending the literal early.
            string escapedId = id == null ? null : id.Replace("'", "''");
            return string.Format(CultureInfo.InvariantCulture,
                "{0}\r\nWHERE t1.service_id=N'{1}'",
                GetQuery(), escapedId);
        }
    }
}
