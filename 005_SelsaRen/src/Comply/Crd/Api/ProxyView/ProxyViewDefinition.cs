namespace SelsaRen.Comply.Crd.Api.ProxyView
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Proxy view definition for event data sources
    /// </summary>
    public class ProxyViewDefinition
    {
        /// <summary>
        /// The schema is filled into {0}, the view name into {1} and the unioned selects into {2};
        /// for example "SelsaRen", "EventProxyView" and two selects give a view over both sources.
        /// </summary>
        public const string CREATE_VIEW_COMMAND = "CREATE VIEW {0}.{1}\r\nAS\r\n{2}";
        /// <summary>
        /// The view is dropped only when INFORMATION_SCHEMA lists it under that schema and name, so
        /// dropping a view that does not exist is not an error.
        /// </summary>
        public const string DROP_VIEW_COMMAND = "IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.VIEWS WHERE table_name = '{1}' and table_schema = '{0}')\r\nDROP VIEW {0}.{1}";
        public const string SELECT_COMMAND = "SELECT {0} FROM {1}";

        /// <summary>
        /// The view name to append in the resulting proxy view
        /// </summary>
        public string SourceName { get; set; }

        /// <summary>
        /// The name for the proxy view
        /// </summary>
        public string TargetName { get; set; }
        
        /// <summary>
        /// Contains a list of columns for specific data source that are included in the proxy view
        /// </summary>
        public List<string> Columns { get; set; }

        /// <summary>
        /// UNION or UNION ALL
        /// </summary>
        public bool IsUnionAll { get; set; }       

        /// <summary>
        /// Initializes new instance of the proxy view
        /// </summary>
        public ProxyViewDefinition()
        {
            // UNION is the default, so rows repeated across sources are removed unless a
            // definition sets IsUnionAll.
            IsUnionAll = false;           
        }

        /// <summary>
        /// Generates the create view command for specific data source
        /// </summary>
        /// <param name="sources">Data source definition list</param>
        /// <returns>Create view command</returns>
        public string GetCreateViewCommand(List<SourceDefinition> sources)
        {
            // Builds one SELECT per source over the same column list, joined by UNION or UNION
            // ALL. Every source must expose these columns in this order, and an empty source list
            // leaves the view with no body.
            return CREATE_VIEW_COMMAND.With("SelsaRen", TargetName, String.Join(IsUnionAll ? "\nUNION ALL\n" : "\nUNION\n", sources.Select(s => GetSelectCommand(s.GetFullyQualifiedSourceName(SourceName)))));
        }

        /// <summary>
        /// Generates drop view command for specific data source
        /// </summary>
        /// <returns>Drop view command</returns>
        public string GetDropViewCommand()
        {
            // Both the existence check and the drop use the fixed "SelsaRen" schema and
            // TargetName.
            return DROP_VIEW_COMMAND.With("SelsaRen", TargetName);
        }

        /// <summary>
        /// Generates the select command for specific data source
        /// </summary>
        /// <param name="fullSourceName">Fully qualified source name</param>
        /// <returns>Select command to run on the source server</returns>
        public string GetSelectCommand(string fullSourceName)
        {
            // Column names are joined in list order and inserted into the SQL as written, with no
            // quoting; for example Id and Name give "SELECT Id\n,Name FROM src".
            return SELECT_COMMAND.With(String.Join("\n,", Columns), fullSourceName);
        }

        /// <summary>
        /// List of all proxy view definitions
        /// </summary>
        public static List<ProxyViewDefinition> List = new List<ProxyViewDefinition>()
            {
                new ProxyViewDefinition()
                    {
                        // The event and before/after views use UNION ALL, so every row from every
                        // source is kept, including duplicates.
                        SourceName = "EventView",
                        TargetName = "EventProxyView",
                        Columns = new List<string>()
                                            {                                                                                                                                                                                        
                                                "Id",
                                                "ServerName",
                                                "StartTime",
                                                "RowVersion",
                                                "Duration",
                                                "ApplicationName",
                                                "ClientHostName",
                                                "LoginName",
                                                "DatabaseName",                                                
                                                "DatabaseId",                                                
                                                "Success",
                                                "ObjectId",                                                
                                                "SchemaName",
                                                "ObjectName",
                                                "TransactionId",
                                                "TextData",
                                                "Operation",
                                                "AccessedObjectsList",
                                                "Error",
                                                "EventSource",
                                                "EventTypeId"
                                            },
                        IsUnionAll = true         

                },
                new ProxyViewDefinition()
                    {
                        SourceName = "BeforeAfterChangeView",
                        TargetName = "BeforeAfterChangeProxyView",
                        Columns = new List<string>()
                                            {                                                                                                                                                                                        
                                                "Id",
                                                "BeforeAfterEventId",
                                                "RowId",                                                
                                                "ColumnName",
                                                "BeforeValue",
                                                "AfterValue",
                                            },
                        IsUnionAll = true         
                },
                new ProxyViewDefinition()
                    {
                        SourceName = "BeforeAfterChangeMatrixView",
                        TargetName = "BeforeAfterChangeMatrixProxyView",
                        Columns = new List<string>()
                                            {                                                                                                                                                                                        
                                                "Id",
                                                "BeforeAfterEventId",
                                                "RowId",                                                
                                                "RowType",
                                                "ColumnName",
                                                "Value"
                                            },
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
        /// A lookup view selects one column named after the lookup from a source object of the same
        /// name. It keeps the UNION default, so a name found in several sources appears once; for
        /// example "LoginName" gives LoginNameProxyView.
        /// </summary>
        private static ProxyViewDefinition CreateLookupProxyView(string lookupName)
        {
            return new ProxyViewDefinition()
                {
                    SourceName = lookupName,
                    TargetName = "{0}ProxyView".With(lookupName),
                    Columns = new List<string>() 
                        {
                            lookupName
                        }
                };
        }
    }
}
