using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
     /// <summary>
     /// Describes the result columns of the remote service binding catalog query; the index constants give column
     /// positions in the Columns array.
     /// </summary>
     public class RemoteServiceBindings2005
     {
          internal const string TABLE_NAME = "RemoteServiceBindings2005";
          internal const string FILE_NAME = "remote_service_bindings2005.sql";
          internal const int NAME = 0;
          internal const int REMOTE_SERVICE_BINDING_ID = 1;
          internal const int PRINCIPAL_ID = 2;
          internal const int REMOTE_SERVICE_NAME = 3;
          internal const int SERVICE_CONTRACT_ID = 4;
          internal const int REMOTE_PRINCIPAL_ID = 5;
          internal const int IS_ANONYMOUS_ON = 6;
          internal const int PRINCIPAL_NAME = 7;
          internal const int USER_NAME = 8;
          private readonly MetadataColumn[] columns = new MetadataColumn[9];

          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    return Array.AsReadOnly(this.columns);
               }
          }

          public RemoteServiceBindings2005()
          {
               this.columns[NAME] = new MetadataColumn(NAME, "name", typeof(string));
               this.columns[REMOTE_SERVICE_BINDING_ID] = new MetadataColumn(REMOTE_SERVICE_BINDING_ID, "remote_service_binding_id", typeof(int));
               this.columns[PRINCIPAL_ID] = new MetadataColumn(PRINCIPAL_ID, "principal_id", typeof(int));
               this.columns[REMOTE_SERVICE_NAME] = new MetadataColumn(REMOTE_SERVICE_NAME, "remote_service_name", typeof(string));
               this.columns[SERVICE_CONTRACT_ID] = new MetadataColumn(SERVICE_CONTRACT_ID, "service_contract_id", typeof(int));
               this.columns[REMOTE_PRINCIPAL_ID] = new MetadataColumn(REMOTE_PRINCIPAL_ID, "remote_principal_id", typeof(int));
               this.columns[IS_ANONYMOUS_ON] = new MetadataColumn(IS_ANONYMOUS_ON, "is_anonymous_on", typeof(bool));
               this.columns[PRINCIPAL_NAME] = new MetadataColumn(PRINCIPAL_NAME, "principal_name", typeof(string));
               this.columns[USER_NAME] = new MetadataColumn(USER_NAME, "user_name", typeof(string));
          }

          public static string GetQuery()
          {
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.remote_service_bindings2005.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }
     }
}
