using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
     /// <summary>
     /// Describes the result columns of the partition function boundary value catalog query; the index constants give column
     /// positions in the Columns array.
     /// </summary>
     public class PartitionFunctionsValues2005
     {
          internal const string TABLE_NAME = "PartitionFunctionsValues2005";
          internal const string FILE_NAME = "partition_functions_values2005.sql";
          internal const int FUNCTION_ID = 0;
          internal const int BOUNDARY_ID = 1;
          internal const int PARAMETER_ID = 2;
          internal const int VALUE = 3;
          private readonly MetadataColumn[] columns = new MetadataColumn[4];

          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    return Array.AsReadOnly(this.columns);
               }
          }

          public PartitionFunctionsValues2005()
          {
               this.columns[FUNCTION_ID] = new MetadataColumn(FUNCTION_ID, "function_id", typeof(int));
               this.columns[BOUNDARY_ID] = new MetadataColumn(BOUNDARY_ID, "boundary_id", typeof(int));
               this.columns[PARAMETER_ID] = new MetadataColumn(PARAMETER_ID, "parameter_id", typeof(int));
               this.columns[VALUE] = new MetadataColumn(VALUE, "value", typeof(object));
          }

          public static string GetQuery()
          {
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.partition_functions_values2005.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }
     }
}
