using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
     /// <summary>
     /// Describes the result columns of the service broker route catalog query; the index constants give column
     /// positions in the Columns array.
     /// </summary>
     public class Routes2005
     {
          internal const string TABLE_NAME = "Routes2005";
          internal const string FILE_NAME = "routes2005.sql";
          internal const int ROUTE_ID = 0;
          internal const int NAME = 1;
          internal const int PRINCIPAL_ID = 2;
          internal const int REMOTE_SERVICE_NAME = 3;
          internal const int BROKER_INSTANCE = 4;
          internal const int LIFETIME = 5;
          internal const int ADDRESS = 6;
          internal const int MIRROR_ADDRESS = 7;
          internal const int PRINCIPAL_NAME = 8;
          private readonly MetadataColumn[] columns = new MetadataColumn[9];

          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    return Array.AsReadOnly(this.columns);
               }
          }

          public Routes2005()
          {
               this.columns[ROUTE_ID] = new MetadataColumn(ROUTE_ID, "route_id", typeof(int));
               this.columns[NAME] = new MetadataColumn(NAME, "name", typeof(string));
               this.columns[PRINCIPAL_ID] = new MetadataColumn(PRINCIPAL_ID, "principal_id", typeof(int));
               this.columns[REMOTE_SERVICE_NAME] = new MetadataColumn(REMOTE_SERVICE_NAME, "remote_service_name", typeof(string));
               this.columns[BROKER_INSTANCE] = new MetadataColumn(BROKER_INSTANCE, "broker_instance", typeof(string));
               this.columns[LIFETIME] = new MetadataColumn(LIFETIME, "lifetime", typeof(DateTime));
               this.columns[ADDRESS] = new MetadataColumn(ADDRESS, "address", typeof(string));
               this.columns[MIRROR_ADDRESS] = new MetadataColumn(MIRROR_ADDRESS, "mirror_address", typeof(string));
               this.columns[PRINCIPAL_NAME] = new MetadataColumn(PRINCIPAL_NAME, "principal_name", typeof(string));
          }

          public static string GetQuery()
          {
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.routes2005.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }
     }
}
