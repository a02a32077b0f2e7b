/*
 * Holds the ten-column layout of a symmetric-key query result, both as MetadataColumn descriptors
 * and as a DataTable schema, and reads the matching SQL from an embedded resource.
 * GetQuery(string) builds on the plain GetQuery by appending a quoted filter, so the resource is
 * read again on every filtered call too.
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
     public class SymmetricKeys2005
     {
          internal const string TABLE_NAME = "SymmetricKeys2005";
          internal const string FILE_NAME = "symmetric_keys2005.sql";
          /// <summary>
          /// Positions 0 to 9 index the columns array and match the column order of
          /// CreateDataTable, with principal_name last at 9.
          /// </summary>
          internal const int NAME = 0;
          internal const int PRINCIPAL_ID = 1;
          internal const int SYMMETRIC_KEY_ID = 2;
          internal const int KEY_LENGTH = 3;
          internal const int KEY_ALGORITHM = 4;
          internal const int ALGORITHM_DESC = 5;
          internal const int CREATE_DATE = 6;
          internal const int MODIFY_DATE = 7;
          internal const int KEY_GUID = 8;
          internal const int PRINCIPAL_NAME = 9;
          /// <summary>
          /// Sized exactly to the ten index constants, so a new column needs a larger array, a new
          /// constant and a matching DataTable column at the same position.
          /// </summary>
          private readonly MetadataColumn[] columns = new MetadataColumn[10];


          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    // Array.AsReadOnly wraps the array instead of copying it, so callers cannot
                    // replace slots through the returned collection, and a new wrapper is made on
                    // each get.
                    return Array.AsReadOnly(this.columns);
               }
          }


          public SymmetricKeys2005() 
          {
               this.columns[0] = new MetadataColumn(0, "name", typeof(string));
               this.columns[1] = new MetadataColumn(1, "principal_id", typeof(int));
               this.columns[2] = new MetadataColumn(2, "symmetric_key_id", typeof(int));
               this.columns[3] = new MetadataColumn(3, "key_length", typeof(int));
               this.columns[4] = new MetadataColumn(4, "key_algorithm", typeof(string));
               this.columns[5] = new MetadataColumn(5, "algorithm_desc", typeof(string));
               this.columns[6] = new MetadataColumn(6, "create_date", typeof(System.DateTime));
               this.columns[7] = new MetadataColumn(7, "modify_date", typeof(System.DateTime));
               this.columns[8] = new MetadataColumn(8, "key_guid", typeof(System.Guid));
               this.columns[9] = new MetadataColumn(9, "principal_name", typeof(string));
          }


          public static DataTable CreateDataTable()
          {
               // create_date and modify_date are DateTime and key_guid is Guid, the same types the
               // constructor gives those descriptors, so rows built on this table align with the
               // Columns list.
               return new DataTable(TABLE_NAME) { Columns = { { "name", Type.GetType("System.String") }, { "principal_id", Type.GetType("System.Int32") }, { "symmetric_key_id", Type.GetType("System.Int32") }, { "key_length", Type.GetType("System.Int32") }, { "key_algorithm", Type.GetType("System.String") }, { "algorithm_desc", Type.GetType("System.String") }, { "create_date", Type.GetType("System.DateTime") }, { "modify_date", Type.GetType("System.DateTime") }, { "key_guid", Type.GetType("System.Guid") }, { "principal_name", typeof(string) } } };
          }


          public static string GetQuery()
          {
               // The resource is looked up in the assembly that holds Scripting, read whole into
               // one string, and the reader is closed before returning.
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.symmetric_keys2005.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }


          public static string GetQuery(string id)
          {
               // A null id becomes an empty literal, and each single quote is doubled before the
               // value is wrapped in quotes, so "a'b" yields a new line "AND t1.symmetric_key_id
               // ='a''b'" after the base query.
               return string.Format(CultureInfo.InvariantCulture, "{0}\r\nAND t1.symmetric_key_id ='{1}'", SymmetricKeys2005.GetQuery(), (id ?? string.Empty).Replace("'", "''"));
          }
     }
}
