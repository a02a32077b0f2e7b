using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
     /// <summary>
     /// Describes the result columns of the service queue catalog query; the index constants give column
     /// positions in the Columns array.
     /// </summary>
     public class Queues2012
     {
          internal const string TABLE_NAME = "Queues2012";
          internal const string FILE_NAME = "queues2012.sql";
          internal const int OBJECT_ID = 0;
          internal const int NAME = 1;
          internal const int SCHEMA_ID = 2;
          internal const int PRINCIPAL_ID = 3;
          internal const int MAX_READERS = 4;
          internal const int ACTIVATION_PROCEDURE = 5;
          internal const int EXECUTE_AS_PRINCIPAL_ID = 6;
          internal const int IS_ACTIVATION_ENABLED = 7;
          internal const int IS_RECEIVE_ENABLED = 8;
          internal const int IS_ENQUEUE_ENABLED = 9;
          internal const int IS_RETENTION_ENABLED = 10;
          internal const int CREATE_DATE = 11;
          internal const int DATA_SPACE_ID = 12;
          internal const int IS_SYSTEM_OBJECT = 13;
          internal const int IS_POISON_MESSAGE_HANDLING_ENABLED = 14;
          internal const int SCHEMA_NAME = 15;
          internal const int PRINCIPAL_NAME = 16;
          internal const int EXECUTE_AS_PRINCIPAL_NAME = 17;
          internal const int DATA_SPACE_NAME = 18;
          private readonly MetadataColumn[] columns = new MetadataColumn[19];

          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    return Array.AsReadOnly(this.columns);
               }
          }

          public Queues2012()
          {
               this.columns[OBJECT_ID] = new MetadataColumn(OBJECT_ID, "object_id", typeof(int));
               this.columns[NAME] = new MetadataColumn(NAME, "name", typeof(string));
               this.columns[SCHEMA_ID] = new MetadataColumn(SCHEMA_ID, "schema_id", typeof(int));
               this.columns[PRINCIPAL_ID] = new MetadataColumn(PRINCIPAL_ID, "principal_id", typeof(int));
               this.columns[MAX_READERS] = new MetadataColumn(MAX_READERS, "max_readers", typeof(short));
               this.columns[ACTIVATION_PROCEDURE] = new MetadataColumn(ACTIVATION_PROCEDURE, "activation_procedure", typeof(string));
               this.columns[EXECUTE_AS_PRINCIPAL_ID] = new MetadataColumn(EXECUTE_AS_PRINCIPAL_ID, "execute_as_principal_id", typeof(int));
               this.columns[IS_ACTIVATION_ENABLED] = new MetadataColumn(IS_ACTIVATION_ENABLED, "is_activation_enabled", typeof(bool));
               this.columns[IS_RECEIVE_ENABLED] = new MetadataColumn(IS_RECEIVE_ENABLED, "is_receive_enabled", typeof(bool));
               this.columns[IS_ENQUEUE_ENABLED] = new MetadataColumn(IS_ENQUEUE_ENABLED, "is_enqueue_enabled", typeof(bool));
               this.columns[IS_RETENTION_ENABLED] = new MetadataColumn(IS_RETENTION_ENABLED, "is_retention_enabled", typeof(bool));
               this.columns[CREATE_DATE] = new MetadataColumn(CREATE_DATE, "create_date", typeof(DateTime));
               this.columns[DATA_SPACE_ID] = new MetadataColumn(DATA_SPACE_ID, "data_space_id", typeof(int));
               this.columns[IS_SYSTEM_OBJECT] = new MetadataColumn(IS_SYSTEM_OBJECT, "is_system_object", typeof(bool));
               this.columns[IS_POISON_MESSAGE_HANDLING_ENABLED] = new MetadataColumn(IS_POISON_MESSAGE_HANDLING_ENABLED, "is_poison_message_handling_enabled", typeof(bool));
               this.columns[SCHEMA_NAME] = new MetadataColumn(SCHEMA_NAME, "schema_name", typeof(string));
               this.columns[PRINCIPAL_NAME] = new MetadataColumn(PRINCIPAL_NAME, "principal_name", typeof(string));
               this.columns[EXECUTE_AS_PRINCIPAL_NAME] = new MetadataColumn(EXECUTE_AS_PRINCIPAL_NAME, "execute_as_principal_name", typeof(string));
               this.columns[DATA_SPACE_NAME] = new MetadataColumn(DATA_SPACE_NAME, "data_space_name", typeof(string));
          }

          public static string GetQuery()
          {
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2012.queues2012.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }
     }
}
