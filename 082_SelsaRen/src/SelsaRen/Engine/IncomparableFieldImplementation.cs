/*
 * Holds a value of any type, with no IComparable constraint, as a field tied to a row and a core
 * field. GetValue and Value both return that value unchanged.
 */
using SelsaRen.Common;
using System;

namespace SelsaRen.Engine
{
    /// <summary>
    /// Incomparable fields
    /// </summary>
    [Serializable]
    internal sealed class IncomparableFieldImplementation<IncomparableFieldType>
        : Field
    {
        private IncomparableFieldType m_value;

        internal IncomparableFieldType Value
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
            return VisitorPatternHelper.AcceptVisitor<IField, IncomparableFieldImplementation<IncomparableFieldType>, object>(this, visitor);
        }

        internal IncomparableFieldImplementation(IncomparableFieldType value, Row row, Common.CoreField coreField)
            : base(row, coreField)
        {
            m_value = value;
        }

        /// <summary>
        /// Because the value's type may not be comparable, the order comes from the two fields'
        /// binary streams instead of from m_value.
        /// </summary>
        protected sealed override int CompareToVirtual(IField other)
        {
            // The falback to default behavior
            return GetBinaryStream().CompareTo(other.GetBinaryStream());
        }
    }
}
