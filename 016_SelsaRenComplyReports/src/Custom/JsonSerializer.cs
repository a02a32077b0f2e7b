/*
 * Converts report definitions between the JSON used by the filter editor and the model types.
 * Deserialize builds a Node tree from the filter JSON and a jagged array of OutputColumn rows from
 * the display-columns JSON. The Get...AsJson methods write the same shapes back out. Group
 * operators are written out but never read back, since Node derives them from depth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;

using SelsaRen.Comply.Reports.Custom.Filtering;
using SelsaRen.Comply.Reports.Custom.Filtering.Expressions;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Reports.Shared.Columns;

namespace SelsaRen.Comply.Reports.Custom
{
    public class JsonSerializer
    {
        public ReportDefinition Deserialize(string filterJson, string displayColumnsJson)
        {
            return new ReportDefinition()
            {
                Filter = GetExpressionModel(filterJson),
                DisplayColumns = GetDisplayColumns(displayColumnsJson),
            };
        }


        /// <summary>
        /// Input that parses to anything other than a JSON object, including the literal null,
        /// gives no filter tree.
        /// </summary>
        private Node GetExpressionModel(string jsonString)
        {
            var dict = ParseJSONString(jsonString);
            if (dict != null)
            {
                return ImportNode(dict);
            }

            return null;
        }

        /// <summary>
        /// A dictionary with a "Children" key is a group and is imported recursively. AddChild sets
        /// each child's Parent, so Level and Operator work. Any other dictionary must carry
        /// IsInverted, ColumnType and ExpressionList as a leaf filter.
        /// </summary>
        private Node ImportNode(Dictionary<string, object> nodeDict)
        {
            var node = new Node();
            if (nodeDict.Keys.Contains("Children"))
            {
                var children = nodeDict["Children"] as object[];
                foreach (var child in children)
                {
                   node.AddChild(ImportNode(child as Dictionary<string, object>));
                }
            }
            else
            {
                var filter = new Filter();
                filter.IsInverted = bool.Parse(nodeDict["IsInverted"].ToString());
                // ColumnType is assigned before filter.Column is read on the next statement.
                filter.ColumnType = EnumHelper.ToEnum<ColumnType>(nodeDict["ColumnType"].ToString());

                filter.Expressions = FilterExpression.FromJsonObjectArray(nodeDict["ExpressionList"] as object[],
                                                                          filter.Column);
                node.Filter = filter;
            }

            return node;
        }

        /// <summary>
        /// Only malformed JSON throws. Valid JSON of another shape comes back as null from the
        /// cast.
        /// </summary>
        private Dictionary<string, object> ParseJSONString(string jsonString)
        {
            var serializer = new JavaScriptSerializer();
            Dictionary<string, object> dict = null;
            try
            {
                dict = serializer.DeserializeObject(jsonString) as Dictionary<string, object>;
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Filter editor model not in correct format", ex);
            }
            return dict;
        }
        /// <summary>
        /// Expects an array of rows, where each row is an array of non-empty strings naming
        /// ColumnType members. Enum.IsDefined compares names exactly, including case. For example,
        /// [["A","B"],["C"]] gives two rows of two and one columns. An empty outer array passes and
        /// yields an empty result.
        /// </summary>
        private static OutputColumn[][] GetDisplayColumns(string displayColumnsJson)
        {
            var serializer = new JavaScriptSerializer();
            object[] columnRows = null;
            try
            {
                columnRows = serializer.DeserializeObject(displayColumnsJson) as object[];
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Display columns value not in correct format", ex);
            }

            if (columnRows == null || columnRows.Any(o => !(o is object[]) || ((object[])o).Any(c => !(c is string)
                 || string.IsNullOrEmpty((string)c) || !Enum.IsDefined(typeof(ColumnType), (string)c))))
            {
                throw new ApplicationException("Display columns value not in correct format");
            }

            var target = columnRows.Select(o => ((object[])o).Select(c => new OutputColumn() { ColumnType = EnumHelper.ToEnum<ColumnType>((string)c) }).ToArray()).ToArray();

            return target;
        }

        public string GetFilterAsJson(ReportDefinition definition)
        {
            if (definition.Filter == null)
            {
                // The literal "null" parses back to no filter in GetExpressionModel.
                return "null";
            }
            return NodeToJson(definition.Filter);
        }

        private string NodeToJson(Node node)
        {
            if (node.Filter != null)
            {
                return this.FilterToJson(node.Filter);
            }

            var elements = node.Children
                                .Select(child => NodeToJson(child))
                                .ToArray();
            // Operator comes from the node's depth and is written for readers of the JSON.
            // ImportNode ignores it.
            return string.Format("{{\"Operator\":\"{0}\", \"Children\":[{1}]}}", node.Operator, string.Join(",", elements));
        }

        /// <summary>
        /// Values are written as JSON strings through JavaScriptSerializer, so quotes and
        /// backslashes in a value are escaped.
        /// </summary>
        public string FilterToJson(Filter filter)
        {
            var serializer = new JavaScriptSerializer();
            var expressions = filter.Expressions
                                    .Select(expression => string.Format("{{\"Operator\":\"{0}\", \"Value\": {1}, \"ValueType\": \"{2}\"}}",
                                                                        expression.Operator.Type, serializer.Serialize(string.Format("{0}", expression.Value)), filter.Column.ValueType))
                                    .ToArray();
            return string.Format("{{\"ColumnType\":\"{0}\", \"IsInverted\": {1}, \"ExpressionList\":[{2}]}}",
                                    filter.ColumnType, filter.IsInverted.ToString().ToLower(), string.Join(",", expressions));
        }

        public string GetDisplayColumnsAsJson(ReportDefinition definition)
        {
            if (definition.DisplayColumns == null)
            {
                // Reading "[]" back gives an empty array rather than null.
                return "[]";
            }
            var displayColumnElements = definition.DisplayColumns.Select(columns => string.Format("[{0}]",
                                                                        string.Join(",", columns.Select(c =>
                                                                            string.Format("\"{0}\"", c.ColumnType)))))
                                                                        .ToArray();

            return string.Format("[{0}]", string.Join(",", displayColumnElements));
        }
    }
}
