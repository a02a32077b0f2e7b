using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
     /// <summary>
     /// Describes the result columns of the partition catalog query; the index constants give column
     /// positions in the Columns array.
     /// </summary>
     public class Partitions2008
     {
          internal const string TABLE_NAME = "Partitions2008";
          internal const string FILE_NAME = "partitions2008.sql";
          internal const int PARTITION_ID = 0;
          internal const int OBJECT_ID = 1;
          internal const int INDEX_ID = 2;
          internal const int PARTITION_NUMBER = 3;
          internal const int DATA_COMPRESSION_DESC = 4;
          private readonly MetadataColumn[] columns = new MetadataColumn[5];

          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    return Array.AsReadOnly(this.columns);
               }
          }

          public Partitions2008()
          {
               this.columns[PARTITION_ID] = new MetadataColumn(PARTITION_ID, "partition_id", typeof(int));
               this.columns[OBJECT_ID] = new MetadataColumn(OBJECT_ID, "object_id", typeof(int));
               this.columns[INDEX_ID] = new MetadataColumn(INDEX_ID, "index_id", typeof(int));
               this.columns[PARTITION_NUMBER] = new MetadataColumn(PARTITION_NUMBER, "partition_number", typeof(int));
               this.columns[DATA_COMPRESSION_DESC] = new MetadataColumn(DATA_COMPRESSION_DESC, "data_compression_desc", typeof(string));
          }

          public static string GetQuery()
          {
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.partitions2008.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }
     }
}
