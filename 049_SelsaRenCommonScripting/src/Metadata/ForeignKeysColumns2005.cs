using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
     /// <summary>
     /// Describes the result columns of the foreign key column catalog query; the index constants give column
     /// positions in the Columns array.
     /// </summary>
     public class ForeignKeysColumns2005
     {
          internal const string TABLE_NAME = "ForeignKeysColumns2005";
          internal const string FILE_NAME = "foreign_keys_columns2005.sql";
          internal const int CONSTRAINT_OBJECT_ID = 0;
          internal const int CONSTRAINT_COLUMN_ID = 1;
          internal const int PARENT_OBJECT_ID = 2;
          internal const int PARENT_COLUMN_ID = 3;
          internal const int REFERENCED_OBJECT_ID = 4;
          internal const int REFERENCED_COLUMN_ID = 5;
          private readonly MetadataColumn[] columns = new MetadataColumn[6];

          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    return Array.AsReadOnly(this.columns);
               }
          }

          public ForeignKeysColumns2005()
          {
               this.columns[CONSTRAINT_OBJECT_ID] = new MetadataColumn(CONSTRAINT_OBJECT_ID, "constraint_object_id", typeof(int));
               this.columns[CONSTRAINT_COLUMN_ID] = new MetadataColumn(CONSTRAINT_COLUMN_ID, "constraint_column_id", typeof(int));
               this.columns[PARENT_OBJECT_ID] = new MetadataColumn(PARENT_OBJECT_ID, "parent_object_id", typeof(int));
               this.columns[PARENT_COLUMN_ID] = new MetadataColumn(PARENT_COLUMN_ID, "parent_column_id", typeof(int));
               this.columns[REFERENCED_OBJECT_ID] = new MetadataColumn(REFERENCED_OBJECT_ID, "referenced_object_id", typeof(int));
               this.columns[REFERENCED_COLUMN_ID] = new MetadataColumn(REFERENCED_COLUMN_ID, "referenced_column_id", typeof(int));
          }

          public static string GetQuery()
          {
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.foreign_keys_columns2005.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }
     }
}
