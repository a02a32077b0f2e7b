/*
 * Converts a Node filter tree into one parameterized SQL condition string and the list of
 * SqlParameter objects it refers to. The constructor walks the tree once through GetExpression. A
 * leaf whose expressions are all equality checks on an ordinary column becomes a single IN list.
 * Other leaves go through per-expression builders whose fragments are ORed together. Intermediate
 * nodes join their children's fragments with the AND/OR given by their depth. Parameter names come
 * from the current size of the shared Parameters list, so each generated name must be added to the
 * list before the next name is generated, or two values would get the same name.
 */
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Custom.Filtering.Expressions;
using SelsaRen.Comply.Reports.Shared.Columns;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;


namespace SelsaRen.Comply.Reports.Custom.Filtering
{
    public class SqlExpressionGenerator
    {
        public string Expression { get; set; }

        public bool CaseSensitive { get; set; }

        public bool TreatTimeAsUtc { get; set; }

        public List<SqlParameter> Parameters { get; set; }

        public string ParameterPrefix { get; set; }

        /// <summary>
        /// Parameters must exist before GetExpression runs, because GetParameterName reads its
        /// Count. A null or empty parameterPrefix gives names with no prefix part.
        /// </summary>
        public SqlExpressionGenerator(Node node, bool caseSensitive, bool treatTimeAsUtc, string parameterPrefix = null)
        {
            this.CaseSensitive = caseSensitive;
            this.TreatTimeAsUtc = treatTimeAsUtc;
            this.ParameterPrefix = parameterPrefix;
            this.Parameters = new List<SqlParameter>();

            this.Expression = GetExpression(node);
        }

        /// <summary>
        /// A node with neither a filter nor children yields null. A node whose children all yield
        /// null also yields null, and parents drop null fragments, so empty branches vanish instead
        /// of leaving dangling AND/OR.
        /// </summary>
        private string GetExpression(Node node)
        {
            // For example, a string column with the expressions "= a" and "= b" becomes one
            // "column IN (@p0,@p1)" test instead of two ORed equalities.
            if (node.Filter != null)
            {
                //All "==" (equals) expressions should be combined with the "IN" operator
                if (IsSpecialCase(node.Filter.ColumnType) 
                    || !node.Filter.Expressions.All(e => e.OperatorType == OperatorTypes.Equal))
                    return GetDefaultExpression(node);

                return GetSpecialExpression_In(node.Filter);
            }

            if (node.Children != null)
            {
                //recursive calls
                var expressions = node.Children
                    .Select(child => GetExpression(child))
                    .Where(expression => expression!=null)
                    .ToArray();
                if (expressions.Length == 0)
                    return null;

                // Operator alternates with depth (AND at even levels, OR at odd), so an OR group
                // always sits inside an AND. OR groups are parenthesized because AND binds tighter
                // in SQL. For example, a root holding an OR node over A and B plus a leaf C gives
                // "(A OR B) AND C".
                return node.Operator == BooleanOperators.OR
                    ? string.Format("({0})", string.Join(string.Format(" {0} ", node.Operator.ToString()), expressions))
                    : string.Format("{0}", string.Join(string.Format(" {0} ", node.Operator.ToString()), expressions));
            }

            return null;
        }


        /// <summary>
        /// Creates an IN expression.
        /// ex. "object_name IN (@ObjSchema1, @ObjSchema2)"
        /// </summary>
        private string GetSpecialExpression_In(Filter filter)
        {
            // Segments are joined with single spaces, so empty NOT or collation entries only add
            // spaces. The collation is added only for string columns when CaseSensitive is false.
            // Unlike the default path, which uses Column.Name, this path uses the column's
            // SourceExpressionAsString.
            var filterSegments = new[]
            {
                filter.IsInverted ? "NOT " : "",
                filter.Column.SourceExpressionAsString,
                (filter.Column.ValueType == ValueTypes.String && !CaseSensitive) ? "COLLATE SQL_Latin1_General_CP1_CI_AS" : "",
                "IN",
                string.Format("({0})", 
                    string.Join(",", filter.Expressions.Select(e => ProcessSpecialExpression_In(e, filter.Column)).ToArray()))
            };

            return string.Join(" ", filterSegments);
        }

        private string ProcessSpecialExpression_In(FilterExpression expression, Column column)
        {
            // The name is generated before the parameter is added, so each value gets the next
            // count-based suffix.
            var paramName = GetParameterName(column);

            AddParameter(paramName, expression, column);

            return paramName;
        }


        /// <summary>
        /// Turns the textual value into a typed parameter. Integer and Bit values are parsed with
        /// Int32.Parse and Boolean.Parse, which throw FormatException on bad text. A Bit value is
        /// stored as 1 or 0. DateTime values become DateTimeOffset values using the TreatTimeAsUtc
        /// flag.
        /// </summary>
        private void AddParameter(string parameterName, FilterExpression expression, Column column)
        {
            switch (column.ValueType)
            {
                case ValueTypes.Enum:
                    throw new NotSupportedException();
                case ValueTypes.DateTime:
                    Parameters.Add(new SqlParameter
                    {
                        ParameterName = parameterName,
                        DbType = DbType.DateTimeOffset,
                        Value = expression.GetValueAsDateTimeOffset(TreatTimeAsUtc)
                    });
                    break;
                case ValueTypes.String:
                    Parameters.Add(new SqlParameter(parameterName, expression.Value));
                    break;
                case ValueTypes.Integer:
                    Parameters.Add(new SqlParameter(parameterName, Int32.Parse(expression.Value)));
                    break;
                case ValueTypes.Bit:
                    Parameters.Add(new SqlParameter(parameterName, Boolean.Parse(expression.Value) ? 1 : 0));
                    break;
                default:
                    throw new ApplicationException("Unknown value type");
            }
        }

        /// <summary>
        /// These column types never take the IN path: operation values may be names that expand to
        /// several codes, and accessed-object values are JSON pairs turned into EXISTS subqueries.
        /// </summary>
        private bool IsSpecialCase(ColumnType columnType)
        {
            return columnType == ColumnType.Operation
                || columnType == ColumnType.AccessedObjectsList;
        }

        /// <summary>
        /// Each expression of the leaf is turned into one fragment by a builder chosen from the
        /// column type.
        /// </summary>
        private string GetDefaultExpression(Node node)
        {
            var expressions = new List<string>();

            foreach (var expr in node.Filter.Expressions)
            {
                switch (node.Filter.ColumnType)
                {
                    case ColumnType.Operation:
                        expressions.Add(GetExpressionStringForOperation(expr, node));
                        break;

                    case ColumnType.AccessedObjectsList:
                        expressions.Add(GetAccessListExpression(expr, node));
                        break;

                    default:
                        expressions.Add(GetExpressionPerValueType(expr, node));
                        break;
                };
            }

            // Expressions within one filter are ORed, and an inverted filter negates the whole
            // group, giving NOT (a OR b).
            return string.Format("({0})", WrapInNot(node, string.Join(" OR ", expressions.ToArray())));
        }

        /// <summary>
        /// A numeric value is inlined directly as an operation code; for example, "5" gives
        /// "Operation = 5". Any other value is matched by name, ignoring case, against every list
        /// in SqlOperation.List, and all SQL statement types of the matches are collected. The
        /// expression's operator is not consulted.
        /// </summary>
        private string GetExpressionStringForOperation(FilterExpression expression, Node node)
        {
            int operationCode;
            if(Int32.TryParse(expression.Value, out operationCode))
            {
                return string.Format("Operation = {0}", operationCode);
            }

            var allOps = SqlOperation.List.SelectMany(o => o.Value);
            var matchingOps = allOps.Where(o => String.Compare(expression.Value, o.Name, true) == 0);
            var flatSqlTypes = matchingOps.SelectMany(o => o.SqlStatementType.Select(t => (int)t)).ToArray();

            // With no match, "1 = 0" keeps the SQL valid and always false, instead of producing an
            // empty "IN ()".
            var operationConditionList = flatSqlTypes.Length == 0
                ? "1 = 0"
                : string.Format("Operation IN ({0})", String.Join<int>(",", flatSqlTypes));
            
            return operationConditionList;
        }

        private string WrapInNot(Node node, string sqlExpression)
        {
            return node.Filter.IsInverted 
                ? string.Format("NOT ({0})", sqlExpression) 
                : sqlExpression;
        }

		/// <summary>
		/// The parsed schema/name pair is cached in CustomValue, so later calls for the same
		/// expression skip JSON parsing. A parameter is added only for a non-empty part. The result
		/// tests both parts, only the name, or otherwise only the schema. For example, schema "dbo"
		/// and name "Ord%" give "SchemaName = @..._0 AND ObjectName LIKE @..._1".
		/// </summary>
		private string GetAccessListExpression(FilterExpression expression, Node node)
		{
			if (expression.CustomValue == null && !string.IsNullOrEmpty(expression.Value))
			{
				expression.CustomValue = UnpackXmlAccessListExpressionValue(expression.Value);
			}

			string[] triple = (string[])expression.CustomValue;

			string accessedObjectSchema = triple[0];
            string accessedObjectName = triple[1];

            string schemaParameter = string.Empty;
            string objectParameter = string.Empty;

            if (!string.IsNullOrEmpty(accessedObjectSchema))
            {
                schemaParameter = GetParameterName(node.Filter.Column);
                Parameters.Add(new SqlParameter(schemaParameter, accessedObjectSchema));
            }
            if(!string.IsNullOrEmpty(accessedObjectName))
            {
                objectParameter = GetParameterName(node.Filter.Column);
                Parameters.Add(new SqlParameter(objectParameter, accessedObjectName));
            }

            if (!string.IsNullOrEmpty(accessedObjectName) && !string.IsNullOrEmpty(accessedObjectSchema))
            {
                return string.Format(
                    "EXISTS(SELECT * FROM SelsaRen.AccessedObjectView WHERE EventId = source.Id AND SchemaName {0} {1} AND ObjectName {2} {3})",
                    GetImplicitLikeOperator(accessedObjectSchema.Contains('%')),
                    schemaParameter,
                    GetImplicitLikeOperator(accessedObjectName.Contains('%')),
                    objectParameter
                    );
            }

            if (!string.IsNullOrEmpty(accessedObjectName))
            {
                return string.Format(
                    "EXISTS(SELECT * FROM SelsaRen.AccessedObjectView WHERE EventId = source.Id AND ObjectName {0} {1})",
                    GetImplicitLikeOperator(accessedObjectName.Contains('%')),
                    objectParameter);
            }

            return string.Format(
                   "EXISTS(SELECT * FROM SelsaRen.AccessedObjectView WHERE EventId = source.Id AND SchemaName {0} {1})",
                   GetImplicitLikeOperator(accessedObjectSchema.Contains('%')),
                   schemaParameter);
		}

        /// <summary>
        /// If the value contains a '%' symbol evaluates as true
        /// then the operator will be LIKE
        /// otherwise =
        /// </summary>
        /// <param name="containsPercentSymbol"></param>
        private string GetImplicitLikeOperator(bool containsPercentSymbol)
        {
            // A '%' typed into the value makes it a LIKE pattern; any other value is matched
            // exactly with =.
            return AddCollationToOperator(containsPercentSymbol ? "LIKE" : "=");
        }

        private string AddCollationToOperator(string operatorString)
        {
            if (!this.CaseSensitive)
                return " COLLATE SQL_Latin1_General_CP1_CI_AS " + operatorString;
            return operatorString;
        }

        /// <summary>
        /// Expects a JSON array whose first element has ObjectSchema and ObjectName keys. Any
        /// failure, such as malformed JSON, a non-array value, an empty array or a missing key, is
        /// rethrown as an ApplicationException carrying the original as its inner exception.
        /// </summary>
        private object UnpackXmlAccessListExpressionValue(string jsonString)
        {
            System.Web.Script.Serialization.JavaScriptSerializer ser = new System.Web.Script.Serialization.JavaScriptSerializer();
            object[] jsonObj = null;
            try
            {
                jsonObj = ser.DeserializeObject(jsonString) as object[];

                return new[] { ((Dictionary<string, object>)jsonObj[0])["ObjectSchema"].ToString(),
                             ((Dictionary<string, object>)jsonObj[0])["ObjectName"].ToString() };
                
            }
            catch (Exception ex)
            {
                throw new ApplicationException("XML AccessList value not in correct format", ex);
            }
        }

        /// <summary>
        /// DateTime columns are handled entirely inside their case and return from there. String,
        /// Integer and Bit values fall through to the shared code below, which adds a single
        /// parameter.
        /// </summary>
        private string GetExpressionPerValueType(FilterExpression expression, Node node)
        {
            object value = null;

            switch (node.Filter.Column.ValueType)
            {
                case ValueTypes.Enum:
                    throw new NotSupportedException();

                case ValueTypes.DateTime:
                    if (expression.OperatorType == OperatorTypes.Between)
                    {
                        // values[0] is the start and values[1] the end. Each name is generated
                        // just before its Add, so with two existing parameters the pair gets the
                        // suffixes _2 and _3.
                        var values = expression.GetValueAsDateTimeOffsetPair(TreatTimeAsUtc).ToArray();

                        var startDateParameter = new SqlParameter
                        {
                            ParameterName = GetParameterName(node.Filter.Column),
                            DbType = DbType.DateTimeOffset,
                            Value = values[0]
                        };

                        Parameters.Add(startDateParameter);

                        var endDateParameter = new SqlParameter
                        {
                            ParameterName = GetParameterName(node.Filter.Column),
                            DbType = DbType.DateTimeOffset,
                            Value = values[1]
                        };

                        Parameters.Add(endDateParameter);

                        return expression.ToParameterizedSqlExpressionBetween(node.Filter.Column.Name, startDateParameter.ParameterName, endDateParameter.ParameterName);
                    }
                    else
                    {
                        var sqlParameter = new SqlParameter
                        {
                            ParameterName = GetParameterName(node.Filter.Column),
                            DbType = DbType.DateTimeOffset,
                            Value = expression.GetValueAsDateTimeOffset(TreatTimeAsUtc)
                        };

                        Parameters.Add(sqlParameter);

                        return expression.ToParameterizedSqlExpression(node.Filter.Column.Name, sqlParameter.ParameterName, null);
                    }
                    
                case ValueTypes.String:
                    value = expression.Value;
                    break;
                
                case ValueTypes.Integer:
                    value = Int32.Parse(expression.Value);
                    break;
                
                case ValueTypes.Bit:
                    value = Boolean.Parse(expression.Value) ? 1 : 0;
                    break;
                
                default:
                    throw new ApplicationException("Unknown value type");
            }

			var parameterName = GetParameterName(node.Filter.Column);

			Parameters.Add(new SqlParameter(parameterName, value));

            //If not "String", no meaning for colate sql_latin
            bool? caseSensitive = (node.Filter.Column.ValueType == ValueTypes.String)
                ? (bool?)CaseSensitive : null;

            return expression.ToParameterizedSqlExpression(node.Filter.Column.Name, parameterName, caseSensitive);
        }

        private string GetParameterName(Column column)
        {
            return String.Format("@{0}{1}_{2}", 
                String.IsNullOrEmpty(ParameterPrefix) 
                    ? string.Empty 
                    : (ParameterPrefix + "_"), 
                column.Type, 
                Parameters.Count);
        }
    }
}
