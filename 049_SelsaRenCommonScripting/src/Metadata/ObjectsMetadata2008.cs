using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
     /// <summary>
     /// Describes the result columns of the object metadata catalog query; the index constants give column
     /// positions in the Columns array.
     /// </summary>
     public class ObjectsMetadata2008
     {
          internal const string TABLE_NAME = "ObjectsMetadata2008";
          internal const string FILE_NAME = "objects_metadata2008.sql";
          internal const int ID_OF_OBJECT = 0;
          internal const int IS_ANSI_NULLS_ON = 1;
          internal const int IS_QUOTED_IDENTIFIERS_ON = 2;
          internal const int IS_PUBLISHED = 3;
          internal const int IS_SCHEMA_PUBLISHED = 4;
          internal const int PRINCIPAL_ID = 5;
          internal const int CREATE_DATE = 6;
          internal const int PARENT_ID = 7;
          internal const int IS_TRIGGER_DISABLED = 8;
          internal const int PARENT_NAME = 9;
          internal const int PRINCIPAL_NAME = 10;
          private readonly MetadataColumn[] columns = new MetadataColumn[11];

          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    return Array.AsReadOnly(this.columns);
               }
          }

          public ObjectsMetadata2008()
          {
               this.columns[ID_OF_OBJECT] = new MetadataColumn(ID_OF_OBJECT, "id_of_object", typeof(int));
               this.columns[IS_ANSI_NULLS_ON] = new MetadataColumn(IS_ANSI_NULLS_ON, "is_ansi_nulls_on", typeof(int));
               this.columns[IS_QUOTED_IDENTIFIERS_ON] = new MetadataColumn(IS_QUOTED_IDENTIFIERS_ON, "is_quoted_identifiers_on", typeof(int));
               this.columns[IS_PUBLISHED] = new MetadataColumn(IS_PUBLISHED, "is_published", typeof(bool));
               this.columns[IS_SCHEMA_PUBLISHED] = new MetadataColumn(IS_SCHEMA_PUBLISHED, "is_schema_published", typeof(bool));
               this.columns[PRINCIPAL_ID] = new MetadataColumn(PRINCIPAL_ID, "principal_id", typeof(int));
               this.columns[CREATE_DATE] = new MetadataColumn(CREATE_DATE, "create_date", typeof(DateTime));
               this.columns[PARENT_ID] = new MetadataColumn(PARENT_ID, "parent_id", typeof(int));
               this.columns[IS_TRIGGER_DISABLED] = new MetadataColumn(IS_TRIGGER_DISABLED, "is_trigger_disabled", typeof(int));
               this.columns[PARENT_NAME] = new MetadataColumn(PARENT_NAME, "parent_name", typeof(string));
               this.columns[PRINCIPAL_NAME] = new MetadataColumn(PRINCIPAL_NAME, "principal_name", typeof(string));
          }

          public static string GetQuery()
          {
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.objects_metadata2008.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }
     }
}
