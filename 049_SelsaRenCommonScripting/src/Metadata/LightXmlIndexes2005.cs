/*
 * Describes a five-column result set of XML indexes for the 2005 query files and loads its SQL.
 * Each row pairs an index, by id and name, with its parent object id and the indexed column's id
 * and name. Unlike the other classes here, the constructor takes its MetadataColumn ids from the
 * ordinal constants, so those ids follow any change to the constants. CreateDataTable still lists
 * the columns by position, and its order must be kept in step by hand.
 */
namespace SelsaRen.Common.Scripting.Metadata
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// productline: 1, 2, 3, 4, 5, 8, 9
    /// </summary>
    public class LightXmlIndexes2005
    {
        internal const string TABLE_NAME = "XmlIndexes2005";
        internal const string FILE_NAME = "xml_indexes2005.sql";
        internal const int PARENT_OBJECT_ID = 0;
        internal const int INDEX_ID = 1;
        internal const int INDEX_NAME = 2;
        internal const int COLUMN_ID = 3;
        internal const int COLUMN_NAME = 4;

        private readonly MetadataColumn[] columns;

        public System.Collections.ObjectModel.ReadOnlyCollection<MetadataColumn> Columns
        {
            // Array is fully qualified because this file does not import the System namespace.
            get { return System.Array.AsReadOnly(columns); }
        }

        public LightXmlIndexes2005()
        {
            var list = new List<MetadataColumn>
            {
                new MetadataColumn(LightXmlIndexes2005.PARENT_OBJECT_ID, "parent_object_id", typeof(System.Int32)),
                new MetadataColumn(LightXmlIndexes2005.INDEX_ID, "index_id", typeof(System.Int32)),
                new MetadataColumn(LightXmlIndexes2005.INDEX_NAME, "index_name", typeof(System.String)),
                new MetadataColumn(LightXmlIndexes2005.COLUMN_ID, "column_id", typeof(System.Int32)),
                new MetadataColumn(LightXmlIndexes2005.COLUMN_NAME, "column_name", typeof(System.String))
            };

            columns = list.ToArray();
        }

        public static DataTable CreateDataTable()
        {
            DataTable dt = new DataTable(TABLE_NAME);

            dt.Columns.Add("parent_object_id", System.Type.GetType("System.Int32"));
            dt.Columns.Add("index_id", System.Type.GetType("System.Int32"));
            dt.Columns.Add("index_name", System.Type.GetType("System.String"));
            dt.Columns.Add("column_id", System.Type.GetType("System.Int32"));
            dt.Columns.Add("column_name", System.Type.GetType("System.String"));

            return dt;
        }

        public static string GetQuery()
        {
            // A missing resource gives a null stream, and the StreamReader constructor then throws
            // ArgumentNullException.
            var reader = new StreamReader(
                Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream(
                    $"SelsaRen.Common.Scripting.Queries2005.light_xml_indexes2005.sql"));

            var query = reader.ReadToEnd();
            reader.Close();
            return query;
        }
    }
}
