/*
 * Describes the seven-column result set of the statistics query read from the Queries resource
 * folder, and supplies its SQL text. The index constants fix the positions that the constructor
 * and CreateDataTable both follow. GetQuery reads the text from the assembly holding Scripting,
 * and GetQueryById extends it with one more condition on o.id. Column order and types differ from
 * Statistics2005, where the name comes before the id, so the indices are not interchangeable.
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
    public class Statistics2000
    {
        internal const string TABLE_NAME = "Statistics2000";
        internal const string FILE_NAME = "statistics2000.sql";

        internal const int OBJECT_ID = 0;
        internal const int OBJECT_NAME = 1;
        /// <summary>
        /// STAT_ID comes before STAT_NAME here, the reverse of Statistics2005 and Statistics2008.
        /// stat_id and column_ordinal are short, and no_recompute is an int.
        /// </summary>
        internal const int STAT_ID = 2;
        internal const int STAT_NAME = 3;
        internal const int COLUMN_NAME = 4;
        internal const int COLUMN_ORDINAL = 5;
        internal const int NO_RECOMPUTE = 6;

        private readonly MetadataColumn[] columns;

        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get { return Array.AsReadOnly(columns); }
        }

        public Statistics2000()
        {
            columns = new MetadataColumn[7];
            columns[OBJECT_ID] = new MetadataColumn(OBJECT_ID, "object_id", typeof(int));
            columns[OBJECT_NAME] = new MetadataColumn(OBJECT_NAME, "object_name", typeof(string));
            columns[STAT_ID] = new MetadataColumn(STAT_ID, "stat_id", typeof(short));
            columns[STAT_NAME] = new MetadataColumn(STAT_NAME, "stat_name", typeof(string));
            columns[COLUMN_NAME] = new MetadataColumn(COLUMN_NAME, "column_name", typeof(string));
            columns[COLUMN_ORDINAL] = new MetadataColumn(COLUMN_ORDINAL, "column_ordinal", typeof(short));
            columns[NO_RECOMPUTE] = new MetadataColumn(NO_RECOMPUTE, "no_recompute", typeof(int));
        }

        public static DataTable CreateDataTable()
        {
            return new DataTable(TABLE_NAME) { Columns = {
                        {"object_id", System.Type.GetType("System.Int32")},
                        {"object_name", System.Type.GetType("System.String")},
                        {"stat_id", System.Type.GetType("System.Int16")},
                        {"stat_name", System.Type.GetType("System.String")},
                        {"column_name", System.Type.GetType("System.String")},
                        {"column_ordinal", System.Type.GetType("System.Int16")},
                        {"no_recompute", System.Type.GetType("System.Int32")}}};
        }

        public static string GetQuery()
        {
            Assembly assembly = Assembly.GetAssembly(typeof(Scripting));
            // This reads from the Queries folder rather than Queries2005 or Queries2008. A wrong
            // name yields a null stream and an ArgumentNullException.
            Stream stream = assembly.GetManifestResourceStream("SelsaRen.Common.Scripting.Queries.statistics2000.sql");
            StreamReader reader = new StreamReader(stream);
            string query = reader.ReadToEnd();
            reader.Close();
            return query;
        }

        /// <summary>
        /// This appends AND rather than WHERE, so it relies on the resource text ending inside a
        /// WHERE clause with o in scope. For example, id 12 adds a CRLF and AND o.id=12.
        /// </summary>
        internal static string GetQueryById(int id)
        {
            return string.Format(CultureInfo.InvariantCulture,
                "{0}\r\nAND o.id={1}",
                GetQuery(), id);
        }
    }
}
