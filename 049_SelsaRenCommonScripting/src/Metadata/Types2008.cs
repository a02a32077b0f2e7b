using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
     /// <summary>
     /// Describes the result columns of the type catalog query; the index constants give column
     /// positions in the Columns list. Types2014 appends its own column.
     /// </summary>
     public class Types2008
     {
          internal const string TABLE_NAME = "Types2008";
          internal const string FILE_NAME = "types2008.sql";
          public const int TYPE_ID = 0;
          public const int TYPE_NAME = 1;
          public const int IS_USER_DEFINED = 2;
          public const int PRECISION = 3;
          public const int SCALE = 4;
          public const int IS_NULLABLE = 5;
          public const int NATIVE_TYPE_ID = 6;
          public const int NATIVE_TYPE_NAME = 7;
          public const int BOUND_DEFAULT_ID = 8;
          public const int BOUND_DEFAULT_NAME = 9;
          public const int BOUND_DEFAULT_OWNER_NAME = 10;
          public const int BOUND_RULE_ID = 11;
          public const int BOUND_RULE_NAME = 12;
          public const int BOUND_RULE_OWNER_NAME = 13;
          public const int MAX_LENGTH = 14;
          public const int COLLATION_NAME = 15;
          public const int IS_ASSEMBLY_TYPE = 16;
          public const int ASSEMBLY_CLASS = 17;
          public const int ASSEMBLY_ID = 18;
          public const int SCHEMA_ID = 19;
          public const int PRINCIPAL_ID = 20;
          public const int ASSEMBLY_NAME = 21;
          public const int IS_TABLE_TYPE = 22;
          public const int TYPE_OBJECT_ID = 23;
          public const int SCHEMA_NAME = 24;
          public const int PRINCIPAL_NAME = 25;
          protected readonly List<MetadataColumn> columns = new List<MetadataColumn>();

          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    return this.columns.AsReadOnly();
               }
          }

          public Types2008()
          {
               this.columns.Add(new MetadataColumn(TYPE_ID, "type_id", typeof(int)));
               this.columns.Add(new MetadataColumn(TYPE_NAME, "type_name", typeof(string)));
               this.columns.Add(new MetadataColumn(IS_USER_DEFINED, "is_user_defined", typeof(bool)));
               this.columns.Add(new MetadataColumn(PRECISION, "precision", typeof(byte)));
               this.columns.Add(new MetadataColumn(SCALE, "scale", typeof(byte)));
               this.columns.Add(new MetadataColumn(IS_NULLABLE, "is_nullable", typeof(bool)));
               this.columns.Add(new MetadataColumn(NATIVE_TYPE_ID, "native_type_id", typeof(byte)));
               this.columns.Add(new MetadataColumn(NATIVE_TYPE_NAME, "native_type_name", typeof(string)));
               this.columns.Add(new MetadataColumn(BOUND_DEFAULT_ID, "bound_default_id", typeof(int)));
               this.columns.Add(new MetadataColumn(BOUND_DEFAULT_NAME, "bound_default_name", typeof(string)));
               this.columns.Add(new MetadataColumn(BOUND_DEFAULT_OWNER_NAME, "bound_default_owner_name", typeof(string)));
               this.columns.Add(new MetadataColumn(BOUND_RULE_ID, "bound_rule_id", typeof(int)));
               this.columns.Add(new MetadataColumn(BOUND_RULE_NAME, "bound_rule_name", typeof(string)));
               this.columns.Add(new MetadataColumn(BOUND_RULE_OWNER_NAME, "bound_rule_owner_name", typeof(string)));
               this.columns.Add(new MetadataColumn(MAX_LENGTH, "max_length", typeof(short)));
               this.columns.Add(new MetadataColumn(COLLATION_NAME, "collation_name", typeof(string)));
               this.columns.Add(new MetadataColumn(IS_ASSEMBLY_TYPE, "is_assembly_type", typeof(bool)));
               this.columns.Add(new MetadataColumn(ASSEMBLY_CLASS, "assembly_class", typeof(string)));
               this.columns.Add(new MetadataColumn(ASSEMBLY_ID, "assembly_id", typeof(int)));
               this.columns.Add(new MetadataColumn(SCHEMA_ID, "schema_id", typeof(int)));
               this.columns.Add(new MetadataColumn(PRINCIPAL_ID, "principal_id", typeof(int)));
               this.columns.Add(new MetadataColumn(ASSEMBLY_NAME, "assembly_name", typeof(string)));
               this.columns.Add(new MetadataColumn(IS_TABLE_TYPE, "is_table_type", typeof(bool)));
               this.columns.Add(new MetadataColumn(TYPE_OBJECT_ID, "type_object_id", typeof(int)));
               this.columns.Add(new MetadataColumn(SCHEMA_NAME, "schema_name", typeof(string)));
               this.columns.Add(new MetadataColumn(PRINCIPAL_NAME, "principal_name", typeof(string)));
          }

          public static string GetQuery()
          {
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.types2008.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }
     }
}
