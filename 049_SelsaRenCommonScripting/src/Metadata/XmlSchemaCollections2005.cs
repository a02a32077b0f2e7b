using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
     /// <summary>
     /// Describes the result columns of the XML schema collection catalog query; the index constants give column
     /// positions in the Columns array.
     /// </summary>
     public class XmlSchemaCollections2005
     {
          internal const string TABLE_NAME = "XmlSchemaCollections2005";
          internal const string FILE_NAME = "xml_schema_collections2005.sql";
          internal const int XML_COLLECTION_ID = 0;
          internal const int NAME = 1;
          internal const int SCHEMA_ID = 2;
          internal const int PRINCIPAL_ID = 3;
          internal const int DEFINITION = 4;
          internal const int CREATE_DATE = 5;
          internal const int SCHEMA_NAME = 6;
          internal const int PRINCIPAL_NAME = 7;
          private readonly MetadataColumn[] columns = new MetadataColumn[8];

          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    return Array.AsReadOnly(this.columns);
               }
          }

          public XmlSchemaCollections2005()
          {
               this.columns[XML_COLLECTION_ID] = new MetadataColumn(XML_COLLECTION_ID, "xml_collection_id", typeof(int));
               this.columns[NAME] = new MetadataColumn(NAME, "name", typeof(string));
               this.columns[SCHEMA_ID] = new MetadataColumn(SCHEMA_ID, "schema_id", typeof(int));
               this.columns[PRINCIPAL_ID] = new MetadataColumn(PRINCIPAL_ID, "principal_id", typeof(int));
               this.columns[DEFINITION] = new MetadataColumn(DEFINITION, "definition", typeof(string));
               this.columns[CREATE_DATE] = new MetadataColumn(CREATE_DATE, "create_date", typeof(DateTime));
               this.columns[SCHEMA_NAME] = new MetadataColumn(SCHEMA_NAME, "schema_name", typeof(string));
               this.columns[PRINCIPAL_NAME] = new MetadataColumn(PRINCIPAL_NAME, "principal_name", typeof(string));
          }

          public static string GetQuery()
          {
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.xml_schema_collections2005.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }
     }
}
