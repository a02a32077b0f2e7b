/*
 * Holds a field value whose type is not required to implement IComparable, such as the SqlBytes
 * and SqlXml values handled by FieldToStringVisitor. It exposes the value, routes visitors to the
 * overload for its exact instantiation, and orders fields by their binary streams rather than by
 * their values.
 */
#region Using directives

using System;
using SelsaRen.Common;
using SelsaRen.Engine;

#endregion

namespace SelsaRen.Backup
{
	[Serializable()]
	internal sealed class UncomparableFieldImplementation<UncomparableFieldType> : Field
	{
		private UncomparableFieldType m_value;

		internal UncomparableFieldType Value
		{
			get { return m_value; }
		}

		public override sealed object GetValue()
		{
			return m_value;
		}

		public override sealed object Accept(IFieldVisitor visitor)
		{
			return VisitorPatternHelper.AcceptVisitor<IField, UncomparableFieldImplementation<UncomparableFieldType>, object>(this, visitor);
		}

		public UncomparableFieldImplementation(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context
			)
			: base(info, context)
		{
		}

		/// <summary>
		/// Compares the raw binary streams of both fields, because the values themselves offer no
		/// ordering.
		/// </summary>
		protected sealed override int CompareToVirtual(IField otherIField)
		{
			return GetBinaryStream().CompareTo(otherIField.GetBinaryStream());
		}
	}
}
