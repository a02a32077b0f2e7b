using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
     /// <summary>
     /// Describes the result columns of the numbered procedure catalog query; the index constants give column
     /// positions in the Columns array.
     /// </summary>
     public class NumberedProcedures2005
     {
          internal const string TABLE_NAME = "NumberedProcedures2005";
          internal const string FILE_NAME = "numbered_procedures2005.sql";
          internal const int OBJECT_ID = 0;
          internal const int PROCEDURE_NUMBER = 1;
          internal const int DEFINITION = 2;
          private readonly MetadataColumn[] columns = new MetadataColumn[3];

          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    return Array.AsReadOnly(this.columns);
               }
          }

          public NumberedProcedures2005()
          {
               this.columns[OBJECT_ID] = new MetadataColumn(OBJECT_ID, "object_id", typeof(int));
               this.columns[PROCEDURE_NUMBER] = new MetadataColumn(PROCEDURE_NUMBER, "procedure_number", typeof(short));
               this.columns[DEFINITION] = new MetadataColumn(DEFINITION, "definition", typeof(string));
          }

          public static string GetQuery()
          {
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.numbered_procedures2005.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }
     }
}
