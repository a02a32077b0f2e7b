using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
     /// <summary>
     /// Describes the result columns of the view catalog query; the index constants give column
     /// positions in the Columns array.
     /// </summary>
     public class Views2005
     {
          internal const string TABLE_NAME = "Views2005";
          internal const string FILE_NAME = "views2005.sql";
          internal const int OBJECT_ID = 0;
          internal const int DATA_SPACE_ID = 1;
          internal const int ROW_COUNT = 2;
          private readonly MetadataColumn[] columns = new MetadataColumn[3];

          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    return Array.AsReadOnly(this.columns);
               }
          }

          public Views2005()
          {
               this.columns[OBJECT_ID] = new MetadataColumn(OBJECT_ID, "object_id", typeof(int));
               this.columns[DATA_SPACE_ID] = new MetadataColumn(DATA_SPACE_ID, "data_space_id", typeof(int));
               this.columns[ROW_COUNT] = new MetadataColumn(ROW_COUNT, "row_count", typeof(long));
          }

          public static string GetQuery()
          {
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.views2005.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }
     }
}
