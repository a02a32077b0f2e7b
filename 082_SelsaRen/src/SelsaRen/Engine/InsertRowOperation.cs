using SelsaRen.Common;
using SelsaRen.Common.MsSQL;
using NativeLayouts;
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace SelsaRen.Engine
{
	/// <summary>
	/// An insert row log operation.
	/// </summary>
	[Serializable]
	[DefaultMember("Item")]
	public sealed class InsertRowOperation : InsertDeleteRowOperation
	{
		/// <summary>
		/// Accept the specific DML log operation visiting.
		/// </summary>
		/// <param name="visitor"><see cref="IDmlLogOperationVisitor"/>.</param>
		/// <returns><see cref="object"/>.</returns>
		public sealed override object Accept(IDmlLogOperationVisitor visitor)
		{
			return visitor.Visit(this);
		}

		/// <summary>
		/// Accept the visiting of <see cref="ILogOperationVisitor"/>.
		/// </summary>
		/// <param name="visitor"><see cref="ILogOperationVisitor"/>.</param>
		/// <returns><see cref="object"/>.</returns>
		public sealed override object Accept(ILogOperationVisitor visitor)
		{
			return VisitorPatternHelper.AcceptVisitor<ILogOperation, InsertRowOperation, object>(this, visitor);
		}

		/// <summary>
		/// Tells the shared row loader how blob data relates to an insert.
		/// </summary>
		protected sealed override BlobDataToOperationRelation GetBlobDataRelation()
		{
			return BlobDataToOperationRelation.OperationIsBlobDataPreState;
		}
		/// <summary>
		/// Only the InsertRow flag matters; relation and column are ignored.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected sealed override bool ApplicablePrepareBlobFieldHintSetVirt(BlobDataToOperationRelation relation, Int32 columnId)
		{
			return (ReadingHint & LogReadingHint.InsertRow) == LogReadingHint.InsertRow;
		}
		internal unsafe InsertRowOperation(
			ILogOperationSource source,
			NativeBlock16_76* coreOperation,
			ITable table,
			LogReadingHint readingHint)
			: base(source, coreOperation, table, readingHint)
		{
		}
	}
}
