/*
 * Describes the seven-column result set of the subobject query, where each row pairs a subobject
 * with a parent id, parent name and parent owner name, and supplies the SQL text. The index
 * constants fix the positions used by the constructor and by CreateDataTable. GetQuery reads the
 * text from the Queries resource folder of the assembly holding Scripting, and GetQueryById
 * narrows it by parent_obj.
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
    public class Subobjects2000
    {
        internal const string TABLE_NAME = "Subobjects2000";
        internal const string FILE_NAME = "subobjects2000.sql";

        internal const int SUBOBJECT_ID = 0;
        internal const int SUBOBJECT_NAME = 1;
        internal const int SUBOBJECT_TYPE = 2;
        internal const int PARENT_ID = 3;
        internal const int PARENT_NAME = 4;
        /// <summary>
        /// is_parent_table is stored as int, not bool, in both the MetadataColumn and the
        /// DataTable.
        /// </summary>
        internal const int IS_PARENT_TABLE = 5;
        internal const int PARENT_OWNER_NAME = 6;

        private readonly MetadataColumn[] columns;

        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get { return Array.AsReadOnly(columns); }
        }

        public Subobjects2000()
        {
            columns = new MetadataColumn[7];
            columns[SUBOBJECT_ID] = new MetadataColumn(SUBOBJECT_ID, "subobject_id", typeof(int));
            columns[SUBOBJECT_NAME] = new MetadataColumn(SUBOBJECT_NAME, "subobject_name", typeof(string));
            columns[SUBOBJECT_TYPE] = new MetadataColumn(SUBOBJECT_TYPE, "subobject_type", typeof(string));
            columns[PARENT_ID] = new MetadataColumn(PARENT_ID, "parent_id", typeof(int));
            columns[PARENT_NAME] = new MetadataColumn(PARENT_NAME, "parent_name", typeof(string));
            columns[IS_PARENT_TABLE] = new MetadataColumn(IS_PARENT_TABLE, "is_parent_table", typeof(int));
            columns[PARENT_OWNER_NAME] = new MetadataColumn(PARENT_OWNER_NAME, "parent_owner_name", typeof(string));
        }


        public static DataTable CreateDataTable()
        {
            // Column order and types repeat the constructor's, so the constants also index the
            // DataTable columns.
            return new DataTable(TABLE_NAME) { Columns = {
                        {"subobject_id", System.Type.GetType("System.Int32")},
                        {"subobject_name", System.Type.GetType("System.String")},
                        {"subobject_type", System.Type.GetType("System.String")},  
                        {"parent_id", System.Type.GetType("System.Int32")},                    
                        {"parent_name", typeof(string)},
                        {"is_parent_table", typeof(int)},
                        {"parent_owner_name", typeof(string)}}};
        }

        public static string GetQuery()
        {
            Assembly assembly = Assembly.GetAssembly(typeof(Scripting));
            Stream stream = assembly.GetManifestResourceStream("SelsaRen.Common.Scripting.Queries.subobjects2000.sql");
            StreamReader reader = new StreamReader(stream);
            string query = reader.ReadToEnd();
            reader.Close();
            return query;
        }

        /// <summary>
        /// This filters on an unqualified parent_obj rather than on a subobject column. For
        /// example, id 5 adds a CRLF and AND parent_obj=5, which relies on the resource text ending
        /// inside a WHERE clause.
        /// </summary>
        internal static string GetQueryById(int id)
        {
            return string.Format(CultureInfo.InvariantCulture,
                "{0}\r\nAND parent_obj={1}",
                GetQuery(), id);
        }
    }
}
