/*
 * Describes the twelve columns returned by the SQL Server 2008 parameter script and supplies that
 * script, rewritten to read all_parameters. The constructor fills the array behind Columns and
 * CreateDataTable builds an empty DataTable with the same names, types and order, so the ordinal
 * constants address either form. GetQueryById adds a WHERE clause that limits the rows to one
 * object id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// SQL server parameters extractor;
    /// </summary>
    public class AllParameters2008
    {
        internal const string TABLE_NAME = "Parameters2008";
        internal const string FILE_NAME = "parameters2008.sql";
        /// <summary>
        /// Ordinals 0 to 11 are contiguous; the last, IS_READONLY, is the column that
        /// CreateDataTable adds after is_output, and each constant must equal its column's position
        /// in both forms.
        /// </summary>
        internal const int PARENT_ID = 0;
        internal const int PARAMETER_ID = 1;
        internal const int PARAMETER_NAME = 2;
        internal const int SYSTEM_TYPE_ID = 3;
        internal const int PARAMETER_PRECISION = 4;
        internal const int PARAMETER_SCALE = 5;
        internal const int USER_TYPE_ID = 6;
        internal const int MAX_LENGTH = 7;
        internal const int IS_XML_DOCUMENT = 8;
        internal const int XML_COLLECTION_ID = 9;
        internal const int IS_OUTPUT = 10;
        internal const int IS_READONLY = 11;
        private readonly MetadataColumn[] columns;
        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get { return Array.AsReadOnly(columns); }
        }

        public AllParameters2008()
        {
            // Twelve slots hold ordinals 0 to 11; raising IS_READONLY or adding a constant without
            // enlarging the array would throw IndexOutOfRangeException here.
            columns = new MetadataColumn[12];
            columns[0] = new MetadataColumn(PARENT_ID, "parent_id", typeof(Int32));
            columns[1] = new MetadataColumn(PARAMETER_ID, "parameter_id", typeof(Int32));
            columns[2] = new MetadataColumn(PARAMETER_NAME, "parameter_name", typeof(String));
            columns[3] = new MetadataColumn(SYSTEM_TYPE_ID, "system_type_id", typeof(Byte));
            columns[4] = new MetadataColumn(PARAMETER_PRECISION, "parameter_precision", typeof(Byte));
            columns[5] = new MetadataColumn(PARAMETER_SCALE, "parameter_scale", typeof(Byte));
            columns[6] = new MetadataColumn(USER_TYPE_ID, "user_type_id", typeof(Int32));
            // max_length is Int16 and the type and scale fields are Byte, the same types the
            // DataTable declares, so stored values must fit those ranges.
            columns[7] = new MetadataColumn(MAX_LENGTH, "max_length", typeof(Int16));
            columns[8] = new MetadataColumn(IS_XML_DOCUMENT, "is_xml_document", typeof(Boolean));
            columns[9] = new MetadataColumn(XML_COLLECTION_ID, "xml_collection_id", typeof(Int32));
            columns[IS_OUTPUT] = new MetadataColumn(IS_OUTPUT, "is_output", typeof(Boolean));
            // IS_OUTPUT and IS_READONLY index the array directly, so these entries land at their
            // ordinal whatever order the statements take.
            columns[IS_READONLY] = new MetadataColumn(IS_READONLY, "is_readonly", typeof(Boolean));
        }

        public static DataTable CreateDataTable()
        {
            DataTable table = new DataTable(TABLE_NAME);
            table.Columns.Add("parent_id", Type.GetType("System.Int32"));
            table.Columns.Add("parameter_id", Type.GetType("System.Int32"));
            table.Columns.Add("parameter_name", Type.GetType("System.String"));
            table.Columns.Add("system_type_id", Type.GetType("System.Byte"));
            table.Columns.Add("parameter_precision", Type.GetType("System.Byte"));
            table.Columns.Add("parameter_scale", Type.GetType("System.Byte"));
            table.Columns.Add("user_type_id", Type.GetType("System.Int32"));
            table.Columns.Add("max_length", Type.GetType("System.Int16"));
            table.Columns.Add("is_xml_document", Type.GetType("System.Boolean"));
            table.Columns.Add("xml_collection_id", Type.GetType("System.Int32"));
            table.Columns.Add("is_output", Type.GetType("System.Boolean"));
            table.Columns.Add("is_readonly", Type.GetType("System.Boolean"));
            return table;
        }

        public static string GetQuery()
        {
            // A manifest name with no matching resource makes GetManifestResourceStream return
            // null and the StreamReader constructor throw ArgumentNullException.
            StreamReader sr = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.parameters2008.sql"));
            string query = sr.ReadToEnd();
            sr.Close();
            // The replacement is case-sensitive and hits every occurrence, so sys.parameters
            // becomes sys.all_parameters, and so does any other lowercase text containing
            // parameters.
            query = query.Replace("parameters", "all_parameters");
            return query;
        }

        internal static string GetQueryById(int id)
        {
            // The appended WHERE requires a script that ends without its own WHERE and defines the
            // alias t1; for id 15 the result is the script, a CRLF, then WHERE t1.object_id=15.
            return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(), id);
        }
    }
}
