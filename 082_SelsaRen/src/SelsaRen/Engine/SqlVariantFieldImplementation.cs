using SelsaRen.Common;
using System;
using System.Text;

namespace SelsaRen.Engine
{
    /// <summary>
    /// Implementation of the IField interface.
    /// </summary>
    [Serializable]
    internal sealed class SqlVariantFieldImplementation
        : Field, ISqlVariantField
    {
        private static string START_SQL_COMMENT = " /*";
        private static string END_SQL_COMMENT = "*/";
        private static string START_CAST = "CAST(";
        private static string CAST_AS = " AS ";
        private static string END_CAST = ")";

        // The underlying value - if it is variand this is the type specific value
        private Field m_value;

        /// <summary>
        /// Get the value of this field
        /// </summary>
        /// <returns>this field value</returns>
        public sealed override object GetValue()
        {
            // GetValue, Accept and GetHashCode delegate to the inner field, so visitors see the
            // underlying type's field, never this wrapper.
            return m_value.GetValue();
        }

        /// <summary>
        /// How to be visited
        /// </summary>
        /// <param name="visitor">the visitor</param>
        /// <returns>The visitor outcome</returns>
        public sealed override object Accept(IFieldVisitor visitor)
        {
            return m_value.Accept(visitor);
        }

        public sealed override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public override string SqlServerTypeDeclaration
        {
            get
            {
                // Should return something like nvarchar(50) or BigInt - we want to display the comment
                StringBuilder stringBuilder = new StringBuilder();

                stringBuilder.Append(base.SqlServerTypeDeclaration);

                if (m_value != null)
                {
                    stringBuilder.Append(START_SQL_COMMENT);
                    stringBuilder.Append(m_value.SqlServerTypeDeclaration);
                    stringBuilder.Append(END_SQL_COMMENT);
                }

                return stringBuilder.ToString();
            }
        }

        public sealed override string GetValueAsSqlString()
        {
            // Order matters: invalid is checked before null, and only a valid, non-null field
            // reaches the CAST, which requires m_value to be set.
            if (!IsValid)
            {
                return INVALID_VALUE_SQL_STRING;
            }
            else
            {
                if (IsNull)
                {
                    return EngineUtility.NULL_STRING;
                }

                var stringBuilder = new StringBuilder();
                stringBuilder.Append(START_CAST);
                stringBuilder.Append(m_value.GetValueAsSqlString());
                stringBuilder.Append(CAST_AS);
                // Produces CAST(<literal> AS <TYPE>) so the literal keeps its underlying type when
                // written to a sql_variant column; the type name is upper-cased.
                stringBuilder.Append(m_value.FullTypeDeclaration.ToUpper());
                stringBuilder.Append(END_CAST);

                return stringBuilder.ToString();
            }
        }

        public IField InnerValue
        {
            get
            {
                return m_value;
            }
        }
        /// <summary>
        /// Create the SqlVariantFieldImplementation
        /// </summary>
        /// <param name="value">its value</param>
        internal SqlVariantFieldImplementation(Field value, Row row, Common.CoreField coreField)
            : base(row, coreField)
        {
            m_value = value;
        }

        /// <summary>
        /// Comparison
        /// </summary>
        /// <param name="otherIField">the field to compare with</param>
        /// <returns>
        /// 0		if equal
        /// < 0		this < other
        /// > 0		this > other
        /// </returns>
        protected sealed override int CompareToVirtual(IField otherIField)
        {
            Field thisValue = m_value;

            // The other field must also be a SqlVariantFieldImplementation; otherwise the as-cast
            // yields null and reading m_value throws.
            Field otherValue = (otherIField as SqlVariantFieldImplementation).m_value;

            // Compare by type
            if (thisValue.Type != otherValue.Type)
            {
                int compareResult = -1;

                if (thisValue.Type >= otherValue.Type)
                {
                    compareResult = -compareResult;
                }

                return compareResult;
            }

            // Finish the comparison
            var comparisonResult = ReferenceComparisonHelper.ReferenceComparison(thisValue, otherValue);

            // Only fields of the same type reach this point; the reference result is used when it
            // decides the order, else the inner fields compare.
            if (ReferenceComparisonHelper.CanConvertResultToCompareToResult(comparisonResult))
            {
                return ReferenceComparisonHelper.ConvertResultToCompareToResult(comparisonResult);
            }
            else
            {
                return thisValue.CompareTo(otherValue);
            }
        }
    }
}
