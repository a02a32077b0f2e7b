/*
 * Represents a field whose conversion failed. It reports DBNull as its value and carries the error
 * text into its string forms.
 */
using SelsaRen.Common;
using System;

namespace SelsaRen.Engine
{
    [Serializable]
    internal sealed class ErrorFieldImplementation : Field
    {
        private string m_error;

        public sealed override object GetValue()
        {
            return DBNull.Value;
        }

        public sealed override string ToString()
        {
            return string.Format("Conversion error: {0}", m_error);
        }

        public sealed override string GetValueAsSqlString()
        {
            return string.Format("NULL/*Conversion error: {0}*/", m_error);
        }

        public sealed override object Accept(IFieldVisitor visitor)
        {
            return VisitorPatternHelper.AcceptVisitor<IField, ErrorFieldImplementation, object>(this, visitor);
        }

        internal ErrorFieldImplementation(string error, Row row, Common.CoreField coreField)
            : base(row, coreField)
        {
            m_error = error;
        }

        /// <summary>
        /// Returns 0 for any other field, so an error field never sorts before or after anything.
        /// </summary>
        protected sealed override int CompareToVirtual(IField other)
        {
            return 0;
        }
    }
}
