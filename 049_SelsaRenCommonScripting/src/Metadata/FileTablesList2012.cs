using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
     /// <summary>
     /// Describes the result columns of the file table list catalog query; the index constants give column
     /// positions in the Columns array.
     /// </summary>
     public class FileTablesList2012
     {
          internal const string TABLE_NAME = "FileTablesList2012";
          internal const string FILE_NAME = "file_tables_list2012.sql";
          internal const int OBJECT_ID = 0;
          private readonly MetadataColumn[] columns = new MetadataColumn[1];

          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    return Array.AsReadOnly(this.columns);
               }
          }

          public FileTablesList2012()
          {
               this.columns[OBJECT_ID] = new MetadataColumn(OBJECT_ID, "object_id", typeof(int));
          }

          public static string GetQuery()
          {
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2012.file_tables_list2012.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }
     }
}
