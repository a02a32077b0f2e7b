/*
 * Describes proxy views in the SelsaRen schema, each combining a same-named object from several
 * databases into one view, and renders the SQL to drop and create them. A static list holds three
 * event views merged with UNION ALL and eight single-column lookup views merged with UNION, which
 * removes duplicate values. GetCreateViewCommand builds one SELECT per source and joins them under
 * a single CREATE VIEW.
 */
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Audit.Crd.Api.ProxyView
{
    public class ProxyViewDefinition
    {
        public const string CREATE_VIEW_COMMAND = "CREATE VIEW {0}.{1}\r\nAS\r\n{2}";

        /// <summary>
        /// Placeholder {0} is the schema and {1} the view name; the existence check lets the drop
        /// run even when the view was never created.
        /// </summary>
        public const string DROP_VIEW_COMMAND = "IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.VIEWS WHERE table_name = '{1}' and table_schema = '{0}')\r\nDROP VIEW {0}.{1}";

        public const string SELECT_COMMAND = @"SELECT {0} FROM {1}";

        public static List<ProxyViewDefinition> List = new List<ProxyViewDefinition>() 
        {
            new ProxyViewDefinition() 
            { 
                SourceName = "EventView", 
                TargetName = "EventProxyView", 
                Columns = new List<string>() { "Id", "ServerName", "StartTime", "RowVersion", "Duration", "ApplicationName", "ClientHostName", "LoginName", "DatabaseName", "DatabaseId", "Success", "ObjectId", "SchemaName", "ObjectName", "TransactionId", "TextData", "Operation", "AccessedObjectsList", "Error", "EventSource", "EventTypeId" }, 
                IsUnionAll = true 
            },

            new ProxyViewDefinition() 
            { 
                SourceName = "BeforeAfterChangeView", 
                TargetName = "BeforeAfterChangeProxyView", 
                Columns = new List<string>() { "Id", "BeforeAfterEventId", "RowId", "ColumnName", "BeforeValue", "AfterValue" }, 
                IsUnionAll = true 
            },

            new ProxyViewDefinition() 
            { 
                SourceName = "BeforeAfterChangeMatrixView", 
                TargetName = "BeforeAfterChangeMatrixProxyView", 
                Columns = new List<string>() { "Id", "BeforeAfterEventId", "RowId", "RowType", "ColumnName", "Value" }, 
                IsUnionAll = true 
            },

            CreateLookupProxyView("ApplicationName"),
            CreateLookupProxyView("ClientHostName"),
            CreateLookupProxyView("ColumnName"),
            CreateLookupProxyView("DatabaseName"),
            CreateLookupProxyView("LoginName"),
            CreateLookupProxyView("ObjectName"),
            CreateLookupProxyView("SchemaName"),
            CreateLookupProxyView("ServerName"),
        };

        /// <summary>
        /// Lookup views take the source name as their only column and keep the constructor's UNION
        /// default, so ServerName becomes ServerNameProxyView selecting ServerName.
        /// </summary>
        private static ProxyViewDefinition CreateLookupProxyView(string lookupName)
        {
            return new ProxyViewDefinition()
            {
                SourceName = lookupName,
                TargetName = string.Format("{0}ProxyView", lookupName),
                Columns = new List<string>() { lookupName }
            };
        }

        public ProxyViewDefinition()
        {
            IsUnionAll = false;
        }

        public List<string> Columns { get; set; }

        public bool IsUnionAll { get; set; }

        public string SourceName { get; set; }

        public string TargetName { get; set; }

        /// <summary>
        /// Each source qualifies SourceName in its own way. With two sources, ServerNameProxyView
        /// becomes CREATE VIEW SelsaRen.ServerNameProxyView AS SELECT ServerName FROM
        /// SelsaRen.ServerName UNION SELECT ServerName FROM [Db].SelsaRen.ServerName.
        /// </summary>
        public string GetCreateViewCommand(List<SourceDefinition> sources)
        {
            return string.Format(CREATE_VIEW_COMMAND, "SelsaRen", TargetName,
                string.Join(IsUnionAll ? "\nUNION ALL\n" : "\nUNION\n", sources.Select((s) => GetSelectCommand(s.GetFullyQualifiedSourceName(SourceName)))));
        }

        public string GetDropViewCommand()
        {
            return string.Format(DROP_VIEW_COMMAND, "SelsaRen", TargetName);
        }

        /// <summary>
        /// Columns are joined by a newline and comma, so the SELECT list keeps the order given in
        /// Columns.
        /// </summary>
        public string GetSelectCommand(string fullSourceName)
        {
            return string.Format(SELECT_COMMAND, string.Join("\n,", Columns), fullSourceName);   
        }
    }
}
