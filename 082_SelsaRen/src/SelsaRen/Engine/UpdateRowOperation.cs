/*
 * Represents a row update read from the log, with the clustered key, the row before and the row
 * after built by CreateRows at construction. Row getters go through LazyInitializationWaitForLock,
 * which reads the core operation only while m_coreOperation is set.
 * ApplicablePrepareBlobFieldHintSetVirt combines the reading hint, the blob relation and the
 * column's pre and post values to decide whether a blob field should be prepared.
 */
using SelsaRen.Common;
using SelsaRen.Common.MsSQL;
using SelsaRen.EngineCore;
using NativeLayouts;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace SelsaRen.Engine
{
	/// <summary>
	/// An LOP_MODIFY_ROW operation
	/// </summary>
	[Serializable]
	public sealed partial class UpdateRowOperation :
		DmlLogOperation
	{
		[NonSerialized]
		Common.LogOperationHandle m_coreOperation;

		[NonSerialized]
		private List<Int32> m_columnIds;
		private Row m_clusteredKey;
		private Row m_preRow;
		private Row m_postRow;
		private bool m_partiallyReconstructed;

		/// <summary>
		/// Gets sorted collection of column IDs.
		/// </summary>
		public List<Int32> ColumnIds
		{
			get
			{
				LazyInitializeColumnIds();
				return m_columnIds;
			}
		}

		/// <summary>
		/// Gets the row before the modification.
		/// </summary>
		public Row RowBefore
		{
			get
			{
				LazyInitializationWaitForLock();
				return m_preRow;
			}
		}
		/// <summary>
		/// Gets the row after the modification.
		/// </summary>
		public Row RowAfter
		{
			get
			{
				LazyInitializationWaitForLock();
				return m_postRow;
			}
		}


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
			return VisitorPatternHelper.AcceptVisitor<ILogOperation, UpdateRowOperation, object>(this, visitor);
		}

		/// <summary>
		/// Gets a value indicating whether log data where missing.
		/// </summary>
		public bool PartiallyReconstructed => false;

		/// <summary>
		/// Gets the row containing the clustered key.
		/// </summary>
		public Row ClusteredKey
		{
			get
			{
				LazyInitializationWaitForLock();
				return m_clusteredKey;
			}
		}

		/// <summary>
		/// Passes the LSNs, transaction, page and slot to the base with the type fixed to Update,
		/// then builds the three rows.
		/// </summary>
		internal unsafe UpdateRowOperation(
			ILogOperationSource source,
			LSN * coreDeleteLsn,
			LSN * corePreviousLsn,
			EngineCore.TransactionId * coreTransactionId,
			EngineCore.PageId * corePageId,
			UInt16 slotId,
			NativeBlock16_89 * clusteredKey,
			NativeBlock16_89 * deleteRow,
			NativeBlock16_89 * insertRow,
			ITable table,
			LogReadingHint readingHint) : 
			base(source, coreDeleteLsn, corePreviousLsn, coreTransactionId, DmlOperationType.Update, corePageId, slotId, table, readingHint)
		{
			CreateRows(clusteredKey, deleteRow, insertRow, slotId);
		}

		/// <summary>
		/// m_monitor is the object LockAndDoLazyInitialization locks on, so it must exist again
		/// before any getter runs on a deserialized instance.
		/// </summary>
		[OnDeserializing]
		internal void OnDeserializingMethod(StreamingContext context)
		{
			m_monitor = new object();
		}

		/// <summary>
		/// True skips the lock and the read. This happens only when no core operation is held and
		/// column IDs already exist.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected sealed override bool IsInitializedDirty()
		{
			return m_coreOperation == null && m_columnIds != null;
		}
		protected sealed override void LazyInitializationNoLock()
		{
			LazyReadCoreOperation();
		}

		private void LazyReadCoreOperation()
		{
			if (m_coreOperation != null)
			{
				ReadCoreOperation();
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected sealed override bool ApplicablePrepareBlobFieldHintSetVirt(BlobDataToOperationRelation relation, Int32 columnId)
		{
			// With InCompressedKeys set, the column's values can settle the answer early. Without
			// it, only the final switch decides. The fields are read directly, so no lazy
			// initialization is triggered.
			if ((ReadingHint & LogReadingHint.InCompressedKeys) == LogReadingHint.InCompressedKeys)
			{
				Field preField, postField;
				{
					Row tmpPreRow = m_preRow;
					preField = tmpPreRow == null ? null : tmpPreRow[columnId] as Field;
				}
				{
					Row tmpPostRow = m_postRow;
					postField = tmpPostRow == null ? null : tmpPostRow[columnId] as Field;
				}

				// A null row, or one with no Field for the column, counts as a missing value.
				bool isPreNull = object.ReferenceEquals(preField, null);
				bool isPostNull = object.ReferenceEquals(postField, null);

				// Missing pre value: relation None gives false, and so does a missing post value.
				// Otherwise the final switch decides.
				if (isPreNull)
				{
					switch (relation)
					{
						case BlobDataToOperationRelation.None:
							return false;
						default:
							if (isPostNull)
								return false;
							break;
					}
				}
				else
				{
					if (isPostNull)
					{
						switch (relation)
						{
							case BlobDataToOperationRelation.None:
								break;
							case BlobDataToOperationRelation.OperationIsBlobDataPreState:
								return false;
							default:
								break;
						}
					}
					else if (!Column.IsOldBlobType(preField.Type) && !Column.IsOldBlobType(postField.Type))
					{
						// Equal in-row data gives false whatever the hint flags are. If either
						// side is an old blob type, the method returns true at once.
						if (preField.InRowDataEquals(postField))
							return false;
					}
					else
						return true;
				}
			}

			// Relation None returns true only with UpdateRowBefore set, and
			// OperationIsBlobDataPreState only with UpdateRowAfter set. Any other relation gives
			// false.
			switch (relation)
			{
				case BlobDataToOperationRelation.None:
					if ((ReadingHint & LogReadingHint.UpdateRowBefore) == LogReadingHint.UpdateRowBefore)
						return true;
					break;
				case BlobDataToOperationRelation.OperationIsBlobDataPreState:
					if ((ReadingHint & LogReadingHint.UpdateRowAfter) == LogReadingHint.UpdateRowAfter)
						return true;
					break;
				default:
					break;
			}
			return false;
		}
	}
}
