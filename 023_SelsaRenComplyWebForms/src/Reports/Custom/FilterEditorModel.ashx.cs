/*
 * Serves JavaScript snippets that define client-side lookup tables for the custom filter editor,
 * chosen by the DataSourceType query-string value. ProcessRequest validates the query string, then
 * GetDataSourceJavascript dispatches to one generator, whose string is written straight to the
 * response. The generated tables reference each other by global name: ValueTypes entries point at
 * OperatorTypes members, and ColumnTypes entries point at ValueTypes members. So the client must
 * run the OperatorTypes, ValueTypes and Columns scripts in that order. Only CustomEditorDataSource
 * also needs a ColumnType parameter.
 */
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Custom.Filtering.Expressions;
using SelsaRen.Comply.Reports.Shared.Columns;
using System;
using System.Linq;
using System.Web;
using ValueType = SelsaRen.Comply.Reports.Custom.Filtering.Expressions.ValueType;

namespace SelsaRen.Comply.WebForms.Reports.Custom
{
	/// <summary>
	/// Handler used to get the values for custom editors.
	/// </summary>
	public class FilterEditorModel : IHttpHandler
	{
		public void ProcessRequest(HttpContext context)
		{
			context.Response.ContentType = "text/javascript";

			// Starts as Unknown and is only replaced by a successful parse; a request with
			// DataSourceType=Unknown parses but is rejected later by the dispatcher.
			var dataSourceType = DataSourceTypes.Unknown;
			Column column = null;

			try
			{
				string dataSourceTypeString = context.Request.QueryString["DataSourceType"];
				// Enum.Parse throws on a null or unrecognised name. Both cases are turned into one
				// ApplicationException below, with the original kept as the inner exception.
				dataSourceType = (DataSourceTypes)Enum.Parse(typeof(DataSourceTypes), dataSourceTypeString);
			}
			catch (Exception ex)
			{
				throw new ApplicationException("DataSourceType parameter is missing or unknown value", ex);
			}

			if (dataSourceType == DataSourceTypes.CustomEditorDataSource)
			{
				var columnTypeString = context.Request.QueryString["ColumnType"];
				if (string.IsNullOrEmpty(columnTypeString))
				{
					throw new ApplicationException("ColumnType parameter is missing");
				}
				else
				{
					// A null result means the text names no known column, so the request stops
					// here rather than failing later inside GetCustomEditorDataSource.
					column = Column.FromColumnTypeString(columnTypeString);
					if (column == null)
					{
						throw new ApplicationException("ColumnType parameter value is unrecognized");
					}
				}
			}

			context.Response.Write(GetDataSourceJavascript(dataSourceType, column));
		}

		private string GetDataSourceJavascript(DataSourceTypes dataSourceType, Column column)
		{
			switch (dataSourceType)
			{
				case DataSourceTypes.Columns:
					return GetColumns();
				case DataSourceTypes.CustomEditorDataSource:
					return GetCustomEditorDataSource(column);
				case DataSourceTypes.ValueTypes:
					return GetValueTypes();
				case DataSourceTypes.OperatorTypes:
					return GetOperatorTypes();
				default:
					throw new ApplicationException("DataSourceType is unknown");
			}
		}

		private string GetCustomEditorDataSource(Column column)
		{
			// The column is non-null here because ProcessRequest resolves it for this data source
			// type.
			switch(column.Type)
			{
				case ColumnType.Operation:
					// Operation columns get no generated script text.
					return null;
				case ColumnType.EventSource:
					{
						// Passing true includes internal event sources, the same flag the
						// parameters control uses for integrity and settings-history reports.
						var eventSources = new EventSourceParameterValue(true);

						var defString = "function CustomEditor_EventSource(value, text)\n{{ this.Value = value; this.Text = text; }}\n";
						var eventSourceItems = eventSources.EventSourceItems.Select(
							eventSource => string.Format("new CustomEditor_EventSource('{0}', '{1}')",
								HttpUtility.JavaScriptStringEncode(Convert.ToString(eventSource.EventSource)),
								HttpUtility.JavaScriptStringEncode(Convert.ToString(eventSource.EventSourceName))));

						return defString + string.Format(@"window.CustomEditor_EventSourceList = [
{0}
];", string.Join(",\n", eventSourceItems.ToArray()));
					}
				default:
					// Assumes the editor supplies value-to-text pairs. For column Foo and item
					// ("a", "A") the output is 'a': new CustomEditor_Foo('a', 'A'), so the list is
					// keyed by value.
					var dataSource = (System.Collections.Generic.Dictionary<string, string>)column.Editor.GetItemsSource();
					var functionDef = string.Format("function CustomEditor_{0}(value, text) {{ this.Value = value; this.Text = text; }}\n", column.Name);
					var list = string.Join(",\n", dataSource.Select(item => string.Format("'{1}': new CustomEditor_{0}('{1}', '{2}')", column.Name, HttpUtility.JavaScriptStringEncode(item.Key), HttpUtility.JavaScriptStringEncode(item.Value))).ToArray());

					return functionDef + string.Format(@"window.CustomEditor_{0}List = {{
{1}
}};", column.Name, list);
			}
		}

		private string GetOperatorTypes()
		{
			string list = string.Join(",\n", OperatorDefinition.List.Select(
				operatorType => string.Format(
					"{0}: new OperatorType('{0}', '{1}', '{2}')",
					operatorType.Type.ToString(), operatorType.FriendlyName, operatorType.Symbol)).ToArray());

			return string.Format(@"var OperatorTypes = {{
{0}
}};", list);
		}

		private string GetValueTypes()
		{
			// Each value type lists its allowed operators as references such as
			// OperatorTypes.Equals, so OperatorTypes must already exist on the client.
			string list = string.Join(",\n", ValueType.List.Select(
				valueType => string.Format(
					"{0}: new ValueType('{0}', {1})",
					valueType.Type.ToString(), 
					string.Format(
						"[{0}]", 
						string.Join(", ", valueType.Operators.Select(op => string.Format("OperatorTypes.{0}", op.ToString())).ToArray())
					))).ToArray());

			return string.Format(@"var ValueTypes = {{
{0}
}};", list);
		}

		private string GetColumns()
		{
			// Common columns come first, followed by custom-report columns that are not already
			// common, so each column appears once.
			var uniqueColumns = Column.CommonColumns.Union(
				Column.ColumnsOnCustomReports.Values.Where(c => !Column.CommonColumns.Contains(c)));

			string list = string.Join(",\n", uniqueColumns.Select(
				columnType => string.Format(
					"{0}: new ColumnType('{0}', {1}, {2}, {3}, {4}, {5})", 
					columnType.Type.ToString(),
					string.Format("ValueTypes.{0}", columnType.ValueType.ToString()),
					columnType.NameForReport != null ? string.Format("'{0}'", columnType.NameForReport) : "null", 
					Column.CommonColumns.Contains(columnType)? "true": "false",
					columnType.IsAutocomplete ? "true" : "false",
					Column.SortableColumns.Contains(columnType) ? "true" : "false")).ToArray());

			return string.Format(@"var ColumnTypes = {{
{0}
}};", list);
		}

		public bool IsReusable
		{
			get
			{
				// Returning false means ASP.NET creates a new handler instance for each request.
				return false;
			}
		}

		enum DataSourceTypes
		{
			Unknown,
			Columns,
			ValueTypes,
			OperatorTypes,
			CustomEditorDataSource
		}
	}
}
