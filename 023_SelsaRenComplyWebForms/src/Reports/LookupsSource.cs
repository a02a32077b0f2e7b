/*
 * Serves a JavaScript snippet holding the lookup values for one autocomplete column, read through
 * a connection to CrdConnectionString. The column comes from the ColumnType query value and must
 * be flagged IsAutocomplete. Its values become a string array assigned on window.Lookups.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using SelsaRen.Comply.Reports;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Shared.Reports;
namespace SelsaRen.Comply.WebForms.Reports
{
    public class LookupsSource : System.Web.IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            var columnType = GetColumnType(context);

            using (var conn = new SqlConnection(SqlSettings.CrdConnectionString))
            {
                conn.Open();
                var lookupValues = LookupsData.GetLookupValues(columnType.ToString(), conn);
                conn.Close();
                context.Response.ContentType = "text/javascript";
                context.Response.Write(GetJSON(columnType, lookupValues));
            }
        }

        /// <summary>
        /// Creates window.Lookups only if it is absent, so scripts for several columns can add to
        /// the same object. Each value is JavaScript-string-encoded and single-quoted; for example,
        /// ServerName with values a and b gives window.Lookups.ServerName = ['a','b'].
        /// </summary>
        string GetJSON(ColumnType columnType, IEnumerable<string> data)
        {
            return @"
				if (typeof window.Lookups === 'undefined') {{
					window.Lookups = new Object();
				}};
				window.Lookups.{0} = [{1}];".FormatWith(columnType, string.Join(",", data.Select(d => "'{0}'".FormatWith(HttpUtility.JavaScriptStringEncode(d))).ToArray()));
        }

        /// <summary>
        /// A missing or blank value, or a column not flagged IsAutocomplete, throws
        /// ApplicationException before any database query runs.
        /// </summary>
        ColumnType GetColumnType(HttpContext context)
        {
            ColumnType columnType;
            var columnTypeString = context.Request.QueryString["ColumnType"];
            if (!columnTypeString.IsNullOrWhiteSpace())
            {
                columnType = EnumHelper.ToEnum<ColumnType>(columnTypeString);
            }
            else
            {
                throw new System.ApplicationException("ColumnType parameter is not a valid ColumnType value");
            }
            if (!Column.Columns[columnType].IsAutocomplete)
            {
                throw new System.ApplicationException("ColumnType {0} is not supported as a lookup".FormatWith(columnType));
            }
            return columnType;
        }

        /// <summary>
        /// Returning true lets ASP.NET reuse one instance across requests, which works because the
        /// handler keeps no fields.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The filter runs lazily, so each enumeration reads Column.Columns again.
        /// </summary>
        public static IEnumerable<Column> AutoCompleteColumns
        {
            get { return Column.Columns.Values.Where(c => c.IsAutocomplete); }
        }
    }
}
