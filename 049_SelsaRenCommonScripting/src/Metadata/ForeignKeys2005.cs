using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
     /// <summary>
     /// Describes the result columns of the foreign key catalog query; the index constants give column
     /// positions in the Columns array.
     /// </summary>
     public class ForeignKeys2005
     {
          internal const string TABLE_NAME = "ForeignKeys2005";
          internal const string FILE_NAME = "foreign_keys2005.sql";
          internal const int CONSTRAINT_ID = 0;
          internal const int CONSTRAINT_NAME = 1;
          internal const int PARENT_OBJECT_ID = 2;
          internal const int REFERENCED_OBJECT_ID = 3;
          internal const int KEY_INDEX_ID = 4;
          internal const int IS_NOT_FOR_REPLICATION = 5;
          internal const int IS_NOT_TRUSTED = 6;
          internal const int DELETE_REFERENTIAL_ACTION = 7;
          internal const int UPDATE_REFERENTIAL_ACTION = 8;
          internal const int IS_DISABLED = 9;
          internal const int IS_SYSTEM_NAMED = 10;
          private readonly MetadataColumn[] columns = new MetadataColumn[11];

          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    return Array.AsReadOnly(this.columns);
               }
          }

          public ForeignKeys2005()
          {
               this.columns[CONSTRAINT_ID] = new MetadataColumn(CONSTRAINT_ID, "constraint_id", typeof(int));
               this.columns[CONSTRAINT_NAME] = new MetadataColumn(CONSTRAINT_NAME, "constraint_name", typeof(string));
               this.columns[PARENT_OBJECT_ID] = new MetadataColumn(PARENT_OBJECT_ID, "parent_object_id", typeof(int));
               this.columns[REFERENCED_OBJECT_ID] = new MetadataColumn(REFERENCED_OBJECT_ID, "referenced_object_id", typeof(int));
               this.columns[KEY_INDEX_ID] = new MetadataColumn(KEY_INDEX_ID, "key_index_id", typeof(int));
               this.columns[IS_NOT_FOR_REPLICATION] = new MetadataColumn(IS_NOT_FOR_REPLICATION, "is_not_for_replication", typeof(bool));
               this.columns[IS_NOT_TRUSTED] = new MetadataColumn(IS_NOT_TRUSTED, "is_not_trusted", typeof(bool));
               this.columns[DELETE_REFERENTIAL_ACTION] = new MetadataColumn(DELETE_REFERENTIAL_ACTION, "delete_referential_action", typeof(byte));
               this.columns[UPDATE_REFERENTIAL_ACTION] = new MetadataColumn(UPDATE_REFERENTIAL_ACTION, "update_referential_action", typeof(byte));
               this.columns[IS_DISABLED] = new MetadataColumn(IS_DISABLED, "is_disabled", typeof(bool));
               this.columns[IS_SYSTEM_NAMED] = new MetadataColumn(IS_SYSTEM_NAMED, "is_system_named", typeof(bool));
          }

          public static string GetQuery()
          {
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.foreign_keys2005.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }
     }
}
