/*
 * Holds one filter condition as an operator type plus a packed string value, and turns it into SQL
 * text or typed dates. Date values use a fixed minute-precision invariant format. A range packs
 * two such dates joined by a percent sign, which FormatDateTimePairAsExpressionValue writes and
 * GetValueAsDateTimeOffsetPair reads back. SQL can be built with the value inlined as a quoted
 * literal, or with caller-supplied parameter names placed into the operator's format string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SelsaRen.Comply.Reports.Shared.Columns;
using System.Globalization;

namespace SelsaRen.Comply.Reports.Custom.Filtering.Expressions
{
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class FilterExpression
    {
        /// <summary>
        /// Minute precision: seconds are dropped when packing, and ParseExact rejects any value
        /// that carries them.
        /// </summary>
        public const string DATETIME_PACKING_FORMAT = "yyyy-MM-dd HH:mm";
        public const string DATETIME_PAIR_SEPARATOR = "%";
        public const string STRING_PACKING_SEPARATOR = "&%&";
        public const string STRING_PACKING_QUOTE = "'";

        public OperatorTypes OperatorType { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public OperatorDefinition Operator { get { return OperatorDefinition.List.Where(o => o.Type == OperatorType).FirstOrDefault(); } }
        public string Value { get; set; }

        public static FilterExpression[] FromJsonObjectArray(Object[] jsonExpressionsArray, Column column)
        {
            // Each element must be a string-keyed dictionary; anything else becomes null through
            // the as-cast and then fails on the key lookup.
            return jsonExpressionsArray.Select(expressionDict => FromJsonExpression(expressionDict as Dictionary<string, object>, column)).ToArray();
        }

        public static FilterExpression FromJsonExpression(Dictionary<string, object> expressionDict, Column column)
        {
            // The Operator and Value keys are both required, and a missing key throws
            // KeyNotFoundException; the operator text is mapped to its enum by OperatorDefinition.
            return (new FilterExpression()
            {
                OperatorType = OperatorDefinition.GetOperatorTypeFromString(expressionDict["Operator"].ToString()),
                Value = expressionDict["Value"].ToString()
            });
        }

        public override string ToString()
        {
            return ToSqlExpression("@Parameter");
        }

        public string ToSqlExpression(string parameterName)
        {
            if (OperatorType == OperatorTypes.Between)
            {
                // Splits at the first percent sign only, so "a%b%c" yields 'a' and 'b%c'; with no
                // separator at all, the upper bound becomes an empty literal.
                var parts = this.Value.Split(DATETIME_PAIR_SEPARATOR.ToCharArray(), 2);
                return String.Format(Operator.SqlFormatString, parameterName, AsSqlStringLiteral(parts[0]), AsSqlStringLiteral(parts.ElementAtOrDefault(1) ?? string.Empty));
            }
            return String.Format(Operator.SqlFormatString, parameterName, AsSqlStringLiteral(this.Value));
        }

        public string ToParameterizedSqlExpressionBetween(string columnName, string parameterName1, string parameterName2)
        {
            if (OperatorType == OperatorTypes.Between)
            {
                return String.Format(Operator.SqlFormatString, columnName, parameterName1, parameterName2);
            }
            else
            {
                throw new System.Exception("Can't call this method with current operator type, only with operator type between.");
            }
        }

        public string ToParameterizedSqlExpression(string columnName, string parameterName1, bool? caseSensitive)
        {
            // Format slot 0 receives the column, with the optional collation, and slot 1 receives
            // the parameter name.
            return String.Format(Operator.SqlFormatString, AddCollationToColumnName(columnName, caseSensitive), parameterName1);
        }

        private string AddCollationToColumnName(string columnName, bool? caseSensitive)
        {
            // Null and true both leave the column unchanged; only an explicit false adds the
            // case-insensitive collation.
            if (caseSensitive == null || caseSensitive.Value == true)
                return columnName;

            return columnName + " COLLATE SQL_Latin1_General_CP1_CI_AS";
        }

        private string AsSqlStringLiteral(object value)
        {
            // Doubles embedded single quotes, so it's becomes 'it''s'.
            return String.Format("'{0}'", value.ToString().Replace("'", "''"));
        }

        public DateTimeOffset GetValueAsDateTimeOffset(bool treatTimeAsUtc)
        {
            var dateTime = DateTime.ParseExact(Value, DATETIME_PACKING_FORMAT, CultureInfo.InvariantCulture);
            if (treatTimeAsUtc)
            {
                var result = new DateTimeOffset(DateTime.SpecifyKind(dateTime, DateTimeKind.Utc));
                return result;
            }
            // The parsed DateTime has unspecified kind, and the implicit conversion treats it as
            // local time, so the offset is the machine's local offset.
            return dateTime;
        }

        public DateTimeOffset[] GetValueAsDateTimeOffsetPair(bool treatTimeAsUtc)
        {
            // Unlike ToSqlExpression, this splits on every percent sign and reads two parts; a
            // value without the separator throws IndexOutOfRangeException.
            string[] value = this.Value.Split(DATETIME_PAIR_SEPARATOR.ToCharArray());
            var dateTime_1 = DateTime.ParseExact(value[0], DATETIME_PACKING_FORMAT, CultureInfo.InvariantCulture);
            var dateTime_2 = DateTime.ParseExact(value[1], DATETIME_PACKING_FORMAT, CultureInfo.InvariantCulture);
            if (treatTimeAsUtc)
            {
                return new DateTimeOffset[]{
                    new DateTimeOffset(DateTime.SpecifyKind(dateTime_1, DateTimeKind.Utc)),
                    new DateTimeOffset(DateTime.SpecifyKind(dateTime_2, DateTimeKind.Utc))
                };
            }
            return new DateTimeOffset[] { dateTime_1, dateTime_2 };
        }

        public static string FormatDateTimePairAsExpressionValue(DateTime dateTime, DateTime dateTime_2)
        {
            // The invariant culture is used for formatting, matching parsing.
            return dateTime.ToString(DATETIME_PACKING_FORMAT, CultureInfo.InvariantCulture) + DATETIME_PAIR_SEPARATOR + dateTime_2.ToString(DATETIME_PACKING_FORMAT, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Filters.GetObjectFilter sets this instead of Value, storing a two-element array of the
        /// schema name and the object name.
        /// </summary>
        public object CustomValue { get; set; }
    }
}
