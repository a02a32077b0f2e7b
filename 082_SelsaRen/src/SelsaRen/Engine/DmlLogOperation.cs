using SelsaRen.Common;
using SelsaRen.Common.MsSQL;
using SelsaRen.EngineCore;
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Threading;

namespace SelsaRen.Engine
{
	/// <summary>
	/// Base class for data manipuation language
	/// (insert, update, delete) log operation abstraction.
	/// </summary>
	[Serializable]
	public abstract partial class DmlLogOperation : LogOperation,
		IVisitable<IDmlLogOperationVisitor, object>
	{
		private DmlOperationType m_dmlLogOperation;
		private LogReadingHint m_readingHint;
		private ITable m_table;
		private PageId m_pageId;
		private UInt16 m_slotId;

		/// <summary>
		/// Accept the specific DML log operation visiting.
		/// </summary>
		/// <param name="visitor"><see cref="IDmlLogOperationVisitor"/>.</param>
		/// <returns><see cref="object"/>.</returns>
		public abstract object Accept(IDmlLogOperationVisitor visitor);

		/// <summary>
		/// Gets the operation type.
		/// </summary>
		public DmlOperationType OperationType => m_dmlLogOperation;

		/// <summary>
		/// Gets the affected table.
		/// </summary>
		public ITable Table => m_table;

		/// <summary>
		/// Gets the id of the page containing the record.
		/// </summary>
		public PageId PageId => m_pageId;

		/// <summary>
		/// Gets the id of the slot containing the record.
		/// </summary>
		public UInt16 SlotId => m_slotId;

		/// <summary>
		/// Force schedule background lazy initialization
		/// </summary>
		public void ScheduleLazyInitialization()
		{
			// The work item holds only a weak reference, so a queued load never keeps an otherwise
			// unreachable operation alive. Operations with nothing left to load are not queued.
			if (!IsInitializedDirty())
				ThreadPoolThrottler.UnsafeQueueUserWorkItemWithRetry(s_lazyInitializationCallback, new WeakReference(this));
		}

		/// <summary>
		/// The LogOperation is about to be serialized
		/// </summary>
		[OnSerializing]
		public void OnSerializingMethod(StreamingContext context)
		{
			// Native handles are not serialized, so rows must be loaded before the fields are
			// written. This waits for the lock rather than skipping.
			LockAndDoLazyInitialization(false);
		}

		/// <summary>
		/// Gets the reading hint.
		/// </summary>
		public LogReadingHint ReadingHint => m_readingHint;

		/// <summary>
		/// A public non-virtual entry point; each operation type decides in
		/// ApplicablePrepareBlobFieldHintSetVirt.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool ApplicablePrepareBlobFieldHintSet(BlobDataToOperationRelation relation, Int32 columnId)
		{
			return ApplicablePrepareBlobFieldHintSetVirt(relation, columnId);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		protected abstract bool ApplicablePrepareBlobFieldHintSetVirt(BlobDataToOperationRelation relation, Int32 columnId);

		/// <summary>
		/// True when nothing remains to load from native code. Loading is skipped entirely then.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected abstract bool IsInitializedDirty();


		protected void LazyInitializationWaitForLock()
		{
			LockAndDoLazyInitialization(false);
		}
		/// <summary>
		/// Returns without loading if another thread holds the lock, so the caller may see unloaded
		/// data.
		/// </summary>
		private void LazyInitializationNoWaitForLock()
		{
			LockAndDoLazyInitialization(true);
		}
		private void LockAndDoLazyInitialization([MarshalAs(UnmanagedType.U1)] Boolean returnIfAlreadyLocked)
		{
			// Cheap check before taking the lock. LazyInitializationNoLock must itself tolerate
			// being reached after another thread has already loaded.
			if (!IsInitializedDirty())
			{
				using (Lock l = new Lock(m_monitor, returnIfAlreadyLocked ? Lock.LockState.TryLock : Lock.LockState.EnterLock))
				{
					// With TryLock the state is not Locked when the monitor is busy, and no load
					// happens.
					if (l.State == Lock.LockState.Locked)
					{
						LazyInitializationNoLock();
					}
				}
			}
		}
		protected abstract void LazyInitializationNoLock();

		private static WaitCallback s_lazyInitializationCallback;
	} // DmlLogOperation
} // SelsaRen.Engine
