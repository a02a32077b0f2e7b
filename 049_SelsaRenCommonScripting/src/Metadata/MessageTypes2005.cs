/*
 * Describes an eight-column result set of message types for the 2005 query files and builds the
 * SQL that fills it, either for all rows or for one id. Each row holds the type's id and name, its
 * principal id and name, its validation text, and an XML collection id with that collection's
 * schema and name. The constructor and CreateDataTable list the same columns in the same order,
 * and the constants give the read ordinals. The single-id overload reuses GetQuery and appends a
 * WHERE clause.
 */
namespace SelsaRen.Common.Scripting.Metadata
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// productline: 1, 2, 3, 4, 9
    /// </summary>
    public class MessageTypes2005
    {
        internal const string TABLE_NAME = "MessageTypes2005";
        internal const string FILE_NAME = "message_types2005.sql";
        internal const int MESSAGE_TYPE_ID = 0;
        internal const int MESSAGE_TYPE_NAME = 1;
        internal const int PRINCIPAL_ID = 2;
        internal const int VALIDATION = 3;
        internal const int XML_COLLECTION_ID = 4;
        internal const int PRINCIPAL_NAME = 5;
        internal const int XML_COLLECTION_SCHEMA_NAME = 6;
        internal const int XML_COLLECTION_NAME = 7;

        private readonly MetadataColumn[] columns;

        public System.Collections.ObjectModel.ReadOnlyCollection<MetadataColumn> Columns
        {
            get { return Array.AsReadOnly(columns); }
        }

        public MessageTypes2005()
        {
            var list = new List<MetadataColumn>
            {
                new MetadataColumn(0, "message_type_id", typeof(System.Int32)),
                new MetadataColumn(1, "message_type_name", typeof(System.String)),
                new MetadataColumn(2, "principal_id", typeof(System.Int32)),
                new MetadataColumn(3, "validation", typeof(System.String)),
                new MetadataColumn(4, "xml_collection_id", typeof(System.Int32)),
                new MetadataColumn(5, "principal_name", typeof(System.String)),
                new MetadataColumn(6, "xml_collection_schema_name", typeof(System.String)),
                new MetadataColumn(7, "xml_collection_name", typeof(System.String))
            };

            columns = list.ToArray();
        }

        public static DataTable CreateDataTable()
        {
            DataTable dt = new DataTable(TABLE_NAME);

            dt.Columns.Add("message_type_id", System.Type.GetType("System.Int32"));
            dt.Columns.Add("message_type_name", System.Type.GetType("System.String"));
            dt.Columns.Add("principal_id", System.Type.GetType("System.Int32"));
            dt.Columns.Add("validation", System.Type.GetType("System.String"));
            dt.Columns.Add("xml_collection_id", System.Type.GetType("System.Int32"));
            // These three columns use typeof(string), which gives the same System.String type as
            // the GetType calls above.
            dt.Columns.Add("principal_name", typeof (string));
            dt.Columns.Add("xml_collection_schema_name", typeof (string));
            dt.Columns.Add("xml_collection_name", typeof (string));

            return dt;
        }

        public static string GetQuery()
        {
            var reader = new StreamReader(
                Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream(
                    $"SelsaRen.Common.Scripting.Queries2005.message_types2005.sql"));

            var query = reader.ReadToEnd();
            reader.Close();
            return query;
        }

        public static string GetQuery(string id)
        {
             int messageTypeId;
             // The id is parsed as an invariant-culture integer and printed again, so only an
             // optional sign, digits and surrounding whitespace get through; e.g. " 17 " becomes
             // "17", while "abc", an empty string or null becomes NULL.
             var safeId = int.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out messageTypeId)
                 ? messageTypeId.ToString(CultureInfo.InvariantCulture)
                 : "NULL";

             // Appends WHERE to the full query, so that query must not already end with its own
             // WHERE clause; a NULL id gives "t1.message_type_id=NULL", which matches no rows
             // under standard SQL null comparison.
             return string.Format(
                 CultureInfo.InvariantCulture,
                 "{0}\r\nWHERE t1.message_type_id={1}",
                 MessageTypes2005.GetQuery(),
                 safeId);
        }
    }
}
