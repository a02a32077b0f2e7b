/*
 * Describes the 36-column result of a table-column query through index constants, MetadataColumn
 * descriptors held in an array, and a DataTable factory with matching names, types and order. Two
 * SQL resources back it. GetQuery returns the base column query as it is read. GetQueryById loads
 * a separate by-id query and fills in the table id with string.Format. Most flags here are
 * Boolean, with a few Int32 exceptions, and precision and scale are Byte.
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
     public class TableColumns2005
     {
          internal const string TABLE_NAME = "TableColumns2005";
          internal const string FILE_NAME = "table_columns2005.sql";
          internal const int TABLE_ID = 0;
          internal const int COLUMN_ID = 1;
          /// <summary>
          /// Positions run from 0 to 35 without gaps; column_name sits at 2 here, not at 3 as in
          /// the 2000 layout, so the two sets of constants cannot be swapped.
          /// </summary>
          internal const int COLUMN_NAME = 2;
          internal const int USER_TYPE_ID = 3;
          internal const int USER_TYPE_NAME = 4;
          internal const int NATIVE_TYPE_ID = 5;
          internal const int NATIVE_TYPE_NAME = 6;
          internal const int COLLATION_NAME = 7;
          internal const int COLUMN_PRECISION = 8;
          internal const int COLUMN_SCALE = 9;
          internal const int IS_NULLABLE = 10;
          internal const int IS_IDENTITY = 11;
          /// <summary>
          /// IS_IDENTITY and IS_IDENTITY_COLUMN are separate positions with different types,
          /// Boolean and Int32, so code must pick the one whose type it expects.
          /// </summary>
          internal const int IS_IDENTITY_COLUMN = 12;
          internal const int IS_IDENTITY_NOT_FOR_REPLICATION = 13;
          internal const int BOUND_DEFAULT_ID = 14;
          internal const int BOUND_DEFAULT_NAME = 15;
          internal const int BOUND_DEFAULT_OWNER_NAME = 16;
          internal const int BOUND_RULE_ID = 17;
          internal const int BOUND_RULE_NAME = 18;
          internal const int BOUND_RULE_OWNER_NAME = 19;
          /// <summary>
          /// MAX_LENGTH at 20 starts a run of column properties that ends with IS_PERSISTED at 31,
          /// before the Int32 padding flag at 32.
          /// </summary>
          internal const int MAX_LENGTH = 20;
          internal const int IS_ROWGUIDCOL = 21;
          internal const int IS_FILESTREAM = 22;
          internal const int IS_REPLICATED = 23;
          internal const int IS_NON_SQL_SUBSCRIBED = 24;
          internal const int IS_MERGE_PUBLISHED = 25;
          internal const int IS_DTS_REPLICATED = 26;
          internal const int IS_XML_DOCUMENT = 27;
          internal const int XML_COLLECTION_ID = 28;
          internal const int COMPUTED_DEFINITION = 29;
          internal const int USES_DATABASE_COLLATION = 30;
          internal const int IS_PERSISTED = 31;
          internal const int IS_ANSI_PADDING_ON = 32;
          /// <summary>
          /// The three schema and name strings at 33 to 35 come last in both the array and the
          /// DataTable.
          /// </summary>
          internal const int USER_TYPE_SCHEMA_NAME = 33;
          internal const int XML_COLLECTION_SCHEMA_NAME = 34;
          internal const int XML_COLLECTION_NAME = 35;
          /// <summary>
          /// 36 slots, one per constant from TABLE_ID at 0 to XML_COLLECTION_NAME at 35.
          /// </summary>
          private readonly MetadataColumn[] columns = new MetadataColumn[36];

          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    // The same read-only wrapper over the array as in the other layouts, made anew
                    // on each get; slots cannot be replaced through it.
                    return Array.AsReadOnly(this.columns);
               }
          }

          /// <summary>
          /// From slot 10 on, entries are assigned through the named constants, so each constant's
          /// value decides both the array slot and the index stored in the descriptor.
          /// </summary>
          public TableColumns2005() 
          {
               this.columns[0] = new MetadataColumn(0, "table_id", typeof(System.Int32));
               this.columns[1] = new MetadataColumn(1, "column_id", typeof(System.Int32));
               this.columns[2] = new MetadataColumn(2, "column_name", typeof(System.String));
               this.columns[3] = new MetadataColumn(3, "user_type_id", typeof(System.Int32));
               this.columns[4] = new MetadataColumn(4, "user_type_name", typeof(System.String));
               this.columns[5] = new MetadataColumn(5, "native_type_id", typeof(System.Byte));
               this.columns[6] = new MetadataColumn(6, "native_type_name", typeof(System.String));
               this.columns[7] = new MetadataColumn(7, "collation_name", typeof(System.String));
               // Precision and scale are Byte, while the 2000 layout uses Int16 for precision and
               // Int32 for scale, so values from the two layouts do not share types.
               this.columns[8] = new MetadataColumn(8, "column_precision", typeof(System.Byte));
               this.columns[9] = new MetadataColumn(9, "column_scale", typeof(System.Byte));
               this.columns[TableColumns2005.IS_NULLABLE] = new MetadataColumn(TableColumns2005.IS_NULLABLE, "is_nullable", typeof(System.Boolean));
               this.columns[TableColumns2005.IS_IDENTITY] = new MetadataColumn(TableColumns2005.IS_IDENTITY, "is_identity", typeof(System.Boolean));
               this.columns[TableColumns2005.IS_IDENTITY_COLUMN] = new MetadataColumn(TableColumns2005.IS_IDENTITY_COLUMN, "is_identity_column", typeof(System.Int32));
               this.columns[TableColumns2005.IS_IDENTITY_NOT_FOR_REPLICATION] = new MetadataColumn(TableColumns2005.IS_IDENTITY_NOT_FOR_REPLICATION, "is_identity_not_for_replication", typeof(System.Int32));
               this.columns[TableColumns2005.BOUND_DEFAULT_ID] = new MetadataColumn(TableColumns2005.BOUND_DEFAULT_ID, "bound_default_id", typeof(System.Int32));
               this.columns[TableColumns2005.BOUND_DEFAULT_NAME] = new MetadataColumn(TableColumns2005.BOUND_DEFAULT_NAME, "bound_default_name", typeof(System.String));
               this.columns[TableColumns2005.BOUND_DEFAULT_OWNER_NAME] = new MetadataColumn(TableColumns2005.BOUND_DEFAULT_OWNER_NAME, "bound_default_owner_name", typeof(System.String));
               this.columns[TableColumns2005.BOUND_RULE_ID] = new MetadataColumn(TableColumns2005.BOUND_RULE_ID, "bound_rule_id", typeof(System.Int32));
               this.columns[TableColumns2005.BOUND_RULE_NAME] = new MetadataColumn(TableColumns2005.BOUND_RULE_NAME, "bound_rule_name", typeof(System.String));
               this.columns[TableColumns2005.BOUND_RULE_OWNER_NAME] = new MetadataColumn(TableColumns2005.BOUND_RULE_OWNER_NAME, "bound_rule_owner_name", typeof(System.String));
               // max_length is the only Int16 column in this layout, and CreateDataTable declares
               // it as Int16 too.
               this.columns[TableColumns2005.MAX_LENGTH] = new MetadataColumn(TableColumns2005.MAX_LENGTH, "max_length", typeof(System.Int16));
               this.columns[TableColumns2005.IS_ROWGUIDCOL] = new MetadataColumn(TableColumns2005.IS_ROWGUIDCOL, "is_rowguidcol", typeof(System.Boolean));
               this.columns[TableColumns2005.IS_FILESTREAM] = new MetadataColumn(TableColumns2005.IS_FILESTREAM, "is_filestream", typeof(System.Boolean));
               this.columns[TableColumns2005.IS_REPLICATED] = new MetadataColumn(TableColumns2005.IS_REPLICATED, "is_replicated", typeof(System.Boolean));
               this.columns[TableColumns2005.IS_NON_SQL_SUBSCRIBED] = new MetadataColumn(TableColumns2005.IS_NON_SQL_SUBSCRIBED, "is_non_sql_subscribed", typeof(System.Boolean));
               this.columns[TableColumns2005.IS_MERGE_PUBLISHED] = new MetadataColumn(TableColumns2005.IS_MERGE_PUBLISHED, "is_merge_published", typeof(System.Boolean));
               this.columns[TableColumns2005.IS_DTS_REPLICATED] = new MetadataColumn(TableColumns2005.IS_DTS_REPLICATED, "is_dts_replicated", typeof(System.Boolean));
               this.columns[TableColumns2005.IS_XML_DOCUMENT] = new MetadataColumn(TableColumns2005.IS_XML_DOCUMENT, "is_xml_document", typeof(System.Boolean));
               this.columns[TableColumns2005.XML_COLLECTION_ID] = new MetadataColumn(TableColumns2005.XML_COLLECTION_ID, "xml_collection_id", typeof(System.Int32));
               this.columns[TableColumns2005.COMPUTED_DEFINITION] = new MetadataColumn(TableColumns2005.COMPUTED_DEFINITION, "computed_definition", typeof(System.String));
               this.columns[TableColumns2005.USES_DATABASE_COLLATION] = new MetadataColumn(TableColumns2005.USES_DATABASE_COLLATION, "uses_database_collation", typeof(System.Boolean));
               this.columns[TableColumns2005.IS_PERSISTED] = new MetadataColumn(TableColumns2005.IS_PERSISTED, "is_persisted", typeof(System.Boolean));
               // is_ansi_padding_on stays Int32 while the neighbouring flags are Boolean, and the
               // DataTable column uses the same Int32 type.
               this.columns[TableColumns2005.IS_ANSI_PADDING_ON] = new MetadataColumn(TableColumns2005.IS_ANSI_PADDING_ON, "is_ansi_padding_on", typeof(System.Int32));
               this.columns[TableColumns2005.USER_TYPE_SCHEMA_NAME] = new MetadataColumn(TableColumns2005.USER_TYPE_SCHEMA_NAME, "user_type_schema_name", typeof(string));
               this.columns[TableColumns2005.XML_COLLECTION_SCHEMA_NAME] = new MetadataColumn(TableColumns2005.XML_COLLECTION_SCHEMA_NAME, "xml_collection_schema_name", typeof(string));
               this.columns[TableColumns2005.XML_COLLECTION_NAME] = new MetadataColumn(TableColumns2005.XML_COLLECTION_NAME, "xml_collection_name", typeof(string));
          }

          public static DataTable CreateDataTable()
          {
               // The column list mirrors the constructor exactly, so adding a column means a new
               // constant, a larger array, a constructor entry and a DataTable entry, all at the
               // same position.
               return new DataTable(TABLE_NAME) { Columns = { { "table_id", Type.GetType("System.Int32") }, { "column_id", Type.GetType("System.Int32") }, { "column_name", Type.GetType("System.String") }, { "user_type_id", Type.GetType("System.Int32") }, { "user_type_name", Type.GetType("System.String") }, { "native_type_id", Type.GetType("System.Byte") }, { "native_type_name", Type.GetType("System.String") }, { "collation_name", Type.GetType("System.String") }, { "column_precision", Type.GetType("System.Byte") }, { "column_scale", Type.GetType("System.Byte") }, { "is_nullable", Type.GetType("System.Boolean") }, { "is_identity", Type.GetType("System.Boolean") }, { "is_identity_column", Type.GetType("System.Int32") }, { "is_identity_not_for_replication", Type.GetType("System.Int32") }, { "bound_default_id", Type.GetType("System.Int32") }, { "bound_default_name", Type.GetType("System.String") }, { "bound_default_owner_name", Type.GetType("System.String") }, { "bound_rule_id", Type.GetType("System.Int32") }, { "bound_rule_name", Type.GetType("System.String") }, { "bound_rule_owner_name", Type.GetType("System.String") }, { "max_length", Type.GetType("System.Int16") }, { "is_rowguidcol", Type.GetType("System.Boolean") }, { "is_filestream", Type.GetType("System.Boolean") }, { "is_replicated", Type.GetType("System.Boolean") }, { "is_non_sql_subscribed", Type.GetType("System.Boolean") }, { "is_merge_published", Type.GetType("System.Boolean") }, { "is_dts_replicated", Type.GetType("System.Boolean") }, { "is_xml_document", Type.GetType("System.Boolean") }, { "xml_collection_id", Type.GetType("System.Int32") }, { "computed_definition", Type.GetType("System.String") }, { "uses_database_collation", Type.GetType("System.Boolean") }, { "is_persisted", Type.GetType("System.Boolean") }, { "is_ansi_padding_on", Type.GetType("System.Int32") }, { "user_type_schema_name", typeof(string) }, { "xml_collection_schema_name", typeof(string) }, { "xml_collection_name", typeof(string) } } };
          }

          public static string GetQuery()
          {
               // The base query is read from the Queries2005 resource afresh on each call, and the
               // reader is closed once the text is in memory.
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.table_columns2005.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }

          /// <summary>
          /// Unlike the 2000 layout, which appends a filter to GetQuery's text, this loads a
          /// separate resource holding the by-id SQL.
          /// </summary>
          internal static string GetQueryById(int id)
          {
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.table_columns_by_id2005.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               // The resource text is itself the format string, so every {0} in it becomes the id
               // in invariant form (id 12 turns "{0}" into "12"); any literal brace in that SQL
               // must be doubled, or string.Format throws a FormatException.
               return string.Format(CultureInfo.InvariantCulture, result, id);
          }
     }
}
