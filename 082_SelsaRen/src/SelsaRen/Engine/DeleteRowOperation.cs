using SelsaRen.Common;
using SelsaRen.Common.MsSQL;
using SelsaRen.EngineCore;
using NativeLayouts;
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace SelsaRen.Engine
{
	/// <summary>
	/// A delete row log operation.
	/// </summary>
	[Serializable]
	[DefaultMember("Item")]
	public sealed class DeleteRowOperation : InsertDeleteRowOperation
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
			return VisitorPatternHelper.AcceptVisitor<ILogOperation, DeleteRowOperation, object>(this, visitor);
		}

		/// <summary>
		/// A delete reports relation None to the shared row loader.
		/// </summary>
		protected sealed override BlobDataToOperationRelation GetBlobDataRelation()
		{
			return BlobDataToOperationRelation.None;
		}
		/// <summary>
		/// Only the DeleteRow flag matters; relation and column are ignored.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected sealed override bool ApplicablePrepareBlobFieldHintSetVirt(BlobDataToOperationRelation relation, Int32 columnId)
		{
			return (ReadingHint & LogReadingHint.DeleteRow) == LogReadingHint.DeleteRow;
		}
		internal unsafe DeleteRowOperation(
			ILogOperationSource source,
			NativeBlock16_76* coreOperation,
			ITable table,
			LogReadingHint readingHint)
			: base(source, coreOperation, table, readingHint)
		{
		}
	}
}
