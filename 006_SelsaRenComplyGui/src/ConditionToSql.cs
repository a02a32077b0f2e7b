using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Shared.Alerts;

namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// The advanced filter's SQL preview of a condition tree (016/017's ConditionToSql take other conditions or report columns):
    /// one term per value OR-ed, negative operations wrapped in NOT, child conditions as a group after their parent.
    /// </summary>
    public static class ConditionToSql
    {
        static readonly Dictionary<MatchingOperation, string> Patterns = new Dictionary<MatchingOperation, string>
        {
            { MatchingOperation.Contains, "{0} LIKE '%' + {1} + '%'" },
            { MatchingOperation.NotContains, "{0} LIKE '%' + {1} + '%'" },
            { MatchingOperation.GreaterThan, "{0} > {1}" },
            { MatchingOperation.LessThan, "{0} < {1}" }
        };

        /// <summary>
        /// With replaceParameters the values stand in the text as literals, else as parameters @Property_n.
        /// </summary>
        public static string ToSql(this List<Condition> conditions, bool replaceParameters)
        {
            int count = 0;
            return ToSql(conditions, replaceParameters, ref count);
        }

        static string ToSql(List<Condition> conditions, bool replaceParameters, ref int count)
        {
            var lines = new List<string>();
            foreach (var condition in conditions)
            {
                string sql = lines.Count == 0 ? "" : condition.LogicalOperator.ToString().ToUpper() + " ";
                if (condition.Values != null && condition.Values.Count > 0)
                {
                    string pattern;
                    if (!Patterns.TryGetValue(condition.MatchingOperation, out pattern))
                    {
                        pattern = "{0} = {1}";
                    }
                    var terms = new List<string>();
                    foreach (var value in condition.Values)
                    {
                        terms.Add(string.Format(pattern, "[" + condition.PropertyName + "]",
                            replaceParameters ? "N'" + Convert.ToString(value).Replace("'", "''") + "'" : "@" + condition.PropertyName + "_" + count++));
                    }
                    bool isNot = condition.MatchingOperation == MatchingOperation.NotEquals || condition.MatchingOperation == MatchingOperation.NotContains;
                    sql += (isNot ? "(NOT ({0}))" : "({0})").Replace("{0}", string.Join(" OR ", terms));
                }
                if (condition.NextConditions != null && condition.NextConditions.Count > 0)
                {
                    sql += Environment.NewLine + condition.NextConditions.First().LogicalOperator.ToString().ToUpper() + " (" + ToSql(condition.NextConditions, replaceParameters, ref count) + ")";
                }
                lines.Add(sql);
            }
            return string.Join(Environment.NewLine, lines);
        }
    }
}
