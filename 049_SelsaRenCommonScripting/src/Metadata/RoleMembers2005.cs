using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
     /// <summary>
     /// Describes the result columns of the role membership catalog query; the index constants give column
     /// positions in the Columns array.
     /// </summary>
     public class RoleMembers2005
     {
          internal const string TABLE_NAME = "RoleMembers2005";
          internal const string FILE_NAME = "role_members2005.sql";
          internal const int MEMBER_PRINCIPAL_ID = 0;
          internal const int ROLE_PRINCIPAL_ID = 1;
          private readonly MetadataColumn[] columns = new MetadataColumn[2];

          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    return Array.AsReadOnly(this.columns);
               }
          }

          public RoleMembers2005()
          {
               this.columns[MEMBER_PRINCIPAL_ID] = new MetadataColumn(MEMBER_PRINCIPAL_ID, "member_principal_id", typeof(int));
               this.columns[ROLE_PRINCIPAL_ID] = new MetadataColumn(ROLE_PRINCIPAL_ID, "role_principal_id", typeof(int));
          }

          public static string GetQuery()
          {
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.role_members2005.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }
     }
}
