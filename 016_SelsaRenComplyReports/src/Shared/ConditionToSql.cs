/*
 * Turns a tree of filter conditions into either a parameterised SQL predicate or a readable
 * sentence for display. In SQL mode each value is added to the caller's parameter list under a
 * name built from the column and the list's current count. The same list must therefore be passed
 * through the whole tree to keep names unique. Each condition is prefixed with its logical
 * operator unless it is first in its group, and its NextConditions are rendered recursively as a
 * parenthesised group. EventSource and ObjectName get their own handling; other properties use the
 * shared operator templates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Shared.Alerts;

namespace SelsaRen.Comply.Reports.Shared
{
    public static class ConditionToSql
    {
        /// <summary>
        /// An empty list gives "". The first condition gets no operator prefix; each later one
        /// starts on a new line with its own AND or OR.
        /// </summary>
        public static string ToSql(this List<Condition> conditions, List<SqlParameterProxy> parameters, bool isUserFriendly)
        {
            var sql = "";
            if (conditions.Any())
            {
                var firstCondition = conditions.FirstOrDefault();
                sql += GetSqlExpression(firstCondition, parameters, true, isUserFriendly);
                foreach (var condition in conditions.Skip(1))
                {
                    sql += Environment.NewLine + GetSqlExpression(condition, parameters, false, isUserFriendly);
                }
            }
            return sql;
        }

        /// <summary>
        /// isUserFriendly defaults to false, so callers of this overload must pass a parameter list
        /// unless they ask for display text.
        /// </summary>
        public static string ToSql(this Condition condition, List<SqlParameterProxy> parameters, bool isFirst, bool isUserFriendly = false)
        {
            return GetSqlExpression(condition, parameters, isFirst, isUserFriendly);
        }

        /// <summary>
        /// The negative operators reuse the positive template text; the shown callers supply the
        /// negation by wrapping the result in NOT.
        /// </summary>
        public static Dictionary<MatchingOperation, string> FilterOperatorToSqlExpressionMapping = new Dictionary<MatchingOperation, string>
		{
            { MatchingOperation.Contains , "{0} LIKE '%' + {1} + '%'" },
            { MatchingOperation.NotContains , "{0} LIKE '%' + {1} + '%'" },
            { MatchingOperation.Equals , "{0} = {1}" },
            { MatchingOperation.GreaterThan , "{0} > {1}" },
            { MatchingOperation.LessThan , "{0} < {1}" },
            { MatchingOperation.NotEquals , "{0} = {1}" },
            { MatchingOperation.REGEX_LIKE , "{0} LIKE {1}" }
        };

        /// <summary>
        /// When there is more than one value, callers rewrite " is {1}" to " is one of ({1})",
        /// which matches only the Equals entry.
        /// </summary>
        public static Dictionary<MatchingOperation, string> UserFriendlyFilterOperatorFormats = new Dictionary<MatchingOperation, string>
		{
            { MatchingOperation.Contains , "{0} contains {1}" },
            { MatchingOperation.NotContains , "{0} doesn't contain {1}" },
            { MatchingOperation.Equals , "{0} is {1}" },
            { MatchingOperation.GreaterThan , "{0} is greater than {1}" },
            { MatchingOperation.LessThan , "{0} is less than {1}" },
            { MatchingOperation.NotEquals , "{0} isn't {1}" },
            { MatchingOperation.REGEX_LIKE , "{0} is like {1}" }
        };

        public static string GetSqlExpression(Condition condition, List<SqlParameterProxy> parameters, bool isFirst, bool isUserFriendly)
        {
            // Parameters are collected only in SQL mode, so only that mode requires a list.
            if (!isUserFriendly && parameters == null)
            {
                throw new ArgumentException("Parameter \"parameters\" can't be null when isUserFriendly = false");
            }

            // e.g. LogicalOperator Or on a condition that is not first gives the prefix "OR ".
            string sql = isFirst ? "" : "{0} ".FormatAuto(condition.LogicalOperator.ToString().ToUpper());

            List<string> filterExpressions = new List<string>();

            // With null Values, the condition contributes only its operator prefix and its nested
            // group.
            if (condition.Values != null)
            {
                if (condition.PropertyName == "EventSource")
                {
                    string eventSourceValuesString = "";
                    string eventSourceColumnExpression = ""; 
                    string filterExpression = "";

                    if(!isUserFriendly)
                    {
                        // Equals becomes IN and every other operation becomes NOT IN. The text
                        // values are converted to enum integers and joined inline, so no SQL
                        // parameters are added for EventSource.
                        if (condition.MatchingOperation == MatchingOperation.Equals)
                        {
                            filterExpression = "{0} IN ({1})";
                        }
                        else
                        {
                            filterExpression = "{0} NOT IN ({1})";
                        }

                        eventSourceColumnExpression = Column.Columns[ColumnType.EventSource].SourceExpressionAsString; 
                        eventSourceValuesString = string.Join(",", condition.Values.Select(v => (int) Common.EventSourceParameterValue.EnumFromText((string)v)));
                    }
                    else
                    {
                        filterExpression = UserFriendlyFilterOperatorFormats[condition.MatchingOperation];
                        
                        if (condition.Values.Count > 1)
                        {
                            filterExpression = filterExpression.Replace(" is {1}", " is one of ({1})");
                        }

                        eventSourceColumnExpression = Column.Columns[ColumnType.EventSource].NameForReport;
                        eventSourceValuesString = string.Join(",", condition.Values.Select(v => (string)v));
                    }

                    sql += filterExpression.With(eventSourceColumnExpression, eventSourceValuesString);
                }
                else if (condition.PropertyName == "ObjectName")
                {
                    sql += GetObjectNameSqlExpression(condition, parameters, isUserFriendly);
                }
                else
                {
                    string sqlExpressionForPropertyName = "";
                    string parameterName = "";
                    string filterExpression = "";

                    // e.g. property UserName, Equals, values a and b, empty list: gives "(UserName
                    // = @UserName_0 OR UserName = @UserName_1)" and adds two parameters.
                    if(!isUserFriendly)
                    {
                        foreach (object value in condition.Values)
                        {
                            filterExpression = FilterOperatorToSqlExpressionMapping[condition.MatchingOperation];
                            sqlExpressionForPropertyName = GetColumnIdentifier(condition.PropertyName);
                            // The name uses the list count before Add, so indexes keep rising
                            // across the whole tree.
                            var newParameterName = "@" + sqlExpressionForPropertyName + "_" + parameters.Count;
                            var newParameter = new SqlParameterProxy(newParameterName, value);
                            parameters.Add(newParameter);
                            parameterName = newParameterName;
                            if(filterExpression.Contains("{1}"))
                            {
                                filterExpressions.Add(filterExpression.With(sqlExpressionForPropertyName, parameterName));
                            }
                            else
                            {
                                filterExpressions.Add(filterExpression.With(sqlExpressionForPropertyName));
                            }
                        }
                        if (filterExpressions.Count > 0)
                        {
                            // The value tests are always joined with OR; the negative operations
                            // negate the whole group, e.g. NotEquals on a and b means the value is
                            // neither.
                            if (condition.MatchingOperation == MatchingOperation.NotContains || condition.MatchingOperation == MatchingOperation.NotEquals)
                            {
                                sql += "(NOT ({0}))".With(string.Join(" OR ", filterExpressions)); 
                            }
                            else
                            {
                                sql += "({0})".With(string.Join(" OR ", filterExpressions));
                            }
                        }
                    }
                    else
                    {
                        filterExpression = UserFriendlyFilterOperatorFormats[condition.MatchingOperation];
                        
                        // e.g. Equals with a and b gives "User name is one of ("a", "b")"; the
                        // other formats have no " is {1}" to rewrite.
                        if (condition.Values.Count > 1)
                        {
                            filterExpression = filterExpression.Replace(" is {1}", " is one of ({1})");
                        }

                        sqlExpressionForPropertyName = GetFriendlyNameForProperty(condition.PropertyName);
                        parameterName = string.Join(", ", condition.Values.Select(v => "\"{0}\"".FormatAuto(v)));

                        if (filterExpression.Contains("{1}"))
                        {
                            filterExpressions.Add(filterExpression.With(sqlExpressionForPropertyName, parameterName));
                        }
                        else
                        {
                            filterExpressions.Add(filterExpression.With(sqlExpressionForPropertyName));
                        }

                        if (filterExpressions.Count > 0)
                        {
                            // In display mode all values are in one phrase, so at most one
                            // expression exists.
                            sql += filterExpressions[0];
                        }
                    }
                }
            }
            
            string nextGroupLogicalOperatorSql = "";
            string nextConbinitionsSql = "";

            if (condition.NextConditions.Count > 0)
            {
                var nextConditionsFirstCondition = condition.NextConditions.FirstOrDefault();
                // The group's operator is emitted only when this condition produced text, so a
                // group under an empty first condition starts bare.
                if (!string.IsNullOrWhiteSpace(sql))
                {
                    nextGroupLogicalOperatorSql = "{0} ".FormatAuto(nextConditionsFirstCondition.LogicalOperator.ToString().ToUpper());
                }
                // The first nested condition is rendered as first, so its operator appears once,
                // before the parenthesis, and not again inside.
                nextConbinitionsSql += GetSqlExpression(nextConditionsFirstCondition, parameters, true, isUserFriendly);
                foreach (var nextCondition in condition.NextConditions.Skip(1))
                {
                    nextConbinitionsSql += Environment.NewLine + GetSqlExpression(nextCondition, parameters, false, isUserFriendly);
                }
            }
            if (nextConbinitionsSql.Count() > 0)
            {
                // e.g. "(A = @A_0)" followed by a group holding B joined with OR gives "(A =
                // @A_0)", then a new line with "OR ((B = @B_1))".
                sql += "{2}{0}({1})".With(nextGroupLogicalOperatorSql, nextConbinitionsSql, Environment.NewLine);
            }
            return sql;
        }

        private static string GetObjectNameSqlExpression(Condition condition, List<SqlParameterProxy> parameters, bool isUserFriendly)
        {
            string items = "";
            var operatorString = "";
            // Each value is tested against both the object-name column and the accessed-objects
            // list. In SQL mode one parameter serves both tests, and the list is always matched
            // with Contains.
            foreach (string item in condition.Values.Select(v => (string)v))
            {
                string objectNameColumnExpression = "";
                string accessedObjectColumnExpression = "";
                var objectNameColumnParameterValue = "";
                if (!isUserFriendly)
                {
                    objectNameColumnExpression = Column.Columns[ColumnType.ObjectName].SourceExpressionAsString;
                    var parameterName = "@" + objectNameColumnExpression + "_" + parameters.Count;
                    var parameter = new SqlParameterProxy(parameterName, item);
                    parameters.Add(parameter);
                    objectNameColumnParameterValue = FilterOperatorToSqlExpressionMapping[condition.MatchingOperation].With(objectNameColumnExpression, parameterName);

                    accessedObjectColumnExpression = FilterOperatorToSqlExpressionMapping[MatchingOperation.Contains].With(Column.Columns[ColumnType.AccessedObjectsList].SourceExpressionAsString, parameterName);
                }
                else
                {
                    objectNameColumnExpression = Column.Columns[ColumnType.ObjectName].NameForReport;
                    // In display mode the negative operations use their positive wording, because
                    // the NOT prefix below supplies the negation.
                    objectNameColumnParameterValue = UserFriendlyFilterOperatorFormats[condition.MatchingOperation == MatchingOperation.NotContains ? MatchingOperation.Contains : condition.MatchingOperation == MatchingOperation.NotEquals ? MatchingOperation.Equals : condition.MatchingOperation].With(objectNameColumnExpression, item);

                    accessedObjectColumnExpression = UserFriendlyFilterOperatorFormats[MatchingOperation.Contains].With(Column.Columns[ColumnType.AccessedObjectsList].SourceExpressionAsString, item);
                }

                // For negative operations each value's pair is prefixed with NOT and the pairs are
                // joined with AND, so no value may match; positive pairs are joined with OR.
                bool isNot = condition.MatchingOperation == MatchingOperation.NotContains || condition.MatchingOperation == MatchingOperation.NotEquals;

                if (!string.IsNullOrWhiteSpace(items))
                {
                    operatorString = " {0} ".FormatAuto(isNot ? " AND " : " OR ");
                }

                // e.g. Contains with one value gives "((O LIKE '%' + @O_0 + '%' OR L LIKE '%' +
                // @O_0 + '%'))", where O and L are the two column expressions.
                items += "{3}{0}({1} OR {2})".With(isNot ? "NOT " : "", objectNameColumnParameterValue, accessedObjectColumnExpression, operatorString);
            }      
            return "({0})".With(items);
        }

        private static string GetColumnIdentifier(string propertyName)
        {
            // Only non-empty names made of letters, digits and underscores pass, because the name
            // is spliced into the SQL text and into the parameter names.
            if (string.IsNullOrEmpty(propertyName) || !propertyName.All(c => char.IsLetterOrDigit(c) || c == '_'))
            {
                throw new ArgumentException("Invalid property name in filter condition");
            }
            return propertyName;
        }

        private static string GetFriendlyNameForProperty(string p)
        {
            if (p == "ObjectType")
            {
                return "Object type";
            }
            else if (p == "FullName")
            {
                return "Full name";
            }
            else
            {
                // Enum.Parse throws ArgumentException for a name that is not a ColumnType member.
                return Column.Columns[(ColumnType)Enum.Parse(typeof(ColumnType), p)].NameForReport;
            }
        }
    }
}
