/*
 * Describes the six-column result of an embedded subobject query in two parallel shapes: a list of
 * MetadataColumn entries and an empty DataTable with the same schema. It also supplies the query
 * text itself. The SQL is read from an assembly resource on each call, and GetQueryById appends a
 * parent_obj filter to that text.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
     public class Subobjects2005
     {
          internal const string TABLE_NAME = "Subobjects2000";
          internal const string FILE_NAME = "subobjects2000.sql";
          /// <summary>
          /// Each index constant names a position shared by the columns array and by the column
          /// order in CreateDataTable, so all three must change together.
          /// </summary>
          internal const int SUBOBJECT_ID = 0;
          internal const int SUBOBJECT_NAME = 1;
          internal const int SUBOBJECT_TYPE = 2;
          internal const int PARENT_ID = 3;
          internal const int PARENT_NAME = 4;
          internal const int PARENT_SCHEMA_NAME = 5;

          private readonly MetadataColumn[] columns = new MetadataColumn[6];

          public ReadOnlyCollection<MetadataColumn> Columns
          {
               get
               {
                    return Array.AsReadOnly(this.columns);
               }
          }

          /// <summary>
          /// Fills every slot of the six-element array, and the first constructor argument repeats
          /// the slot index, so columns[N] always carries index N.
          /// </summary>
          public Subobjects2005() 
          {
               this.columns[0] = new MetadataColumn(0, "subobject_id", typeof(System.Int32));
               this.columns[1] = new MetadataColumn(1, "subobject_name", typeof(System.String));
               this.columns[2] = new MetadataColumn(2, "subobject_type", typeof(System.String));
               this.columns[3] = new MetadataColumn(3, "parent_id", typeof(System.Int32));
               this.columns[4] = new MetadataColumn(4, "parent_name", typeof(string));
               this.columns[5] = new MetadataColumn(5, "parent_schema_name", typeof(string));
          }

          public static DataTable CreateDataTable()
          {
               // Column names and types here mirror the constructor entries in the same order, so
               // position N in a row lines up with Columns[N].
               return new DataTable(Subobjects2005.TABLE_NAME) { Columns = { { "subobject_id", Type.GetType("System.Int32") }, { "subobject_name", Type.GetType("System.String") }, { "subobject_type", Type.GetType("System.String") }, { "parent_id", Type.GetType("System.Int32") }, {"parent_name", typeof(string)}, {"parent_schema_name", typeof(string)} } };
          }

          public static string GetQuery()
          {
               StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.subobjects2005.sql"));
               string result = streamReader.ReadToEnd();
               streamReader.Close();
               return result;
          }


          internal static string GetQueryById(int id)
          {
               // The integer goes straight into the SQL after a line break, so id 42 makes the
               // text end "\r\nAND parent_obj=42"; invariant formatting writes a negative id with
               // a plain minus sign whatever the current culture.
               return string.Format(CultureInfo.InvariantCulture, "{0}\r\nAND parent_obj={1}", Subobjects2005.GetQuery(), id);
          }

     }
} 
