using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
     /// <summary>
     /// Describes the result columns of the permission catalog query; the index constants give column
     /// positions in the Columns array.
     /// </summary>
     public class Permissions2005
     {
          internal const string TABLE_NAME = "Permissions2005";
          internal const string FILE_NAME = "permissions2005.sql";
          internal const int STATE_DESC = 0;
          internal const int PERMISSION_NAME = 1;
          internal const int CLASS = 2;
          internal const int MAJOR_ID = 3;
          internal const int GRANTEE_PRINCIPAL_ID = 4;
          internal const int GRANTEE_NAME = 5;
          internal const int TYPE = 6;
          internal const int STATE = 7;
          internal const int MINOR_ID = 8;
          internal const int GRANTOR_PRINCIPAL_ID = 9;
          private readonly MetadataColumn[] columns = new MetadataColumn[10];

          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    return Array.AsReadOnly(this.columns);
               }
          }

          public Permissions2005()
          {
               this.columns[STATE_DESC] = new MetadataColumn(STATE_DESC, "state_desc", typeof(string));
               this.columns[PERMISSION_NAME] = new MetadataColumn(PERMISSION_NAME, "permission_name", typeof(string));
               this.columns[CLASS] = new MetadataColumn(CLASS, "class", typeof(byte));
               this.columns[MAJOR_ID] = new MetadataColumn(MAJOR_ID, "major_id", typeof(int));
               this.columns[GRANTEE_PRINCIPAL_ID] = new MetadataColumn(GRANTEE_PRINCIPAL_ID, "grantee_principal_id", typeof(int));
               this.columns[GRANTEE_NAME] = new MetadataColumn(GRANTEE_NAME, "grantee_name", typeof(string));
               this.columns[TYPE] = new MetadataColumn(TYPE, "type", typeof(string));
               this.columns[STATE] = new MetadataColumn(STATE, "state", typeof(string));
               this.columns[MINOR_ID] = new MetadataColumn(MINOR_ID, "minor_id", typeof(int));
               this.columns[GRANTOR_PRINCIPAL_ID] = new MetadataColumn(GRANTOR_PRINCIPAL_ID, "grantor_principal_id", typeof(int));
          }

          public static string GetQuery()
          {
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.permissions2005.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }
     }
}
