using SelsaRen.Common;
using SelsaRen.Common.MsSQL;
using SelsaRen.EngineCore;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace SelsaRen.Engine
{
	/// <summary>
	/// Abstract class for insert and delete log operation abstraction.
	/// </summary>
	[Serializable]
	public abstract partial class InsertDeleteRowOperation : DmlLogOperation
	{
		/// <summary>
		/// The native operation is not serialized. After deserialization it is null, so the
		/// operation counts as loaded and its rows come only from m_rows.
		/// </summary>
		[NonSerialized]
		private Common.LogOperationHandle m_coreOperation = null;

		/// <summary>
		/// Keyed by slot id, so Rows, SlotIds and enumeration all run in ascending slot order.
		/// </summary>
		private SortedDictionary<UInt16, Row> m_rows;

		/// <summary>
		/// Gets the number of rows.
		/// </summary>
		public UInt32 RowCount
		{
			get
			{
				LazyInitializationWaitForLock();
				return (UInt32)m_rows.Count;
			}
		}

		/// <summary>
		/// Provides the enumerator
		/// </summary>
		/// <returns><see cref="IEnumerator"/>.</returns>
		public virtual IEnumerator GetEnumerator()
		{
			LazyInitializationWaitForLock();
			// Rows are loaded before any read of m_rows.
			return m_rows.Values.GetEnumerator();
		}

		[OnDeserializing]
		internal void OnDeserializingMethod(StreamingContext context)
		{
			// Formatter deserialization skips constructors and field initializers, so the lock
			// object is recreated before any accessor can lock on it.
			m_monitor = new object();
		}

		/// <summary>
		/// Gets the IDs of the slots.
		/// </summary>
		public SortedDictionary<UInt16, Row>.KeyCollection SlotIds
		{
			get
			{
				LazyInitializationWaitForLock();
				return m_rows.Keys;
			}
		}

		/// <summary>
		/// Gets the collection of rows.
		/// </summary>
		public SortedDictionary<UInt16, Row>.ValueCollection Rows
		{
			get
			{
				LazyInitializationWaitForLock();
				return m_rows.Values;
			}
		}

		/// <summary>
		/// Gets a row.
		/// </summary>
		/// <param name="slotId">The ID of the slot the row resides in.</param>
		/// <returns>The row object</returns>
		public Row this[UInt16 slotId]
		{
			get
			{
				LazyInitializationWaitForLock();
				// A slot with no row gives null instead of throwing.
				return m_rows.ContainsKey(slotId) ? m_rows[slotId] : null;
			}
		}

		protected abstract BlobDataToOperationRelation GetBlobDataRelation();

		[return: MarshalAs(UnmanagedType.U1)]
		protected override bool IsInitializedDirty()
		{
			return m_coreOperation == null;
		}
		protected override void LazyInitializationNoLock()
		{
			LazyReadCoreOperation();
		}

		private void LazyReadCoreOperation()
		{
			// Also the re-check under the lock: a second thread arriving after the load finds
			// nothing to do.
			if (m_coreOperation != null)
			{
				ReadCoreOperation(GetBlobDataRelation());
			}
		}
	}                     // InsertDeleteRowOperation
}
