/*
 * Serves the cached values of one autocomplete report column as a JavaScript snippet. The static
 * constructor runs once: it opens a connection and transaction on the active data source,
 * initializes the shared Lookups instance and calls LoadAll on the cache of every autocomplete
 * column. Each request reads the ColumnType query value and rejects it if it is blank or not
 * marked autocomplete. It then maps the type to its cache and writes a script that assigns the
 * values, as an array of quoted strings, to window.Lookups.<type>.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Reports;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Types;

namespace SelsaRen.Comply.WebForms.Reports
{
    public class LookupsSource : IHttpHandler
    {
        private static ComplyDbManager s_manager;
        private static Lookups s_lookupsManager;

        /// <summary>
        /// If anything here throws, the type fails to initialize, and every later request to this
        /// handler fails with it.
        /// </summary>
        static LookupsSource()
        {
            string connectionString = SqlSettings.GetActiveDataSourceConnectionString(null);

            using (SqlConnection cn = new SqlConnection(connectionString))
            {
                cn.Open();
                using (SqlTransaction tr = cn.BeginTransaction())
                {
                    s_manager = new ComplyDbManager(
                        cn, tr,
                        new ManagerContext() { IsDebug = false });

                    Lookups.Initialize(s_manager);
                    s_lookupsManager = Lookups.Instance;

                    // Each autocomplete column must have a case in GetLookup, or the
                    // ApplicationException thrown there aborts this static initialization.
                    foreach (Column column in AutoCompleteColumns)
                        GetLookup(column.Type).LoadAll();
                }
            }
        }

        public void ProcessRequest(HttpContext context)
        {
            ColumnType columnType = GetColumnType(context);
            IEnumerable<string> data = GetLookupData(columnType);

            context.Response.ContentType = "text/javascript";
            context.Response.Write(GetJSON(columnType, data));
        }
        /// <summary>
        /// Doubled braces are literal braces in the format string; {0} takes the enum name and {1}
        /// the joined values. Values "a" and "b'c" give window.Lookups.X = ['a','b\'c'], because
        /// JavaScriptStringEncode escapes the apostrophe.
        /// </summary>
        private string GetJSON(ColumnType columnType, IEnumerable<string> data)
        {
            return @"
				if (typeof window.Lookups === 'undefined') {{
					window.Lookups = new Object();
				}};
				window.Lookups.{0} = [{1}];".FormatWith(columnType,
                string.Join(",", data.Select(d => ("'{0}'").FormatWith(HttpUtility.JavaScriptStringEncode(d))).ToArray()));
        }

        /// <summary>
        /// Only these seven column types have a cache; any other type throws, naming the type.
        /// </summary>
        private static ILookupCache GetLookup(ColumnType columnType)
        {
            switch (columnType)
            {
                case ColumnType.ServerName:
                    return LookupsManager.ServerName;
                case ColumnType.DatabaseName:
                    return LookupsManager.DatabaseName;
                case ColumnType.SchemaName:
                    return LookupsManager.SchemaName;
                case ColumnType.Object:
                    return LookupsManager.ObjectName;
                case ColumnType.ApplicationName:
                    return LookupsManager.ApplicationName;
                case ColumnType.LoginName:
                    return LookupsManager.LoginName;
                case ColumnType.ClientHostName:
                    return LookupsManager.ClientHostName;
                default:
                    throw new ApplicationException(("Lookup data source isn't defined for ColumnType {0} ").FormatWith(columnType));
            }
        }
        private static IEnumerable<string> GetLookupData(ColumnType columnType)
        {
            ILookupCache lookup = GetLookup(columnType);
            return lookup.Values;
        }
        /// <summary>
        /// Blank or missing query values throw here, before the enum conversion; a type that is
        /// found but not autocomplete is rejected next.
        /// </summary>
        private ColumnType GetColumnType(HttpContext context)
        {
            ColumnType columnType;
            string columnTypeQuery = context.Request.QueryString["ColumnType"];

            if (!columnTypeQuery.IsNullOrWhiteSpace())
                columnType = columnTypeQuery.ToEnum<ColumnType>();
            else
                throw new ApplicationException("ColumnType parameter is not a valid ColumnType value");

            if (!Column.Columns[columnType].IsAutocomplete)
                throw new ApplicationException(("ColumnType {0} is not supported as a lookup").FormatWith(columnType));

            return columnType;
        }

        public static Lookups LookupsManager
        {
            get { return s_lookupsManager; }
        }
        /// <summary>
        /// No per-request state is kept on the instance, so ASP.NET may reuse one instance across
        /// requests.
        /// </summary>
        public bool IsReusable
        {
            get { return true; }
        }

        public static IEnumerable<Column> AutoCompleteColumns
        {
            get { return Column.Columns.Values.Where(c => c.IsAutocomplete); }
        }
    }
}
