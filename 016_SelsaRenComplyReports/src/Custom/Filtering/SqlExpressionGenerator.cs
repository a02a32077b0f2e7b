/*
 * Turns a Node filter tree into a SQL condition string and the SqlParameter list that the string
 * refers to. The constructor stores the options and then walks the tree once through
 * GetExpression, which recurses through group nodes and sends each leaf filter either to the IN
 * builder or to the default builder. Each builder that needs a value appends a parameter to
 * Parameters. GetParameterName numbers names by the current parameter count, so each parameter
 * must be added before the next name is made. Expression and Parameters belong together and are
 * read after construction.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web.Script.Serialization;
using SelsaRen.Comply.Reports.Custom.Filtering.Expressions;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using System.Collections.Generic;
using System.Data;

namespace SelsaRen.Comply.Reports.Custom.Filtering
{
    public class SqlExpressionGenerator
    {
        public string Expression { get; set; }
        public bool CaseSensitive { get; set; }
        public bool TreatTimeAsUtc { get; set; }
        public List<SqlParameter> Parameters { get; set; }
        public string ParameterPrefix { get; set; }

        public SqlExpressionGenerator(Node node, bool caseSensitive, bool treatTimeAsUtc, string parameterPrefix = null)
        {
            CaseSensitive = caseSensitive;
            TreatTimeAsUtc = treatTimeAsUtc;
            ParameterPrefix = parameterPrefix;
            Parameters = new List<SqlParameter>();
            // Parameters must exist before this call, because building the expression fills it.
            Expression = GetExpression(node);
        }

        /// <summary>
        /// Leaf nodes become a predicate, and group nodes join their children with the operator of
        /// their depth. Level 0 joins with AND and level 1 with OR, so a root with children a and
        /// an OR group of b and c gives "a AND (b OR c)". OR groups are parenthesised because AND
        /// binds tighter in SQL.
        /// </summary>
        private string GetExpression(Node node)
        {
            if (node.Filter != null)
            {
                if (!IsSpecialCase(node.Filter.ColumnType))
                {
                    // Only filters on columns other than Operation and EventSource, whose
                    // expressions are all equality tests, collapse into a single IN list.
                    // Everything else goes through GetDefaultExpression.
                    if (node.Filter.Expressions.All(e => e.OperatorType == OperatorTypes.Equal))
                    {
                        return GetSpecialExpression_In(node.Filter);
                    }
                }
                return GetDefaultExpression(node);
            }
            if (node.Children != null)
            {
                // Children that produce no SQL are dropped. A group whose children all yield null
                // yields null itself, and its parent drops it in turn.
                var childExpressions = node.Children.Select(child => GetExpression(child)).Where(expression => expression != null).ToArray();
                if (childExpressions.Length == 0)
                {
                    return null;
                }
                return string.Format(node.Operator == BooleanOperators.OR ? "({0})" : "{0}", string.Join(string.Format(" {0} ", node.Operator), childExpressions));
            }
            return null;
        }

        private string GetSpecialExpression_In(Filter filter)
        {
            // Parts joined by spaces give, for example, "NOT col COLLATE
            // SQL_Latin1_General_CP1_CI_AS IN (@Type_0,@Type_1)". The collation is added only for
            // string columns when the search is not case sensitive.
            var results = new[]
                {filter.IsInverted ? "NOT " : "",
                 filter.Column.SourceExpressionAsString,
                 filter.Column.ValueType == ValueTypes.String && !this.CaseSensitive ? "COLLATE SQL_Latin1_General_CP1_CI_AS" : "",
                 "IN",
                 "({0})".With(string.Join(",", filter.Expressions.Select(e => this.ProcessSpecialExpression_In(e, filter.Column)).ToArray()))};
            return string.Join(" ", results);
        }

        private string ProcessSpecialExpression_In(FilterExpression expression, Column column)
        {
            // The name is made before the parameter is added, so the count in the name is this
            // parameter's index in Parameters.
            var parameterName = GetParameterName(column);

            this.AddParameter(parameterName, expression, column);

            return parameterName;
        }

        /// <summary>
        /// Converts the text value to the column's value type. int.Parse and bool.Parse throw on
        /// text that does not parse, and Bit values are stored as 1 or 0.
        /// </summary>
        private void AddParameter(string parameterName, FilterExpression expression, Column column)
        {
            switch (column.ValueType)
            {
                case ValueTypes.Enum:
                    // Currently there are no "Enum" filter options
                    throw new NotImplementedException();
                case ValueTypes.DateTime:
                    // DateTime values are typed as DateTimeOffset, with TreatTimeAsUtc passed on
                    // to the conversion.
                    Parameters.Add(new SqlParameter {ParameterName = parameterName, DbType = DbType.DateTimeOffset, Value = expression.GetValueAsDateTimeOffset(TreatTimeAsUtc) });
                    break;
                case ValueTypes.String:
                    Parameters.Add(new SqlParameter(parameterName, expression.Value));
                    break;
                case ValueTypes.Integer:
                    Parameters.Add(new SqlParameter(parameterName, int.Parse(expression.Value)));
                    break;
                case ValueTypes.Bit:
                    Parameters.Add(new SqlParameter(parameterName, bool.Parse(expression.Value) ? 1 : 0));
                    break;
                default:
                    throw new ApplicationException("Unknown value type");
            }
        }

        private bool IsSpecialCase(ColumnType columnType)
        {
            return columnType == ColumnType.Operation || columnType == ColumnType.EventSource;
        }

        private string GetDefaultExpression(Node node)
        {
            // Event source names are mapped to EventSources, and their integer values are written
            // directly into the SQL text, so this branch adds no parameters.
            if (node.Filter.ColumnType == ColumnType.EventSource)
            {
                var eventSources = node.Filter.Expressions.Select(e => EnumHelper.ToEnum<EventSources>(e.Value));

                string expression = WrapInNot(node, node.Filter.Column.SourceExpressionAsString + " IN (" + string.Join(",", eventSources.Select(es => ((int)es).ToString())) + ")");

                return string.Format("({0})", expression);
            }

            var expressionList = new List<string>();

            foreach (var expression in node.Filter.Expressions)
            {
                switch (node.Filter.ColumnType)
                {
                    case ColumnType.Operation:
                        expressionList.Add(GetExpressionStringForOperation(expression, node));
                        break;
                    default:
                        expressionList.Add(GetExpressionPerValueType(expression, node));
                        break;
                }
            }

            // Several expressions on one column are joined with OR, and an inverted filter negates
            // the whole group. So for an inverted filter the result is NOT (a OR b).
            return string.Format("({0})", WrapInNot(node, string.Join(" OR ", expressionList.ToArray())));
        }
        /// <summary>
        /// A numeric value becomes "Operation = n". Any other text is compared, ignoring case, with
        /// the friendly name of every operation type, and all matches go into one IN list.
        /// </summary>
        private string GetExpressionStringForOperation(FilterExpression expression, Node node)
        {
            var codeAsInt = 0;
            if (int.TryParse(expression.Value, out codeAsInt))
            {
                return string.Format("Operation = {0}", codeAsInt);
            }
            var operations = Mappings.AllOperationTypes;
            var operationCodes = operations.Where(o => string.Compare(expression.Value, GetFriendlyName(o), true) == 0).Select(o => (int)o).ToArray();
            // When no friendly name matches, no row matches.
            var codes = operationCodes.Length == 0 ? "1 = 0" : string.Format("Operation IN ({0})", string.Join<int>(",", operationCodes));
            return codes;
        }

        /// <summary>
        /// Falls back to the enum member's own name when no friendly name is mapped.
        /// </summary>
        private string GetFriendlyName(OperationType operation)
        {
            string name = null;
            if (Mappings.OperationTypeFriendlyName.TryGetValue(operation, out name))
            {
                return name;
            }
            return operation.ToString();
        }

        private string WrapInNot(Node node, string sqlExpression)
        {
            if (node.Filter.IsInverted)
            {
                return string.Format("NOT ({0})", sqlExpression);
            }
            return sqlExpression;
        }

        /// <summary>
        /// A value containing '%' needs LIKE, and any other value uses "=". Either way, the
        /// collation rule below still applies.
        /// </summary>
        private string GetImplicitLikeOperator(bool containsPercentSymbol)
        {
            return AddCollationToOperator(containsPercentSymbol ? "LIKE" : "=");
        }

        private string AddCollationToOperator(string operatorString)
        {
            // Prefixing the case-insensitive collation gives, for example, " COLLATE
            // SQL_Latin1_General_CP1_CI_AS LIKE".
            if (!CaseSensitive)
            {
                return " COLLATE SQL_Latin1_General_CP1_CI_AS " + operatorString;
            }

            return operatorString;
        }

        /// <summary>
        /// Expects a JSON array whose first object has ObjectSchema and ObjectName, and returns
        /// those two as strings. Any failure (null, an empty array, a missing key or a wrong type)
        /// is rethrown as one ApplicationException with the cause inside.
        /// </summary>
        private object UnpackXmlAccessListExpressionValue(string jsonString)
        {
            var serializer = new JavaScriptSerializer();
            object[] items = null;
            try
            {
                items = serializer.DeserializeObject(jsonString) as object[];
                var first = (Dictionary<string, object>)items[0];
                return new[] {first["ObjectSchema"].ToString(), first["ObjectName"].ToString()};
            }
            catch (Exception ex)
            {
                throw new ApplicationException("XML AccessList value not in correct format", ex);
            }
        }

        /// <summary>
        /// Builds one predicate for one expression. It uses the column's Name, whereas the IN path
        /// uses SourceExpressionAsString.
        /// </summary>
        private string GetExpressionPerValueType(FilterExpression expression, Node node)
        {
            object value = null;
            switch (node.Filter.Column.ValueType)
            {
                case ValueTypes.Enum:
                    // Currently there are no "Enum" filter options
                    throw new NotImplementedException();
                case ValueTypes.DateTime:
                    if (expression.OperatorType == OperatorTypes.Between)
                    {
                        var values = expression.GetValueAsDateTimeOffsetPair(TreatTimeAsUtc);
                        // parameter1 is added before the second name is made, so the two names get
                        // different counts, for example @..._3 and @..._4.
                        var parameter1 = new SqlParameter {ParameterName = GetParameterName(node.Filter.Column), DbType = DbType.DateTimeOffset, Value = values[0]};
                        Parameters.Add(parameter1);
                        var parameter2 = new SqlParameter { ParameterName = GetParameterName(node.Filter.Column), DbType = DbType.DateTimeOffset, Value = values[1] };
                        Parameters.Add(parameter2);
                        return expression.ToParameterizedSqlExpressionBetween(node.Filter.Column.Name, parameter1.ParameterName, parameter2.ParameterName);
                    }

                    var parameter =  new SqlParameter {ParameterName = GetParameterName(node.Filter.Column), DbType = DbType.DateTimeOffset, Value = expression.GetValueAsDateTimeOffset(TreatTimeAsUtc)};
                    Parameters.Add(parameter);
                    return expression.ToParameterizedSqlExpression(node.Filter.Column.Name, parameter.ParameterName, null);
                case ValueTypes.String:
                    value = expression.Value;
                    break;
                case ValueTypes.Integer:
                    value = int.Parse(expression.Value);
                    break;
                case ValueTypes.Bit:
                    value = bool.Parse(expression.Value) ? 1 : 0;
                    break;
                default:
                    throw new ApplicationException("Unknown value type");
            }

            string parameterName = GetParameterName(node.Filter.Column);
            Parameters.Add(new SqlParameter(parameterName, value));

            // Case sensitivity is passed only for string columns, and other value types receive
            // null.
            return expression.ToParameterizedSqlExpression(node.Filter.Column.Name, parameterName, node.Filter.Column.ValueType == ValueTypes.String ? (bool?)this.CaseSensitive : null);
        }

        private string GetParameterName(Column column)
        {
            return string.Format("@{0}{1}_{2}", string.IsNullOrEmpty(ParameterPrefix)  ? string.Empty : ParameterPrefix  + "_", column.Type, Parameters.Count);
        }
    }
}
