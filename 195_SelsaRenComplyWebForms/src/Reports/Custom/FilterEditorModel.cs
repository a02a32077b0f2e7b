/*
 * Serves JavaScript that defines the client-side lookup tables used by the custom-report filter
 * editor. The "DataSourceType" query value picks one of four outputs: operator types, value types,
 * columns, or the item list for one column's custom editor, which also needs a "ColumnType" value.
 * Each output is built by projecting a server-side list into object-literal source text. The
 * generated code assumes globals from other responses are already loaded: ValueTypes entries
 * reference OperatorTypes, and ColumnTypes entries reference ValueTypes. The page must therefore
 * request operator types first, then value types, then columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using SelsaRen.Comply.Reports.Custom.Filtering.Expressions;
using SelsaRen.Comply.Reports.Custom.Filtering.CustomEditors.EventClassEditor;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.WebForms.Base;

namespace SelsaRen.Comply.WebForms.Reports.Custom
{
    public class FilterEditorModel : IHttpHandler
    {
        /// <summary>
        /// Enum DataSourceTypes - supported result types for request
        /// </summary>
        private enum DataSourceTypes
        {
            /// <summary>
            /// Unknown is only the starting value. A request that parses to it, by name or as "0",
            /// reaches the switch default and throws.
            /// </summary>
            Unknown = 0,
            Columns = 1,
            ValueTypes = 2,
            OperatorTypes = 3,
            CustomEditorDataSource = 4
        }

        /// <summary>
        /// Process web request to get result type and data
        /// </summary>
        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context)
        {
            // The body is script meant to be run by the page, not data to parse.
            context.Response.ContentType = "text/javascript";
            var dataSourceType = DataSourceTypes.Unknown;
            Column column = null;

            try
            {
                var dataSourceTypeStr = context.Request.QueryString["DataSourceType"];
                // Enum.Parse accepts names and numeric strings and matches case-sensitively. A
                // missing value or an unknown name fails here and is rethrown with a clearer
                // message. A number such as "9" parses without error to an undefined value and is
                // rejected later by the switch default.
                dataSourceType = (DataSourceTypes)Enum.Parse(typeof(DataSourceTypes), dataSourceTypeStr);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("DataSourceType parameter is missing or unknown value", ex);
            }

            if (dataSourceType == DataSourceTypes.CustomEditorDataSource)
            {
                // A column is needed only for custom editor requests; the other three outputs
                // ignore it.
                var columnTypeStr = context.Request.QueryString["ColumnType"];
                if (string.IsNullOrEmpty(columnTypeStr))
                    throw new ApplicationException("ColumnType parameter is missing");

                column = Column.FromColumnTypeString(columnTypeStr);
                if (column == null)
                    throw new ApplicationException("ColumnType parameter value is unrecognized");
            }

            context.Response.Write(GetDataSourceJavascript(dataSourceType, column));
        }

        /// <summary>
        /// Get the javascript source by requested result type
        /// </summary>
        /// <param name="dataSourceType">result type<param>
        /// <returns>javascript source with data</returns>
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

        /// <summary>
        /// Build CustomEditor data source from server to client
        /// </summary>
        /// <param name="column">column type</param>
        /// <returns>javascript source code with custom editor source data</returns>
        private string GetCustomEditorDataSource(Column column)
        {
            // Event class editors supply nested categories, ServerIp gets no script, and every
            // other column is treated as a flat key-to-text list.
            switch (column.Type)
            {
                case SelsaRen.Comply.Reports.Shared.Columns.ColumnType.EventClass:
                    // The cast assumes the EventClass editor returns an EventClassCategory array.
                    EventClassCategory[] eventClasses = (EventClassCategory[])column.Editor.GetItemsSource();

                    // Defines three nested constructors: a category holds event classes, and each
                    // event class holds sub-classes.
                    string jsTemplates = "function CustomEditor_EventClassCategory(value, text, eventClasses)\n" +
                                            "{{ this.Value = value; this.Text = text; this.EventClasses = eventClasses; }}\n" +
                                            "function CustomEditor_EventClass(value, text, eventSubClasses)\n" +
                                            "{{ this.Value = value; this.Text = text; this.EventSubClasses = eventSubClasses; }}\n" +
                                            "function CustomEditor_EventSubClass(value, text)\n" +
                                            "{{ this.Value = value; this.Text = text; }}\n";
                    
                    // Each level is joined with ",\n" into a JavaScript array literal. A category
                    // "c" with one class "e" holding sub-classes "s1" and "s2" becomes new
                    // CustomEditor_EventClassCategory('c', …, [new CustomEditor_EventClass('e', …,
                    // [new CustomEditor_EventSubClass('s1', …),\n new
                    // CustomEditor_EventSubClass('s2', …)])]).
                    var encodedClasses = from category in eventClasses
                                        select
                                            string.Format("new CustomEditor_EventClassCategory('{0}', '{1}', [{2}])",
                                                                                        category.Category,
                                        category.CategoryFriendly,
                                        string.Join(",\n",
                                            (from eventClass in category.EventClasses
                                            select
                                            string.Format("new CustomEditor_EventClass('{0}', '{1}', [{2}])",
                                                            eventClass.EventClass,
                                                            eventClass.EventClassFriendly,
                                                            string.Join(",\n",
                                                            (from subClass in eventClass.EventSubClasses
                                                            select
                                                                string.Format("new CustomEditor_EventSubClass('{0}', '{1}')",
                                                                                        subClass.SubClass,
                                                                                        subClass.FriendlyName)).ToArray()
                                                            )
                                                        )).ToArray())
                                        );

                    // The result goes into one fixed global array whatever the column's name, so
                    // the page reads event classes from the same place every time.
                    return jsTemplates +
                            string.Format("window.CustomEditor_EventClassesPerCategories = [\n{1}\n];", column.Name, string.Join(",\n", encodedClasses.ToArray()));

                case SelsaRen.Comply.Reports.Shared.Columns.ColumnType.ServerIp:
                    // ServerIp columns have no item list to send.
                    return null;
                    
                default:
                    // Any other column's editor must return a string-to-string dictionary, or the
                    // cast throws.
                    var dataSource = (Dictionary<string, string>)column.Editor.GetItemsSource();
                    var jsObjectTemplates = string.Format("function CustomEditor_{0}(value, text) {{ this.Value = value; this.Text = text; }}\n", column.Name);
                    // Each key is written both as the quoted property name and as the quoted value.
                    // A key "1" with text "Open" on column "Foo" gives '1': new
                    // CustomEditor_Foo('1', 'Open').
                    var jsItems = string.Join(",\n", (from item in dataSource
                                                      select
                                                            string.Format("'{1}': new CustomEditor_{0}('{1}', '{2}')", column.Name, HttpUtility.JavaScriptStringEncode(item.Key.ToString()), HttpUtility.JavaScriptStringEncode(item.Value))).ToArray());

                    // Doubled braces in the format string produce literal braces, so column "Foo"
                    // ends up as window.CustomEditor_FooList = { …items… }; keyed by item key.
                    return jsObjectTemplates + string.Format("window.CustomEditor_{0}List = {{\n{1}\n}};", column.Name, jsItems);
            }
        }

        private string GetOperatorTypes()
        {
            // Each operator becomes a property named after its enum value. For a type "X" that
            // gives X: new OperatorType('X', friendly name, symbol), with the OperatorType
            // constructor expected to exist already on the page.
            var jsItems = string.Join(",\n", (from operatorType in OperatorDefinition.List
                                              select
                                                  string.Format("{0}: new OperatorType('{0}', '{1}', '{2}')", operatorType.Type.ToString(), operatorType.FriendlyName, operatorType.Symbol)).ToArray());

            return string.Format("var OperatorTypes = {{\n{0}\n}};", jsItems);
        }

        private string GetValueTypes()
        {
            // Operators are written as references rather than copies. A value type "T" with
            // operators A and B gives T: new ValueType('T', [OperatorTypes.A, OperatorTypes.B]),
            // so the OperatorTypes script must already have run.
            var jsItems = string.Join(",\n", (from valueType in SelsaRen.Comply.Reports.Custom.Filtering.Expressions.ValueType.List
                                              select
                                                  string.Format("{0}: new ValueType('{0}', {1})",valueType.Type.ToString(),
                                                                                                          string.Format("[{0}]", string.Join(", ", (from op in valueType.Operators
                                                                                                                      select string.Format("OperatorTypes.{0}", op.ToString())).ToArray())
                                                                                                  ))).ToArray());

            return string.Format("var ValueTypes = {{\n{0}\n}};", jsItems);
        }

        private string GetColumns()
        {
            // Common columns come first. Custom-report columns are added only when they aren't
            // already common, and Union also drops any remaining equal duplicates.
            IEnumerable<Column> allColumns = Column.CommonColumns.Union(Column.ColumnsOnCustomReports.Values.Where(c => !Column.CommonColumns.Contains(c)));

            var jsItems = string.Join(",\n", (from columnType in allColumns
                                              select
                                                  string.Format("{0}: new ColumnType('{0}', {1}, {2}, {3}, {4})",
                                                                                            columnType.Type.ToString(),
                                                                                            string.Format("ValueTypes.{0}", columnType.ValueType.ToString()),
                                                                                            columnType.NameForReport != null ? string.Format("'{0}'", columnType.NameForReport) : "null",
                                                                                            Column.CommonColumns.Contains(columnType) ? "true" : "false",
                                                                                            columnType.IsAutocomplete ? "true" : "false"
                                                                                        )
                ).ToArray());

            return string.Format("var ColumnTypes = {{\n{0}\n}};", jsItems);
        }

        /// <summary>
        /// Not reusable
        /// </summary>
        public bool IsReusable
        {
            // Returning false makes ASP.NET use a new handler instance for each request.
            get { return false; }
        }
    }
}
