using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
     /// <summary>
     /// Describes the result columns of the partition scheme destination catalog query; the index constants give column
     /// positions in the Columns array.
     /// </summary>
     public class PartitionSchemas2005
     {
          internal const string TABLE_NAME = "PartitionSchemas2005";
          internal const string FILE_NAME = "partition_schemas2005.sql";
          internal const int DATA_SPACE_ID = 0;
          internal const int FUNCTION_ID = 1;
          internal const int DESTINATION_ID = 2;
          internal const int FILEGROUP_ID = 3;
          internal const int FUNCTION_NAME = 4;
          internal const int FILEGROUP_NAME = 5;
          internal const int FANOUT = 6;
          private readonly MetadataColumn[] columns = new MetadataColumn[7];

          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    return Array.AsReadOnly(this.columns);
               }
          }

          public PartitionSchemas2005()
          {
               this.columns[DATA_SPACE_ID] = new MetadataColumn(DATA_SPACE_ID, "data_space_id", typeof(int));
               this.columns[FUNCTION_ID] = new MetadataColumn(FUNCTION_ID, "function_id", typeof(int));
               this.columns[DESTINATION_ID] = new MetadataColumn(DESTINATION_ID, "destination_id", typeof(int));
               this.columns[FILEGROUP_ID] = new MetadataColumn(FILEGROUP_ID, "filegroup_id", typeof(int));
               this.columns[FUNCTION_NAME] = new MetadataColumn(FUNCTION_NAME, "function_name", typeof(string));
               this.columns[FILEGROUP_NAME] = new MetadataColumn(FILEGROUP_NAME, "filegroup_name", typeof(string));
               this.columns[FANOUT] = new MetadataColumn(FANOUT, "fanout", typeof(int));
          }

          public static string GetQuery()
          {
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.partition_schemas2005.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }
     }
}
