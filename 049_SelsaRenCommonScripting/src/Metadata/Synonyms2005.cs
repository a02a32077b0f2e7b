/*
 * Describes the eight-column result of a synonym query in two forms: MetadataColumn descriptors
 * indexed by the constants, and an empty DataTable with identical names and types. It also loads
 * the SQL from an embedded resource. GetQuery(string) extends that text with a clause on
 * t1.object_id.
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
     public class Synonyms2005
     {
          internal const string TABLE_NAME = "Synonyms2005";
          internal const string FILE_NAME = "synonyms2005.sql";
          internal const int SYNONYM_ID = 0;
          internal const int SYNONYM_NAME = 1;
          internal const int PRINCIPAL_ID = 2;
          internal const int SCHEMA_ID = 3;
          internal const int BASE_OBJECT_NAME = 4;
          internal const int CREATE_DATE = 5;
          /// <summary>
          /// principal_name and schema_name follow create_date at 6 and 7, and both the descriptor
          /// list and the DataTable put them last.
          /// </summary>
          internal const int PRINCIPAL_NAME = 6;
          internal const int SCHEMA_NAME = 7;
          private readonly MetadataColumn[] columns = new MetadataColumn[8];

          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    return Array.AsReadOnly(this.columns);
               }
          }

          /// <summary>
          /// Each descriptor's index equals its array slot, running from synonym_id at 0 to
          /// schema_name at 7.
          /// </summary>
          public Synonyms2005() 
          {
               this.columns[0] = new MetadataColumn(0, "synonym_id", typeof(System.Int32));
               this.columns[1] = new MetadataColumn(1, "synonym_name", typeof(System.String));
               this.columns[2] = new MetadataColumn(2, "principal_id", typeof(System.Int32));
               this.columns[3] = new MetadataColumn(3, "schema_id", typeof(System.Int32));
               this.columns[4] = new MetadataColumn(4, "base_object_name", typeof(System.String));
               this.columns[5] = new MetadataColumn(5, "create_date", typeof(System.DateTime));
               this.columns[6] = new MetadataColumn(6, "principal_name", typeof(string));
               this.columns[7] = new MetadataColumn(7, "schema_name", typeof(string));
          }

          public static DataTable CreateDataTable()
          {
               // Eight columns in the same order and with the same types as the constructor, so a
               // DataRow filled by position matches Columns.
               return new DataTable(Synonyms2005.TABLE_NAME) { Columns = { { "synonym_id", Type.GetType("System.Int32") }, { "synonym_name", Type.GetType("System.String") }, { "principal_id", Type.GetType("System.Int32") }, { "schema_id", Type.GetType("System.Int32") }, { "base_object_name", Type.GetType("System.String") }, { "create_date", Type.GetType("System.DateTime") }, {"principal_name", typeof(string)}, {"schema_name", typeof(string)} } };
          }

          public static string GetQuery()
          {
               // The resource is read afresh on every call and nothing is cached; the reader is
               // closed once the whole text is in memory.
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.synonyms2005.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }

          public static string GetQuery(string id)
          {
               // Appends a WHERE clause, not AND as the key queries do; the id is null-coalesced
               // to empty and its single quotes doubled, so "7" gives a last line "WHERE
               // t1.object_id='7'".
               return string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id='{1}'", Synonyms2005.GetQuery(), (id ?? string.Empty).Replace("'", "''"));
          }

     }

}
