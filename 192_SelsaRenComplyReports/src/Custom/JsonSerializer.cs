/*
 * Converts a report definition between objects and JSON text. Deserialize builds a Node filter
 * tree and a jagged array of output columns from two separate JSON strings. GetFilterAsJson and
 * GetDisplayColumnsAsJson write them back by hand-built string formatting. When reading, a JSON
 * object with a Children key becomes an intermediate node and any other object becomes a leaf
 * filter. Intermediate nodes are written with an Operator field that the reader ignores, because
 * the operator is recomputed from depth in the rebuilt tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using Node = SelsaRen.Comply.Reports.Custom.Filtering.Node;
using Filter = SelsaRen.Comply.Reports.Custom.Filtering.Filter;
using FilterExpression = SelsaRen.Comply.Reports.Custom.Filtering.Expressions.FilterExpression;
using ReportDefinition = SelsaRen.Comply.Reports.Shared.ReportDefinition;
using System.Linq.Expressions;
using System.CodeDom;
using System.Runtime.Serialization.Json;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Shared.Columns;

namespace SelsaRen.Comply.Reports.Custom
{
    public class JsonSerializer
    {
        public ReportDefinition Deserialize(string filterJson, string displayColumnsJson)
        {
            var definition = new ReportDefinition
            {
                Filter = GetExpressionModel(filterJson),
                DisplayColumns = GetDisplayColumns(displayColumnsJson)
            };

            return definition;


        }

        /// <summary>
        /// A JSON null or any top-level value that is not an object gives a null filter. This is
        /// how the "null" written by GetFilterAsJson reads back.
        /// </summary>
        private Node GetExpressionModel(string jsonString)
        {
            var jsonDeserializationResult = ParseJSONString(jsonString);

            if (jsonDeserializationResult != null)
            {
                return ImportNode(jsonDeserializationResult);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// AddChild sets each child's Parent, which Level and Operator depend on. A leaf object
        /// must carry IsInverted, ColumnType and ExpressionList; a missing key throws from the
        /// dictionary indexer, and that exception is not wrapped.
        /// </summary>
        private Node ImportNode(Dictionary<string, object> nodeDict)
        {
            var node = new Node();

            if (nodeDict.Keys.Contains("Children"))
            {
                var children = (nodeDict["Children"] as object[]);
                foreach (var item in children)
                    node.AddChild(ImportNode(item as Dictionary<string, object>));
            }
            else
            {
                var filter = new Filter();

                filter.IsInverted = Boolean.Parse(nodeDict["IsInverted"].ToString());
                filter.ColumnType = EnumHelper.ToEnum<Shared.Columns.ColumnType>(nodeDict["ColumnType"].ToString());
                filter.Expressions = FilterExpression.FromJsonObjectArray(nodeDict["ExpressionList"] as object[], filter.Column);

                node.Filter = filter;
            }

            return node;
        }

        /// <summary>
        /// Only a top-level JSON object yields a dictionary; the as-cast turns arrays and scalars
        /// into null. Syntax errors are wrapped in an ApplicationException.
        /// </summary>
        private Dictionary<string, object> ParseJSONString(string jsonString)
        {
            JavaScriptSerializer ser = new JavaScriptSerializer();
            Dictionary<string, object> dict = null;
            try
            {
                dict = ser.DeserializeObject(jsonString) as Dictionary<string, object>;
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Filter editor model not in correct format", ex);
            }
            return dict;
        }

        /// <summary>
        /// Expects an array of arrays of ColumnType names, one inner array per output row. For
        /// example, inner arrays of two names and one name give a two-row jagged array holding 2
        /// and 1 OutputColumns.
        /// </summary>
        private static OutputColumn[][] GetDisplayColumns(string displayColumnsJson)
        {
            JavaScriptSerializer ser = new JavaScriptSerializer();

            object[] jsonObj = null;
            try
            {
                jsonObj = ser.DeserializeObject(displayColumnsJson) as object[];
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Display columns value not in correct format", ex);
            }

            if (jsonObj == null || jsonObj.Any(o => !(o is object[]) &&
                !((object[])o).Any(c => !(c is string) || string.IsNullOrEmpty((string)c) || !Enum.IsDefined(typeof(ColumnType), (string)c))))
            {
                throw new ApplicationException("Display columns value not in correct format");
            }

            
            //jsonObj = an array of arrays
            var displayColumnsAsLists = jsonObj
                .Select(o => ((object[])o)
                    .Select(c => new OutputColumn { ColumnType = EnumHelper.ToEnum<ColumnType>((string)c) })
                    .ToArray())
                .ToArray();

            return displayColumnsAsLists;
        }

        /// <summary>
        /// Converts the filter of a report definition to a JSON string so it can be persisted in a text-based column.
        /// </summary>
        /// <returns>JSON string</returns>
        public string GetFilterAsJson(ReportDefinition definition)
        {
            // The JSON literal "null" deserializes back to a null filter in GetExpressionModel.
            if (definition.Filter == null)
                return "null";
            return NodeToJson(definition.Filter);
        }

        /// <summary>
        /// Leaves delegate to FilterToJson. Intermediate nodes nest their children's JSON
        /// recursively and record the AND/OR that their depth gives them.
        /// </summary>
        private string NodeToJson(Node node)
        {
            string filterstr;
            if (node.Filter != null)
                filterstr = FilterToJson(node.Filter);
            else
                filterstr = string.Format("{{\"Operator\":\"{0}\", \"Children\":[{1}]}}",
                    node.Operator,
                    string.Join(",", node.Children.Select(child => NodeToJson(child)).ToArray())
                );

            return filterstr;
        }

        
        /// <summary>
        /// Values pass through JavaScriptStringEncode, so quotes and backslashes stay valid JSON.
        /// IsInverted is lower-cased into a JSON boolean literal, and enum values are written by
        /// name.
        /// </summary>
        public string FilterToJson(Filter filter)
        {
            var exprList = filter.Expressions.Select(expression =>
                string.Format("{{\"Operator\":\"{0}\", \"Value\": \"{1}\", \"ValueType\": \"{2}\"}}",
                    expression.Operator.Type,
                    System.Web.HttpUtility.JavaScriptStringEncode(expression.Value),
                    filter.Column.ValueType)
            )
            .ToArray();

            return string.Format("{{\"ColumnType\":\"{0}\", \"IsInverted\": {1}, \"ExpressionList\":[{2}]}}", 
                filter.ColumnType, 
                filter.IsInverted.ToString().ToLower(), 
                string.Join(",", exprList) 
            );
        }

        /// <summary>
        /// A null column set is written as "[]", which reads back as an empty array rather than
        /// null. Column names are quoted but not escaped, because they are enum names.
        /// </summary>
        public string GetDisplayColumnsAsJson(ReportDefinition definition)
        {
            if (definition.DisplayColumns == null)
                return "[]";
            
            var cols = definition.DisplayColumns.Select(columns =>
                    string.Format("[{0}]", string.Join(",", columns.Select(c => 
                        string.Format("\"{0}\"", c.ColumnType)).ToArray())
                ))
                .ToArray();

            return string.Format("[{0}]", string.Join(",", cols));
        }
    }


}
