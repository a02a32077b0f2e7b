using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
     /// <summary>
     /// Describes the result columns of the parameter catalog query; the index constants give column
     /// positions in the Columns array.
     /// </summary>
     public class Parameters2008
     {
          internal const string TABLE_NAME = "Parameters2008";
          internal const string FILE_NAME = "parameters2008.sql";
          internal const int OBJECT_ID = 0;
          internal const int PARAMETER_ID = 1;
          internal const int PARAMETER_NAME = 2;
          internal const int SYSTEM_TYPE_ID = 3;
          internal const int PRECISION = 4;
          internal const int SCALE = 5;
          internal const int USER_TYPE_ID = 6;
          internal const int MAX_LENGTH = 7;
          internal const int IS_XML_DOCUMENT = 8;
          internal const int XML_COLLECTION_ID = 9;
          internal const int IS_OUTPUT = 10;
          internal const int IS_READONLY = 11;
          internal const int NATIVE_TYPE_NAME = 12;
          internal const int TYPE_SCHEMA_NAME = 13;
          internal const int TYPE_NAME = 14;
          private readonly MetadataColumn[] columns = new MetadataColumn[15];

          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    return Array.AsReadOnly(this.columns);
               }
          }

          public Parameters2008()
          {
               this.columns[OBJECT_ID] = new MetadataColumn(OBJECT_ID, "object_id", typeof(int));
               this.columns[PARAMETER_ID] = new MetadataColumn(PARAMETER_ID, "parameter_id", typeof(int));
               this.columns[PARAMETER_NAME] = new MetadataColumn(PARAMETER_NAME, "parameter_name", typeof(string));
               this.columns[SYSTEM_TYPE_ID] = new MetadataColumn(SYSTEM_TYPE_ID, "system_type_id", typeof(byte));
               this.columns[PRECISION] = new MetadataColumn(PRECISION, "precision", typeof(byte));
               this.columns[SCALE] = new MetadataColumn(SCALE, "scale", typeof(byte));
               this.columns[USER_TYPE_ID] = new MetadataColumn(USER_TYPE_ID, "user_type_id", typeof(int));
               this.columns[MAX_LENGTH] = new MetadataColumn(MAX_LENGTH, "max_length", typeof(short));
               this.columns[IS_XML_DOCUMENT] = new MetadataColumn(IS_XML_DOCUMENT, "is_xml_document", typeof(bool));
               this.columns[XML_COLLECTION_ID] = new MetadataColumn(XML_COLLECTION_ID, "xml_collection_id", typeof(int));
               this.columns[IS_OUTPUT] = new MetadataColumn(IS_OUTPUT, "is_output", typeof(bool));
               this.columns[IS_READONLY] = new MetadataColumn(IS_READONLY, "is_readonly", typeof(bool));
               this.columns[NATIVE_TYPE_NAME] = new MetadataColumn(NATIVE_TYPE_NAME, "native_type_name", typeof(string));
               this.columns[TYPE_SCHEMA_NAME] = new MetadataColumn(TYPE_SCHEMA_NAME, "type_schema_name", typeof(string));
               this.columns[TYPE_NAME] = new MetadataColumn(TYPE_NAME, "type_name", typeof(string));
          }

          public static string GetQuery()
          {
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.parameters2008.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }
     }
}
