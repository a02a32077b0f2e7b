/*
 * Represents one filter condition as an operator type plus a string value, and renders it as SQL
 * text or parses the value back into dates. The operator's SQL format string is looked up from
 * OperatorDefinition.List by OperatorType. It is then filled either with quoted literals
 * (ToSqlExpression) or with column and parameter names supplied by the caller (the parameterized
 * methods). A Between value packs two dates into one string joined by the pair separator.
 * FormatDateTimePairAsExpressionValue writes that string, and ToSqlExpression and
 * GetValueAsDateTimeOffsetPair read it, so all three must agree on format and separator.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using SelsaRen.Comply.Reports.Shared.Columns;

namespace SelsaRen.Comply.Reports.Custom.Filtering.Expressions
{
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class FilterExpression
	{
		/// <summary>
		/// Minute-precision format used both when packing date filter values and when parsing them
		/// back.
		/// </summary>
		public const string DATETIME_PACKING_FORMAT = "yyyy-MM-dd HH:mm";
		/// <summary>
		/// Separates the two bounds of a Between value; this format never produces the character,
		/// so the split is unambiguous.
		/// </summary>
		public const string DATETIME_PAIR_SEPARATOR = "%";
		public const string STRING_PACKING_SEPARATOR = "&%&";
		public const string STRING_PACKING_QUOTE = "'";

		public OperatorTypes OperatorType { get; set; }

		/// <summary>
		/// Searched on every access. If no definition has a matching type this is null, and the
		/// SQL-building methods that read SqlFormatString then throw NullReferenceException.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public OperatorDefinition Operator { get { return OperatorDefinition.List.Where(o => o.Type == OperatorType).FirstOrDefault(); } }

		public string Value { get; set; }

		public static FilterExpression[] FromJsonObjectArray(object[] jsonExpressionsArray, Column column)
		{
			// An element that isn't a Dictionary<string, object> becomes null through the as cast,
			// so FromJsonExpression then throws when indexing it.
			return jsonExpressionsArray.Select(expressionDict => FromJsonExpression(expressionDict as Dictionary<string, object>, column)).ToArray();
		}

		/// <summary>
		/// Reads the Operator and Value keys; a missing key throws KeyNotFoundException and a null
		/// value throws on ToString.
		/// </summary>
		public static FilterExpression FromJsonExpression(Dictionary<string, object> expressionDict, Column column)
		{
			return new FilterExpression
				{
					OperatorType = OperatorDefinition.GetOperatorTypeFromString(expressionDict["Operator"].ToString()),
					Value = expressionDict["Value"].ToString()
				};
		}

		public override string ToString()
		{
			return ToSqlExpression("@Parameter");
		}

		public string ToSqlExpression(string parameterName)
		{
			if (OperatorType == OperatorTypes.Between)
			{
				// Splits at the first separator only, into at most two parts. A value with no
				// separator yields one part, and the upper bound then becomes the empty literal
				// ''. Format slot {0} gets the parameter name, and {1} and {2} get the bounds.
				var parts = Value.Split(DATETIME_PAIR_SEPARATOR.ToCharArray(), 2);
				return string.Format(Operator.SqlFormatString, parameterName, AsSqlStringLiteral(parts[0]), AsSqlStringLiteral(parts.ElementAtOrDefault(1) ?? string.Empty));
			}
			// Other operators get the whole value as a single quoted literal in slot {1}.
			return string.Format(Operator.SqlFormatString, parameterName, AsSqlStringLiteral(Value));
		}

		/// <summary>
		/// Puts the column name and both parameter names straight into the format string, for
		/// callers that bind the bounds as SQL parameters instead of literals.
		/// </summary>
		public string ToParameterizedSqlExpressionBetween(string columnName, string parameterName1, string parameterName2)
		{
			if (OperatorType == OperatorTypes.Between) return string.Format(Operator.SqlFormatString, columnName, parameterName1, parameterName2);
			throw new Exception("Can't call this method with current operator type, only with operator type between.");
		}

		public string ToParameterizedSqlExpression(string columnName, string parameterName1, bool? caseSensitive)
		{
			// Slot {0} is the column name, with a collation clause when case-insensitive matching
			// is asked for, and slot {1} is the parameter name.
			return string.Format(Operator.SqlFormatString, AddCollationToColumnName(columnName, caseSensitive), parameterName1);
		}

		private string AddCollationToColumnName(string columnName, bool? caseSensitive)
		{
			// Null and true both leave the column unchanged; only false appends the
			// case-insensitive SQL Server collation, e.g. Name becomes Name COLLATE
			// SQL_Latin1_General_CP1_CI_AS.
			if (caseSensitive == null || caseSensitive.Value) return columnName;
			return columnName + " COLLATE SQL_Latin1_General_CP1_CI_AS";
		}

		private string AsSqlStringLiteral(object value)
		{
			// Wraps the text in single quotes and doubles each embedded quote, so it's becomes
			// 'it''s'.
			return String.Format("'{0}'", value.ToString().Replace("'", "''"));
		}

		public DateTimeOffset GetValueAsDateTimeOffset(bool treatTimeAsUtc)
		{
			// ParseExact requires exactly the packing format and throws FormatException otherwise.
			var dateTime = DateTime.ParseExact(this.Value, DATETIME_PACKING_FORMAT, CultureInfo.InvariantCulture);
			if (treatTimeAsUtc)
			{
				var dateTimeOffset = new DateTimeOffset(DateTime.SpecifyKind(dateTime, DateTimeKind.Utc));
				return dateTimeOffset;
			}
			// The parsed DateTime has Unspecified kind, so the implicit conversion gives it the
			// local machine's offset.
			return dateTime;
		}

		public DateTimeOffset[] GetValueAsDateTimeOffsetPair(bool treatTimeAsUtc)
		{
			// Unlike ToSqlExpression, this split has no count limit: extra parts are ignored, and
			// a value without a separator throws IndexOutOfRangeException on dateTimes[1].
			var dateTimes = this.Value.Split(DATETIME_PAIR_SEPARATOR.ToCharArray());
			var between_lower = DateTime.ParseExact(dateTimes[0], DATETIME_PACKING_FORMAT, CultureInfo.InvariantCulture);
			var between_upper = DateTime.ParseExact(dateTimes[1], DATETIME_PACKING_FORMAT, CultureInfo.InvariantCulture);
			if (treatTimeAsUtc)
			{
				return new[]
					{
						new DateTimeOffset(DateTime.SpecifyKind(between_lower, DateTimeKind.Utc)),
						new DateTimeOffset(DateTime.SpecifyKind(between_upper, DateTimeKind.Utc))
					};
			}
			return new DateTimeOffset[] { between_lower, between_upper };
		}

		/// <summary>
		/// The format drops seconds and smaller units, and the result has the lower%upper form that
		/// the Between readers above expect.
		/// </summary>
		public static string FormatDateTimePairAsExpressionValue(DateTime dateTime, DateTime dateTime_2)
		{
			// The invariant culture is used for formatting, matching parsing.
			return dateTime.ToString(DATETIME_PACKING_FORMAT, CultureInfo.InvariantCulture) + DATETIME_PAIR_SEPARATOR + dateTime_2.ToString(DATETIME_PACKING_FORMAT, CultureInfo.InvariantCulture);
		}

		public object CustomValue { get; set; }
	}
}
