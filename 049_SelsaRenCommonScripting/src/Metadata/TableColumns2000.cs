/*
 * Defines the 25-column layout of a column-metadata query through index constants, an array of
 * MetadataColumn descriptors built in the constructor, and a DataTable factory. The factory
 * repeats the same names and types in the same order. The SQL comes from an embedded resource
 * under the Queries segment, and GetQueryById adds a numeric filter on t1.[id] to that text.
 * Several indexes are written in hexadecimal, which changes only how they read, not their values.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
     public class TableColumns2000
     {
          // Fields
          internal const string TABLE_NAME = "TableColumns2000";
          internal const string FILE_NAME = "table_columns2000.sql";
          /// <summary>
          /// Indexes run from 0 through 24 with no gaps, and the hexadecimal ones continue the same
          /// sequence: 0x10 is 16 and 0x18 is 24.
          /// </summary>
          internal const int TABLE_ID = 0;
          internal const int COLUMN_ID = 1;
          internal const int COLUMN_ORDER = 2;
          internal const int COLUMN_NAME = 3;
          internal const int TYPE_ID = 4;
          internal const int USER_TYPE_NAME = 5;
          internal const int HAS_UDDT = 6;
          internal const int NATIVE_TYPE_ID = 7;
          internal const int NATIVE_TYPE_NAME = 8;
          internal const int COLUMN_COLLATION = 9;
          internal const int COLUMN_PRECISION = 10;
          internal const int COLUMN_SCALE = 11;
          internal const int COLUMN_LENGTH = 12;
          internal const int IS_NULLABLE = 13;
          internal const int COMPUTED_TEXT_PART = 14;
          internal const int IS_IDENTITY = 15;
          /// <summary>
          /// 0x10 through 0x13 are 16 to 19, so bound_default_name at 20 follows bound_rule_id
          /// directly, and the owner and rule names at 0x15 to 0x17 are 21 to 23.
          /// </summary>
          internal const int IS_IDENTITY_NOT_FOR_REPLICATION = 0x10;
          internal const int IS_ROWGUID_COLUMN = 0x11;
          internal const int BOUND_DEFAULT_ID = 0x12;
          internal const int BOUND_RULE_ID = 0x13;
          internal const int BOUND_DEFAULT_NAME = 20;
          internal const int BOUND_DEFAULT_OWNER_NAME = 0x15;
          internal const int BOUND_RULE_NAME = 0x16;
          internal const int BOUND_RULE_OWNER_NAME = 0x17;
          internal const int IS_ANSI_PADDING_ON = 0x18;
          /// <summary>
          /// 0x19 gives 25 slots, one per constant from TABLE_ID at 0 to IS_ANSI_PADDING_ON at 24.
          /// </summary>
          private readonly MetadataColumn[] columns = new MetadataColumn[0x19];

          // Methods
          public TableColumns2000()
          {
               this.columns[0] = new MetadataColumn(0, "table_id", typeof(int));
               // column_id, column_order, type_id, column_precision and column_length are Int16,
               // while table_id and column_scale are Int32; CreateDataTable uses the same types,
               // so changing one type means changing it in both places.
               this.columns[1] = new MetadataColumn(1, "column_id", typeof(short));
               this.columns[2] = new MetadataColumn(2, "column_order", typeof(short));
               this.columns[3] = new MetadataColumn(3, "column_name", typeof(string));
               this.columns[4] = new MetadataColumn(4, "type_id", typeof(short));
               this.columns[5] = new MetadataColumn(5, "user_type_name", typeof(string));
               // has_uddt, is_nullable and the other yes/no columns in this layout are Int32
               // rather than Boolean, except is_identity, which is Byte like native_type_id.
               this.columns[6] = new MetadataColumn(6, "has_uddt", typeof(int));
               this.columns[7] = new MetadataColumn(7, "native_type_id", typeof(byte));
               this.columns[8] = new MetadataColumn(8, "native_type_name", typeof(string));
               this.columns[9] = new MetadataColumn(9, "column_collation", typeof(string));
               this.columns[10] = new MetadataColumn(10, "column_precision", typeof(short));
               this.columns[11] = new MetadataColumn(11, "column_scale", typeof(int));
               this.columns[12] = new MetadataColumn(12, "column_length", typeof(short));
               this.columns[13] = new MetadataColumn(13, "is_nullable", typeof(int));
               this.columns[14] = new MetadataColumn(14, "computed_text_part", typeof(string));
               this.columns[15] = new MetadataColumn(15, "is_identity", typeof(byte));
               this.columns[0x10] = new MetadataColumn(0x10, "is_identity_not_for_replication", typeof(int));
               this.columns[0x11] = new MetadataColumn(0x11, "is_rowguid_column", typeof(int));
               this.columns[0x12] = new MetadataColumn(0x12, "bound_default_id", typeof(int));
               this.columns[0x13] = new MetadataColumn(0x13, "bound_rule_id", typeof(int));
               this.columns[20] = new MetadataColumn(20, "bound_default_name", typeof(string));
               this.columns[0x15] = new MetadataColumn(0x15, "bound_default_owner_name", typeof(string));
               this.columns[0x16] = new MetadataColumn(0x16, "bound_rule_name", typeof(string));
               this.columns[0x17] = new MetadataColumn(0x17, "bound_rule_owner_name", typeof(string));
               this.columns[0x18] = new MetadataColumn(0x18, "is_ansi_padding_on", typeof(int));
          }

          public static DataTable CreateDataTable()
          {
               // The table name literal equals TABLE_NAME, and the 25 columns match the
               // constructor's names, types and order one for one.
               return new DataTable("TableColumns2000") { Columns = { { "table_id", Type.GetType("System.Int32") }, { "column_id", Type.GetType("System.Int16") }, { "column_order", Type.GetType("System.Int16") }, { "column_name", Type.GetType("System.String") }, { "type_id", Type.GetType("System.Int16") }, { "user_type_name", Type.GetType("System.String") }, { "has_uddt", Type.GetType("System.Int32") }, { "native_type_id", Type.GetType("System.Byte") }, { "native_type_name", Type.GetType("System.String") }, { "column_collation", Type.GetType("System.String") }, { "column_precision", Type.GetType("System.Int16") }, { "column_scale", Type.GetType("System.Int32") }, { "column_length", Type.GetType("System.Int16") }, { "is_nullable", Type.GetType("System.Int32") }, { "computed_text_part", Type.GetType("System.String") }, { "is_identity", Type.GetType("System.Byte") }, { "is_identity_not_for_replication", Type.GetType("System.Int32") }, { "is_rowguid_column", Type.GetType("System.Int32") }, { "bound_default_id", Type.GetType("System.Int32") }, { "bound_rule_id", Type.GetType("System.Int32") }, { "bound_default_name", Type.GetType("System.String") }, { "bound_default_owner_name", Type.GetType("System.String") }, { "bound_rule_name", Type.GetType("System.String") }, { "bound_rule_owner_name", Type.GetType("System.String") }, { "is_ansi_padding_on", Type.GetType("System.Int32") } } };
          }

          public static string GetQuery()
          {
               // The resource name must match the embedded file exactly; for an unknown name
               // GetManifestResourceStream returns null and the StreamReader constructor throws
               // before anything is read.
               StreamReader reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries.table_columns2000.sql"));
               string result = reader.ReadToEnd();
               reader.Close();
               return result;
          }

          internal static string GetQueryById(int id)
          {
               // The base query gets a line break plus "AND t1.[id]=" and the invariant-formatted
               // integer, so id 5 makes the text end "AND t1.[id]=5".
               return string.Format(CultureInfo.InvariantCulture, "{0}\r\nAND t1.[id]={1}", GetQuery(), id);
          }

          // Properties
          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    // The same read-only wrapper over the live array as in the other layouts; the
                    // explicit generic argument changes nothing.
                    return Array.AsReadOnly<MetadataColumn>(this.columns);
               }
          }
     }
}
