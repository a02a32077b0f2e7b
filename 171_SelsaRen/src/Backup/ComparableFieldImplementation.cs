/*
 * Holds one field value of a type that implements IComparable and plugs it into the common Field
 * machinery. GetValue hands out the value as an object. Accept sends the field through
 * VisitorPatternHelper, so a visitor such as FieldToStringVisitor reaches the overload for this
 * exact generic instantiation. CompareToVirtual orders two fields of the same instantiation by
 * their values, and nulls are settled before any value comparison.
 */
#region Using directives

using System;
using SelsaRen.Common;
using SelsaRen.Engine;

#endregion

namespace SelsaRen.Backup
{
	[Serializable()]
	internal sealed class ComparableFieldImplementation<ComparableFieldType> : Field
		where ComparableFieldType : IComparable
	{
		private ComparableFieldType m_value;

		internal ComparableFieldType Value
		{
			get { return m_value; }
		}

		public override sealed object GetValue()
		{
			return m_value;
		}

		public override sealed object Accept(IFieldVisitor visitor)
		{
			return VisitorPatternHelper.AcceptVisitor<IField, ComparableFieldImplementation<ComparableFieldType>, object>(this, visitor);
		}

		/// <summary>
		/// A null value falls back to the base hash; any other value hashes by content, so two
		/// fields holding equal values hash alike.
		/// </summary>
		public sealed override int GetHashCode()
		{
			if (object.ReferenceEquals(m_value, null))
			{
				return base.GetHashCode();
			}

			return m_value.GetHashCode();
		}

		public ComparableFieldImplementation(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context
			)
			: base(info, context)
		{
		}

		/// <summary>
		/// The other field must be this same generic instantiation, because its value is read
		/// straight from the cast result.
		/// </summary>
		protected sealed override int CompareToVirtual(IField otherField)
		{
			ComparableFieldImplementation<ComparableFieldType> otherFieldImpl =
				otherField as ComparableFieldImplementation<ComparableFieldType>;

			//null references are seen equal and
			//we cannot compare values
			//if only one is null 
			ReferenceComparisonHelper.ReferenceComparisonResult referenceComparisonResult =
				ReferenceComparisonHelper.ReferenceComparison(
					m_value,
					otherFieldImpl.m_value
				);

			// The helper decides every case where either value is null, so CompareTo below is
			// never called on a null m_value.
			if (ReferenceComparisonHelper.CanConvertResultToCompareToResult(referenceComparisonResult))
			{
				return ReferenceComparisonHelper.ConvertResultToCompareToResult(referenceComparisonResult);
			}

			// Both values are non-null here, so ordering is the value type's own CompareTo.
			return m_value.CompareTo(otherFieldImpl.m_value);
		}
	}
}
