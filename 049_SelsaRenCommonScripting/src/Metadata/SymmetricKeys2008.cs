/*
 * Follows the same pattern as the 2005 key layout with one more column. It defines eleven
 * MetadataColumn descriptors and a DataTable factory with the same names and types in the same
 * order, and loads its SQL from the Queries2008 resource. The string overload of GetQuery wraps
 * the base text and adds a quoted symmetric_key_id filter.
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
     public class SymmetricKeys2008
     {
          internal const string TABLE_NAME = "SymmetricKeys2008";
          internal const string FILE_NAME = "symmetric_keys2008.sql";
          internal const int NAME = 0;
          internal const int PRINCIPAL_ID = 1;
          internal const int SYMMETRIC_KEY_ID = 2;
          internal const int KEY_LENGTH = 3;
          internal const int KEY_ALGORITHM = 4;
          internal const int ALGORITHM_DESC = 5;
          internal const int CREATE_DATE = 6;
          internal const int MODIFY_DATE = 7;
          internal const int KEY_GUID = 8;
          /// <summary>
          /// provider_name takes position 9, which moves principal_name to 10, so the indexes
          /// differ from the 2005 key layout from 9 on and code reading rows by these constants
          /// depends on that order.
          /// </summary>
          internal const int PROVIDER_NAME = 9;
          internal const int PRINCIPAL_NAME = 10;
          /// <summary>
          /// Eleven slots, one per index constant from NAME through PRINCIPAL_NAME.
          /// </summary>
          private readonly MetadataColumn[] columns = new MetadataColumn[11];

          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    return Array.AsReadOnly(this.columns);
               }
          }

          public SymmetricKeys2008()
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
               this.columns[9] = new MetadataColumn(9, "provider_name", typeof(string));
               // The last slot is set through the PRINCIPAL_NAME constant rather than a literal,
               // but it is still index 10, the same position as the DataTable's eleventh column.
               this.columns[SymmetricKeys2008.PRINCIPAL_NAME] = new MetadataColumn(SymmetricKeys2008.PRINCIPAL_NAME, "principal_name", typeof(string));
          }

          public static DataTable CreateDataTable()
          {
               // provider_name sits between key_guid and principal_name, keeping the DataTable
               // column order equal to the index constants and the constructor.
               return new DataTable(SymmetricKeys2008.TABLE_NAME) { Columns = { { "name", Type.GetType("System.String") }, { "principal_id", Type.GetType("System.Int32") }, { "symmetric_key_id", Type.GetType("System.Int32") }, { "key_length", Type.GetType("System.Int32") }, { "key_algorithm", Type.GetType("System.String") }, { "algorithm_desc", Type.GetType("System.String") }, { "create_date", Type.GetType("System.DateTime") }, { "modify_date", Type.GetType("System.DateTime") }, { "key_guid", Type.GetType("System.Guid") }, { "provider_name", Type.GetType("System.String") }, { "principal_name", typeof(string) } } };
          }

          public static string GetQuery()
          {
               // The resource name must match the embedded file exactly; for an unknown name
               // GetManifestResourceStream returns null and the StreamReader constructor throws.
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.symmetric_keys2008.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }

          public static string GetQuery(string id)
          {
               // Quotes are doubled before the value is embedded, so id "1" gives a final line
               // "AND t1.symmetric_key_id ='1'", and a null id gives "=''".
               return string.Format(CultureInfo.InvariantCulture, "{0}\r\nAND t1.symmetric_key_id ='{1}'", SymmetricKeys2008.GetQuery(), (id ?? string.Empty).Replace("'", "''"));
          }
     }
}
