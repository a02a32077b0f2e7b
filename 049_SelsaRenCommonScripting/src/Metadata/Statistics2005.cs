/*
 * Describes the seven-column result set of the 2005 statistics query and supplies its SQL text.
 * The constants, the constructor's MetadataColumn array and CreateDataTable all use the same order
 * and types. GetQuery reads the text from a resource in the assembly holding Scripting.
 * GetQueryById adds a condition on t1.object_id, which is a source column and not the id_of_object
 * name the result exposes.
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
    public class Statistics2005
    {
        internal const string TABLE_NAME = "Statistics2005";
        internal const string FILE_NAME = "statistics2005.sql";

        internal const int ID_OF_OBJECT = 0;
        internal const int NAME_OF_OBJECT = 1;
        /// <summary>
        /// The name sits at 2 and the id at 3, the reverse of Statistics2000. The id and ordinal
        /// are int, and no_recompute is bool.
        /// </summary>
        internal const int STATISTICS_NAME = 2;
        internal const int STATISTICS_ID = 3;
        internal const int COLUMN_NAME = 4;
        internal const int COLUMN_ORDINAL = 5;
        internal const int NO_RECOMPUTE = 6;

        private readonly MetadataColumn[] columns;

        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get { return Array.AsReadOnly(columns); }
        }

        public Statistics2005()
        {
            // Length 7 matches ID_OF_OBJECT through NO_RECOMPUTE.
            columns = new MetadataColumn[7];
            columns[ID_OF_OBJECT] = new MetadataColumn(ID_OF_OBJECT, "id_of_object", typeof(int));
            columns[NAME_OF_OBJECT] = new MetadataColumn(NAME_OF_OBJECT, "name_of_object", typeof(string));
            columns[STATISTICS_NAME] = new MetadataColumn(STATISTICS_NAME, "statistics_name", typeof(string));
            columns[STATISTICS_ID] = new MetadataColumn(STATISTICS_ID, "statistics_id", typeof(int));
            columns[COLUMN_NAME] = new MetadataColumn(COLUMN_NAME, "column_name", typeof(string));
            columns[COLUMN_ORDINAL] = new MetadataColumn(COLUMN_ORDINAL, "column_ordinal", typeof(int));
            columns[NO_RECOMPUTE] = new MetadataColumn(NO_RECOMPUTE, "no_recompute", typeof(bool));
        }

        /// <summary>
        /// This repeats the constructor's names and types in index order, so a row's values line up
        /// with the constants.
        /// </summary>
        public static DataTable CreateDataTable()
        {
            return new DataTable(TABLE_NAME) { Columns = {
								{"id_of_object", System.Type.GetType("System.Int32")},
								{"name_of_object", System.Type.GetType("System.String")},
								{"statistics_name", System.Type.GetType("System.String")},
								{"statistics_id", System.Type.GetType("System.Int32")},
								{"column_name", System.Type.GetType("System.String")},
								{"column_ordinal", System.Type.GetType("System.Int32")},
								{"no_recompute", System.Type.GetType("System.Boolean")}}};
        }

        public static string GetQuery()
        {
            Assembly assembly = Assembly.GetAssembly(typeof(Scripting));
            Stream stream = assembly.GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.statistics2005.sql");
            StreamReader reader = new StreamReader(stream);
            string query = reader.ReadToEnd();
            reader.Close();
            return query;
        }

        /// <summary>
        /// This uses AND, so the resource text must already end inside a WHERE clause. For example,
        /// id 12 adds a CRLF and AND t1.object_id=12, formatted with InvariantCulture.
        /// </summary>
        internal static string GetQueryById(int id)
        {
            return string.Format(CultureInfo.InvariantCulture,
                "{0}\r\nAND t1.object_id={1}",
                GetQuery(), id);
        }
    }
}
