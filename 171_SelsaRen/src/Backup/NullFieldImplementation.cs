/*
 * Represents a field whose value is NULL. GetValue returns DBNull.Value, Accept routes visitors to
 * their NullFieldImplementation overload, and comparison treats any two such fields as equal.
 */
#region Using directives


using SelsaRen.Engine;
using SelsaRen.Common;

#endregion

namespace SelsaRen.Backup
{
	[global::System.Serializable]
	internal sealed class NullFieldImplementation : Field
	{
		public override sealed object GetValue()
		{
			return System.DBNull.Value;
		}

		public override sealed object Accept(IFieldVisitor visitor)
		{
			return VisitorPatternHelper.AcceptVisitor<IField, NullFieldImplementation, object>(this, visitor);
		}

		/// <summary>
		/// Unsafe because the field is built from a native LSField pointer passed along with its
		/// row.
		/// </summary>
		internal unsafe NullFieldImplementation(Row row, LSField* coreField) : base(row, coreField) { }

		public NullFieldImplementation(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context
			)
			: base(info, context)
		{
		}

		/// <summary>
		/// Always returns 0, so null fields never order against each other.
		/// </summary>
		protected sealed override int CompareToVirtual(IField otherField)
		{
			return 0;
		}
	}
}
