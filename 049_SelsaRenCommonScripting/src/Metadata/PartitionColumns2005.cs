using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
     /// <summary>
     /// Describes the result columns of the partition column catalog query; the index constants give column
     /// positions in the Columns array.
     /// </summary>
     public class PartitionColumns2005
     {
          internal const string TABLE_NAME = "PartitionColumns2005";
          internal const string FILE_NAME = "partition_columns2005.sql";
          internal const int OBJECT_ID = 0;
          internal const int INDEX_ID = 1;
          internal const int COLUMN_ID = 2;
          internal const int PARTITION_ORDINAL = 3;
          private readonly MetadataColumn[] columns = new MetadataColumn[4];

          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    return Array.AsReadOnly(this.columns);
               }
          }

          public PartitionColumns2005()
          {
               this.columns[OBJECT_ID] = new MetadataColumn(OBJECT_ID, "object_id", typeof(int));
               this.columns[INDEX_ID] = new MetadataColumn(INDEX_ID, "index_id", typeof(int));
               this.columns[COLUMN_ID] = new MetadataColumn(COLUMN_ID, "column_id", typeof(int));
               this.columns[PARTITION_ORDINAL] = new MetadataColumn(PARTITION_ORDINAL, "partition_ordinal", typeof(byte));
          }

          public static string GetQuery()
          {
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.partition_columns2005.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }
     }
}
