/*
 * Describes the result set of the sequence metadata query: seventeen index constants, a
 * MetadataColumn array built from them, and a DataTable factory that repeats the same names and
 * types in the same order, so one constant indexes either of them. GetQuery reads the SQL text
 * from a resource embedded in the assembly that holds Scripting, and GetQueryById appends a filter
 * on t1.object_id to that text. Nothing is cached: each call rebuilds the table or rereads the
 * resource, and an instance owns only its column array.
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
    public class Sequences2012
    {
        /// <summary>
        /// CreateDataTable uses this as the DataTable's name, and FILE_NAME matches the last
        /// segment of the resource name that GetQuery opens.
        /// </summary>
        public const string TABLE_NAME = "Sequences2012";
        public const string FILE_NAME = "sequences2012.sql";

        /// <summary>
        /// Zero-based positions of each column, followed by both the constructor and
        /// CreateDataTable, so adding or moving a column means changing all three places and the
        /// array length together.
        /// </summary>
        internal const int OBJECT_ID = 0;
        internal const int START_VALUE = 1;
        internal const int INCREMENT = 2;
        internal const int MINIMUM_VALUE = 3;
        internal const int MAXIMUM_VALUE = 4;
        internal const int IS_CYCLING = 5;
        internal const int IS_CACHED = 6;
        internal const int CACHE_SIZE = 7;
        internal const int SYSTEM_TYPE_ID = 8;
        internal const int USER_TYPE_ID = 9;
        internal const int PRECISION = 10;
        internal const int SCALE = 11;
        internal const int CURRENT_VALUE = 12;
        internal const int IS_EXHAUSTED = 13;
        internal const int NATIVE_TYPE_NAME = 14;
        internal const int USER_TYPE_SCHEMA_NAME = 15;
        internal const int USER_TYPE_NAME = 16;

        private readonly MetadataColumn[] columns;

        /// <summary>
        /// Each call wraps the same array, so callers cannot replace entries but do get this
        /// instance's MetadataColumn objects themselves.
        /// </summary>
        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get { return Array.AsReadOnly(columns); }
        }

        public Sequences2012()
        {
            // Length 17 covers indices 0 through 16, and each column is also given the index it is
            // stored under.
            columns = new MetadataColumn[17];
            columns[OBJECT_ID] = new MetadataColumn(OBJECT_ID, "object_id", typeof(int));
            // The start, increment, bound and current values are typed as object, so the column
            // accepts whatever value type the reader returns for them.
            columns[START_VALUE] = new MetadataColumn(START_VALUE, "start_value", typeof(object));
            columns[INCREMENT] = new MetadataColumn(INCREMENT, "increment", typeof(object));
            columns[MINIMUM_VALUE] = new MetadataColumn(MINIMUM_VALUE, "minimum_value", typeof(object));
            columns[MAXIMUM_VALUE] = new MetadataColumn(MAXIMUM_VALUE, "maximum_value", typeof(object));
            columns[IS_CYCLING] = new MetadataColumn(IS_CYCLING, "is_cycling", typeof(bool));
            columns[IS_CACHED] = new MetadataColumn(IS_CACHED, "is_cached", typeof(bool));
            columns[CACHE_SIZE] = new MetadataColumn(CACHE_SIZE, "cache_size", typeof(int));
            columns[SYSTEM_TYPE_ID] = new MetadataColumn(SYSTEM_TYPE_ID, "system_type_id", typeof(byte));
            columns[USER_TYPE_ID] = new MetadataColumn(USER_TYPE_ID, "user_type_id", typeof(int));
            columns[PRECISION] = new MetadataColumn(PRECISION, "precision", typeof(byte));
            columns[SCALE] = new MetadataColumn(SCALE, "scale", typeof(byte));
            columns[CURRENT_VALUE] = new MetadataColumn(CURRENT_VALUE, "current_value", typeof(object));
            columns[IS_EXHAUSTED] = new MetadataColumn(IS_EXHAUSTED, "is_exhausted", typeof(bool));
            columns[NATIVE_TYPE_NAME] = new MetadataColumn(NATIVE_TYPE_NAME, "native_type_name", typeof(string));
            columns[USER_TYPE_SCHEMA_NAME] = new MetadataColumn(USER_TYPE_SCHEMA_NAME, "user_type_schema_name", typeof(string));
            columns[USER_TYPE_NAME] = new MetadataColumn(USER_TYPE_NAME, "user_type_name", typeof(string));
        }

        public static DataTable CreateDataTable()
        {
            return new DataTable(TABLE_NAME) { Columns = { 
                        {"object_id", typeof(int)},
                        {"start_value", typeof(object)},
                        {"increment", typeof(object)},
                        {"minimum_value", typeof(object)},
                        {"maximum_value", typeof(object)},
                        {"is_cycling", typeof(bool)},
                        {"is_cached", typeof(bool)},
                        {"cache_size", typeof(int)},
                        {"system_type_id", typeof(byte)},
                        {"user_type_id", typeof(int)},
                        {"precision", typeof(byte)},
                        {"scale", typeof(byte)},
                        {"current_value", typeof(object)},
                        {"is_exhausted", typeof(bool)},
                        {"native_type_name", typeof(string)},
                        {"user_type_schema_name", typeof(string)},
                        {"user_type_name", typeof(string)}
                }};
        }

        public static string GetQuery()
        {
            Assembly assembly = Assembly.GetAssembly(typeof(Scripting));
            // If no resource has exactly this name, the stream is null and the StreamReader
            // constructor throws ArgumentNullException.
            Stream stream = assembly.GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2012.sequences2012.sql");
            StreamReader reader = new StreamReader(stream);
            string query = reader.ReadToEnd();
            reader.Close();
            return query;
        }

        /// <summary>
        /// For example, id 42 gives the resource text followed by a CRLF and WHERE t1.object_id=42.
        /// InvariantCulture keeps the number free of culture formatting, and the text must end
        /// where a WHERE clause can follow.
        /// </summary>
        internal static string GetQueryById(int id)
        {
            return string.Format(CultureInfo.InvariantCulture,
                "{0}\r\nWHERE t1.object_id={1}",
                GetQuery(), id);
        }
    }
}
