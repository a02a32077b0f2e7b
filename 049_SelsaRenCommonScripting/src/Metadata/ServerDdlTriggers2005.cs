/*
 * Describes the six-column result set of the server DDL trigger query: index constants, a
 * MetadataColumn array built from them, a DataTable with matching names and types in the same
 * order, and GetQuery, which reads the SQL text from a resource embedded in the assembly holding
 * Scripting. No variant of the query filtered by id is offered here.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace SelsaRen.Common.Scripting.Metadata
{
   public class ServerDdlTriggers2005
   {
      internal const string TABLE_NAME = "ServerDdlTriggers2005";
      internal const string FILE_NAME = "server_ddl_triggers2005.sql";

      /// <summary>
      /// The constructor and CreateDataTable share these positions, so keep all three in step with
      /// the array length of 6.
      /// </summary>
      internal const int TRIGGER_ID = 0;
      internal const int IS_DISABLED = 1;
      internal const int DEFINITION = 2;
      internal const int EVENT_TYPE = 3;
      internal const int IS_FIRST = 4;
      internal const int IS_LAST = 5;

      private readonly MetadataColumn[] columns;

      public ReadOnlyCollection<MetadataColumn> Columns
      {
         get { return Array.AsReadOnly(columns); }
      }

      public ServerDdlTriggers2005()
      {
         columns = new MetadataColumn[6];
         columns[TRIGGER_ID] = new MetadataColumn(TRIGGER_ID, "trigger_id", typeof(int));
         columns[IS_DISABLED] = new MetadataColumn(IS_DISABLED, "is_disabled", typeof(bool));
         columns[DEFINITION] = new MetadataColumn(DEFINITION, "definition", typeof(string));
         columns[EVENT_TYPE] = new MetadataColumn(EVENT_TYPE, "event_type", typeof(int));
         columns[IS_FIRST] = new MetadataColumn(IS_FIRST, "is_first", typeof(bool));
         columns[IS_LAST] = new MetadataColumn(IS_LAST, "is_last", typeof(bool));
      }

      public static DataTable CreateDataTable()
      {
         // Type.GetType with these full names yields the same Type objects as typeof(int),
         // typeof(bool) and typeof(string).
         return new DataTable(TABLE_NAME) { Columns = {
                        {"trigger_id", System.Type.GetType("System.Int32")},
                        {"is_disabled", System.Type.GetType("System.Boolean")},
                        {"definition", System.Type.GetType("System.String")},
                        {"event_type", System.Type.GetType("System.Int32")},
                        {"is_first", System.Type.GetType("System.Boolean")},
                        {"is_last", System.Type.GetType("System.Boolean")}}};
      }

      public static string GetQuery()
      {
         Assembly assembly = Assembly.GetAssembly(typeof(Scripting));
         // A missing resource gives a null stream, and the StreamReader constructor then throws
         // ArgumentNullException. Closing the reader before returning also closes the stream.
         Stream stream = assembly.GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.server_ddl_triggers2005.sql");
         StreamReader reader = new StreamReader(stream);
         string query = reader.ReadToEnd();
         reader.Close();
         return query;
      }
   }
}
