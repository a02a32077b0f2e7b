using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
     /// <summary>
     /// Describes the result columns of the partition function catalog query; the index constants give column
     /// positions in the Columns array.
     /// </summary>
     public class PartitionFunctions2005
     {
          internal const string TABLE_NAME = "PartitionFunctions2005";
          internal const string FILE_NAME = "partition_functions2005.sql";
          internal const int FUNCTION_ID = 0;
          internal const int FUNCTION_NAME = 1;
          internal const int FUNCTION_TYPE = 2;
          internal const int FANOUT = 3;
          internal const int BOUNDARY_VALUE_ON_RIGHT = 4;
          internal const int PARAMETER_ID = 5;
          internal const int SYSTEM_TYPE_ID = 6;
          internal const int SYSTEM_TYPE_NAME = 7;
          internal const int MAX_LENGTH = 8;
          internal const int PRECISION = 9;
          internal const int SCALE = 10;
          internal const int COLLATION_NAME = 11;
          internal const int CREATE_DATE = 12;
          private readonly MetadataColumn[] columns = new MetadataColumn[13];

          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    return Array.AsReadOnly(this.columns);
               }
          }

          public PartitionFunctions2005()
          {
               this.columns[FUNCTION_ID] = new MetadataColumn(FUNCTION_ID, "function_id", typeof(int));
               this.columns[FUNCTION_NAME] = new MetadataColumn(FUNCTION_NAME, "function_name", typeof(string));
               this.columns[FUNCTION_TYPE] = new MetadataColumn(FUNCTION_TYPE, "function_type", typeof(string));
               this.columns[FANOUT] = new MetadataColumn(FANOUT, "fanout", typeof(int));
               this.columns[BOUNDARY_VALUE_ON_RIGHT] = new MetadataColumn(BOUNDARY_VALUE_ON_RIGHT, "boundary_value_on_right", typeof(bool));
               this.columns[PARAMETER_ID] = new MetadataColumn(PARAMETER_ID, "parameter_id", typeof(int));
               this.columns[SYSTEM_TYPE_ID] = new MetadataColumn(SYSTEM_TYPE_ID, "system_type_id", typeof(byte));
               this.columns[SYSTEM_TYPE_NAME] = new MetadataColumn(SYSTEM_TYPE_NAME, "system_type_name", typeof(string));
               this.columns[MAX_LENGTH] = new MetadataColumn(MAX_LENGTH, "max_length", typeof(short));
               this.columns[PRECISION] = new MetadataColumn(PRECISION, "precision", typeof(byte));
               this.columns[SCALE] = new MetadataColumn(SCALE, "scale", typeof(byte));
               this.columns[COLLATION_NAME] = new MetadataColumn(COLLATION_NAME, "collation_name", typeof(string));
               this.columns[CREATE_DATE] = new MetadataColumn(CREATE_DATE, "create_date", typeof(DateTime));
          }

          public static string GetQuery()
          {
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.partition_functions2005.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }
     }
}
