/*
 * Holds one IComparable value as a field tied to a row and a core field. Hashing and ordering
 * follow that value: the hash is the value's own, and a comparison first asks a reference helper
 * and only falls back to the value's CompareTo.
 */
using SelsaRen.Common;
using System;

namespace SelsaRen.Engine
{
    [Serializable]
    internal sealed class ComparableFieldImplementation<ComparableFieldType> : Field
        where ComparableFieldType : IComparable
    {
        private ComparableFieldType m_value;

        internal ComparableFieldType Value
        {
            get
            {
                return m_value;
            }
        }

        public sealed override object GetValue()
        {
            return m_value;
        }

        public sealed override object Accept(IFieldVisitor visitor)
        {
            return VisitorPatternHelper.AcceptVisitor<IField, ComparableFieldImplementation<ComparableFieldType>, object>(this, visitor);
        }

        /// <summary>
        /// A null value falls back to the base hash, so m_value is never dereferenced; otherwise,
        /// equal values hash alike.
        /// </summary>
        public sealed override int GetHashCode()
        {
            if (object.ReferenceEquals(m_value, null))
            {
                return base.GetHashCode();
            }
            else
            {
                return m_value.GetHashCode();
            }
        }

        internal ComparableFieldImplementation(ComparableFieldType value, Row row, Common.CoreField coreField)
            : base(row, coreField)
        {
            m_value = value;
        }

        protected sealed override int CompareToVirtual(IField otherIField)
        {
            ReferenceComparisonHelper.ReferenceComparisonResult comparisonResult;

            ComparableFieldType thisValue = m_value;

            // The other field must be the same closed generic type; otherwise the as cast yields
            // null and reading m_value throws.
            ComparableFieldType otherValue = (otherIField as ComparableFieldImplementation<ComparableFieldType>).m_value;

            comparisonResult = ReferenceComparisonHelper.ReferenceComparison(thisValue, otherValue);

            if (ReferenceComparisonHelper.CanConvertResultToCompareToResult(comparisonResult))
            {
                return ReferenceComparisonHelper.ConvertResultToCompareToResult(comparisonResult);
            }

            // Reached only when the helper's result cannot be turned into a CompareTo result; a
            // value type is boxed here because IComparable.CompareTo takes an object.
            return thisValue.CompareTo(otherValue);
        }
    }
}
