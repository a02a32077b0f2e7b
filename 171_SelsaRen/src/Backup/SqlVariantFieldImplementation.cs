/*
 * Represents a sql_variant column by wrapping another Field that holds the actual typed value.
 * Value access, visitor dispatch and hashing all go to that inner field, so a visitor sees the
 * inner concrete type rather than this wrapper. Only three things are added here: the type
 * declaration names the inner type inside a SQL comment, the SQL literal is wrapped in a CAST to
 * SQL_VARIANT, and comparison first orders by inner type.
 */
#region Using directives

using System;
using System.Text;
using System.Runtime.Serialization;

using SelsaRen.Engine;
using SelsaRen.Common;

#endregion

namespace SelsaRen.Backup
{
	#region Field implementation

	[Serializable()]
	internal sealed class SqlVariantFieldImplementation : Field
	{
		private Field m_value;

		public override sealed object GetValue()
		{
			return m_value.GetValue();
		}

		public override sealed object Accept(IFieldVisitor visitor)
		{
			// Delegates to the inner field, so for example FieldToStringVisitor formats an inner
			// SqlInt32 exactly as it would a plain int column.
			return m_value.Accept(visitor);
		}

		public sealed override int GetHashCode()
		{
			return m_value.GetHashCode();
		}

		public SqlVariantFieldImplementation(
			SerializationInfo info,
			StreamingContext context
			)
			: base(
			info,
			context
			)
		{
		}

		public override string SqlServerTypeDeclaration
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(base.SqlServerTypeDeclaration);
				if (m_value != null)
				{
					sb.Append(START_SQL_COMMENT);
					sb.Append(m_value.SqlServerTypeDeclaration);
					sb.Append(END_SQL_COMMENT);
				}
				return sb.ToString();
			}
		}

		/// <summary>
		/// The invalid and null checks come first, so m_value is read only for a valid, non-null
		/// field. An inner literal of 42 produces "CAST(42 AS SQL_VARIANT)".
		/// </summary>
		public sealed override string GetValueAsSqlString()
		{
			if (!IsValid)
			{
				return Field.INVALID_VALUE_STRING;
			}

			if (IsNull)
			{
				return Field.NULL_STRING;
			}

			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(START_CAST_AS_SQL_VARIANT);
			stringBuilder.Append(m_value.GetValueAsSqlString());
			stringBuilder.Append(END_CAST_AS_SQL_VARIANT);

			return stringBuilder.ToString();
		}

		#region Auxilliary methods

		/// <summary>
		/// The other field is read as the same wrapper class, and its inner field is what gets
		/// compared.
		/// </summary>
		protected sealed override int CompareToVirtual(IField otherIField)
		{
			Field otherValue = (otherIField as SqlVariantFieldImplementation).m_value;

			// if they store different value types, 
			// then we cannot compare the underlying values
			if (m_value.Type != otherValue.Type)
			{
				// Different inner types are ordered by the numeric Type value. For example, types
				// 5 and 9 give -1, and 9 and 5 give 1.
				int result = -1;
				if ((int)m_value.Type >= (int)otherValue.Type)
				{
					result = -result;
				}
				return result;
			}

			ReferenceComparisonHelper.ReferenceComparisonResult referenceComparisonResult =
				ReferenceComparisonHelper.ReferenceComparison(
					m_value,
					otherValue
				);

			if (ReferenceComparisonHelper.CanConvertResultToCompareToResult(referenceComparisonResult))
			{
				return ReferenceComparisonHelper.ConvertResultToCompareToResult(referenceComparisonResult);
			}

			// Same inner type and both inner fields present, so ordering goes to the inner Field's
			// CompareTo.
			return m_value.CompareTo(otherValue);
		}

		#endregion

		#region Private consts

		private static String
			START_SQL_COMMENT = " /*",
			END_SQL_COMMENT = "*/",
			START_CAST_AS_SQL_VARIANT = "CAST(",
			END_CAST_AS_SQL_VARIANT = " AS SQL_VARIANT)";

		#endregion
	}

	#endregion
}
