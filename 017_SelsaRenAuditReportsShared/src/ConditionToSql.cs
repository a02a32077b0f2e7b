/*
 * Turns a tree of alert Condition objects into either a parameterized SQL WHERE fragment or a
 * readable sentence for display, chosen by isUserFriendly. GetSqlExpression handles one condition:
 * an AND/OR prefix, then its own value test, then its NextConditions, built recursively inside a
 * parenthesized group. The ToSql extensions feed it lists or single conditions. In SQL mode each
 * value becomes a SqlParameterProxy appended to one shared list, and each parameter name ends with
 * the list's count at that moment, so the same list must be passed through the whole build to keep
 * names unique.
 */
using SelsaRen.Audit.Reports.Shared.Properties;
using SelsaRen.Audit.Shared.Alerts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Audit.Reports.Shared
{
    public static class ConditionToSql
    {
        public static Dictionary<MatchingOperation, string> FilterOperatorToSqlExpressionMapping = new Dictionary<MatchingOperation, string>
        {
            {MatchingOperation.Contains, "{0} LIKE '%' + {1} + '%'"},
            {MatchingOperation.NotContains, "{0} LIKE '%' + {1} + '%'"},
            {MatchingOperation.Equals, "{0} = {1}"},
            {MatchingOperation.GreaterThan, "{0} > {1}"},
            {MatchingOperation.LessThan, "{0} < {1}"},
            {MatchingOperation.NotEquals, "{0} = {1}"}
        };




        /// <summary>
        /// Of these phrases only Equals contains " is {1}", which the multi-value rewrite to "is
        /// one of" below depends on.
        /// </summary>
        public static Dictionary<MatchingOperation, string> UserFriendlyFilterOperatorFormats = new Dictionary<MatchingOperation, string>
        {
            {MatchingOperation.Contains, "{0} contains {1}"},
            {MatchingOperation.NotContains, "{0} doesn't contain {1}"},
            {MatchingOperation.Equals, "{0} is {1}"},
            {MatchingOperation.GreaterThan, "{0} is greater than {1}"},
            {MatchingOperation.LessThan, "{0} is less than {1}"},
            {MatchingOperation.NotEquals, "{0} isn't {1}"}
        };

        /// <summary>
        /// Builds one condition and, recursively, its children. isFirst suppresses the leading
        /// AND/OR so a group never starts with an operator. parameters may be null only in
        /// user-friendly mode, where nothing is added to it.
        /// </summary>
        public static string GetSqlExpression(Condition condition, List<SqlParameterProxy> parameters, bool isFirst, bool isUserFriendly)
        {
            if (!isUserFriendly && parameters == null)
                throw new ArgumentException("Parameter \"parameters\" can't be null when isUserFriendly = false");

            // e.g. a non-first condition whose LogicalOperator is Or starts with "OR ".
            string ret = isFirst ? "" : string.Format("{0} ", condition.LogicalOperator.ToString().ToUpper());

            bool hasParentheses = false;
            // Wraps the condition together with its children only when it has a property, is not
            // first and has children, so the prefix applies to the whole group; the matching ")"
            // is appended at the end.
            if (!string.IsNullOrEmpty(condition.PropertyName) &&
                !string.IsNullOrEmpty(ret) &&
                condition.HasChildren)
            {
                ret += " (";
                hasParentheses = true;
            }

            List<string> expressions = new List<string>();

            // When Values is null the value test is skipped, but children are still processed
            // below.
            if (condition.Values != null)
            {

                // EventSource values arrive as display text; they are turned into integer enum
                // values and placed inline in an IN list instead of being passed as parameters.
                if (condition.PropertyName == "EventSource")
                {
                    string values = "";
                    string formatWithMultipleValues = "";
                    string format = "";
                    if (!isUserFriendly)
                    {
                        if (condition.MatchingOperation == MatchingOperation.Equals)
                        {
                            formatWithMultipleValues = "{0} IN ({1})";
                        }
                        else
                        {
                            // Any operation other than Equals becomes NOT IN.
                            formatWithMultipleValues = "{0} NOT IN ({1})";
                        }
                        format = Column.Columns[ColumnType.EventSource].SourceExpressionAsString;
                        // Each value must be a string that EnumFromText accepts; the cast to
                        // string throws InvalidCastException for any other type.
                        values = string.Join(",", condition.Values.Select(v => (int)EventSourceParameterValue.EnumFromText((string)v)));
                    }
                    else
                    {
                        // Indexing throws KeyNotFoundException for an operation missing from the
                        // map.
                        formatWithMultipleValues = UserFriendlyFilterOperatorFormats[condition.MatchingOperation];
                        if (condition.Values.Count > 1)
                            formatWithMultipleValues = formatWithMultipleValues.Replace(" is {1}", " is one of ({1})");
                        format = Column.Columns[ColumnType.EventSource].NameForReport;
                        values = string.Join(",", condition.Values.Select(v => (string)v));
                    }
                    ret += string.Format(formatWithMultipleValues, format, values);
                }
                else if (condition.PropertyName == "ObjectName")
                {
                    ret += GetObjectNameSqlExpression(condition, parameters, isUserFriendly);
                }
                else
                {
                    string propertyName = "";
                    string paramName = "";
                    string format = "";
                    if (!isUserFriendly)
                    {
                        // Adds one parameter and one test per value; e.g. LoginName Equals [a, b]
                        // with an empty list adds @LoginName_0 and @LoginName_1 and gives
                        // ([LoginName] = @LoginName_0 OR [LoginName] = @LoginName_1).
                        foreach (object value in condition.Values)
                        {
                            format = FilterOperatorToSqlExpressionMapping[condition.MatchingOperation];

                            propertyName = QuoteIdentifier(condition.PropertyName);
                            // The name part keeps only letters, digits and underscores, and the
                            // count suffix keeps names distinct across the whole shared list.
                            string newParamName = "@" + GetParameterNamePart(condition.PropertyName) + "_" + parameters.Count;
                            SqlParameterProxy parameter = new SqlParameterProxy(newParamName, value);
                            parameters.Add(parameter);
                            paramName = newParamName;

                            if (format.Contains("{1}"))
                            {
                                expressions.Add((string.Format(format, propertyName, paramName)));
                            }
                            else
                            {
                                expressions.Add((string.Format(format, propertyName)));
                            }
                        }

                        if (expressions.Count > 0)
                        {
                            // Negated operations wrap the OR of positive tests in NOT, so
                            // NotEquals [a, b] matches rows equal to neither value: (NOT
                            // ([LoginName] = @LoginName_0 OR [LoginName] = @LoginName_1)).
                            if (condition.MatchingOperation == MatchingOperation.NotContains || condition.MatchingOperation == MatchingOperation.NotEquals)
                            {
                                ret += string.Format("(NOT ({0}))", string.Join(" OR ", expressions));
                            }
                            else
                            {
                                ret += string.Format("({0})", string.Join(" OR ", expressions));
                            }
                        }
                    }
                    else
                    {
                        // Friendly mode yields one phrase for all values; e.g. Equals [a, b] gives
                        // <name> is one of ("a", "b"), where <name> is the column's NameForReport.
                        format = UserFriendlyFilterOperatorFormats[condition.MatchingOperation];

                        if (condition.Values.Count > 1)
                            format = format.Replace(" is {1}", " is one of ({1})");

                        propertyName = GetFriendlyNameForProperty(condition.PropertyName);
                        paramName = string.Join(", ", condition.Values.Select(v => string.Format("\"{0}\"", v)));
                        if (format.Contains("{1}"))
                        {
                            expressions.Add((string.Format(format, propertyName, paramName)));
                        }
                        else
                        {
                            expressions.Add((string.Format(format, propertyName)));
                        }

                        if (expressions.Count > 0)
                            ret += expressions[0];
                    }
                }
            }
            string nextConditionResult = "";
            string logicalOperatorPart = "";

            // The first child is built with isFirst set, so it has no prefix of its own; its
            // operator goes in front of the whole group instead, and only if this condition
            // already produced text. Later children carry their own prefixes and start on new
            // lines.
            if (condition.NextConditions.Count > 0)
            {
                Condition firstCondition = condition.NextConditions.FirstOrDefault();
                if (!string.IsNullOrWhiteSpace(ret))
                    logicalOperatorPart = string.Format("{0} ", firstCondition.LogicalOperator.ToString().ToUpper());

                // Passes the shared parameters list, so child parameter numbers continue after
                // this condition's.
                nextConditionResult += GetSqlExpression(firstCondition, parameters, true, isUserFriendly);

                foreach (Condition cond in condition.NextConditions.Skip(1))
                {
                    nextConditionResult +=
                        Environment.NewLine + GetSqlExpression(cond, parameters, false, isUserFriendly);
                }

            }

            // e.g. "([LoginName] = @LoginName_0)" with one And child on DatabaseName becomes that
            // text, a newline, then AND (([DatabaseName] = @DatabaseName_1)).
            if (nextConditionResult.Count() > 0)
                ret += string.Format("{2}{0}({1})", logicalOperatorPart, nextConditionResult, Environment.NewLine);


            if (hasParentheses)
                ret += ")";

            return ret;
        }

        /// <summary>
        /// Joins top-level conditions with newlines; each one after the first carries its own
        /// AND/OR prefix. An empty list yields an empty string.
        /// </summary>
        public static string ToSql(this List<Condition> conditions, List<SqlParameterProxy> parameters, bool isUserFriendly)
        {
            string ret = "";
            if (conditions.Any())
            {
                Condition firstCondition = conditions.FirstOrDefault();
                ret += GetSqlExpression(firstCondition, parameters, true, isUserFriendly);
                foreach (Condition cond in conditions.Skip(1))
                {
                    ret +=
                        Environment.NewLine + GetSqlExpression(cond, parameters, false, isUserFriendly);
                }

            }
            return ret;
        }

        /// <summary>
        /// isUserFriendly defaults to false, so a call that omits it needs a non-null parameters
        /// list.
        /// </summary>
        public static string ToSql(this Condition condition, List<SqlParameterProxy> parameters, bool isFirst, bool isUserFriendly = false)
        {
            return GetSqlExpression(condition, parameters, isFirst, isUserFriendly);
        }

        /// <summary>
        /// Bracket-quotes a T-SQL identifier, doubling any closing bracket; e.g. a]b becomes
        /// [a]]b].
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// e.g. "Start Time" gives "StartTime"; this is used only for the parameter name, not for
        /// the column.
        /// </summary>
        private static string GetParameterNamePart(string name)
        {
            return new string(name.Where(c => char.IsLetterOrDigit(c) || c == '_').ToArray());
        }

        /// <summary>
        /// ObjectType and FullName have fixed labels. Any other name must parse as a ColumnType
        /// that is present in the catalog, or Enum.Parse or the indexer throws.
        /// </summary>
        private static string GetFriendlyNameForProperty(string p)
        {
            if (p == "ObjectType")
                return "Object type";
            if (p == "FullName")
                return "Full name";
            return Column.Columns[(ColumnType)Enum.Parse(typeof(ColumnType), p)].NameForReport;
        }

        private static string GetObjectNameSqlExpression(Condition condition, List<SqlParameterProxy> parameters, bool isUserFriendly)
        {
            string value = "";
            string logicalOp = "";
            //for objectname we have to search both objectname and all names executed under accessedobjectslist
            foreach (string v in condition.Values.Select(v => (string)v))
            {
                string propertyName = "";
                string format = "";
                string formatAccObj = "";
                if (!isUserFriendly)
                {
                    propertyName = Column.Columns[ColumnType.ObjectName].SourceExpressionAsString;

                    // The parameter name uses the source name as it stands, without passing
                    // through GetParameterNamePart.
                    string newParamName = "@" + propertyName + "_" + parameters.Count;
                    SqlParameterProxy parameter = new SqlParameterProxy(newParamName, v);
                    parameters.Add(parameter);

                    format = FilterOperatorToSqlExpressionMapping[condition.MatchingOperation];
                    // The AccessedObjectsList side always uses substring matching, whatever the
                    // condition's operation.
                    formatAccObj = FilterOperatorToSqlExpressionMapping[MatchingOperation.Contains];

                    format = string.Format(format, propertyName, newParamName);
                    formatAccObj = string.Format(formatAccObj, Column.Columns[ColumnType.AccessedObjectsList].SourceExpressionAsString, newParamName);
                }
                else
                {
                    propertyName = Column.Columns[ColumnType.ObjectName].NameForReport;

                    // Negated operations use their positive phrases here, because the NOT prefix
                    // added below supplies the negation.
                    format = string.Format(UserFriendlyFilterOperatorFormats[condition.MatchingOperation == MatchingOperation.NotContains ? MatchingOperation.Contains : condition.MatchingOperation == MatchingOperation.NotEquals ? MatchingOperation.Equals : condition.MatchingOperation], propertyName, v);
                    formatAccObj = string.Format(UserFriendlyFilterOperatorFormats[MatchingOperation.Contains],
                        Column.Columns[ColumnType.AccessedObjectsList].SourceExpressionAsString, v);

                }
                // Negated pairs each get NOT and are joined by AND, so no value may match either
                // column; positive pairs are joined by OR.
                bool isNegative = condition.MatchingOperation == MatchingOperation.NotContains || condition.MatchingOperation == MatchingOperation.NotEquals;

                // logicalOp stays empty for the first value, so joining starts from the second
                // value.
                if (!string.IsNullOrWhiteSpace(value))
                    logicalOp = string.Format(" {0} ", isNegative ? " AND " : " OR ");

                value += string.Format("{3}{0}({1} OR {2})",
                    isNegative ? "NOT " : "", format, formatAccObj, logicalOp);

            }
            return string.Format("({0})", value);
        }

    }
}
