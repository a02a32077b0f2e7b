/*
 * Represents one table row as fields keyed by column id, loaded lazily from a core row handle.
 * Each member that reads the fields calls LazyReadCoreRow first, either directly or through
 * Fields. ScheduleLazyInitialization can run that load early on a thread-pool thread. The work
 * item holds the row only through a WeakReference, so a queued load does not keep an otherwise
 * unreachable row alive.
 */
namespace SelsaRen.Backup
{
	using System;
	using System.Collections;
    using System.Collections.Generic;
	using System.Runtime.Serialization;
	using System.Threading;
    using SelsaRen.Common;
	using SelsaRen.Engine;
	using Iface = SelsaRen.Engine.IRow;

    public sealed partial class Row : Iface, ISerializable, IDisposable
    {
		#region Variables

		#region Lazy Initialization Variables

		/// <summary>
		/// Delegate created once and reused for every scheduled row.
		/// </summary>
		static WaitCallback s_lazyInitializationCallback = new WaitCallback(InvokeLazyInitializationWorkMethod);

		#endregion Lazy Initialization Variables

        ITable m_table;
        /// <summary>
        /// SortedDictionary keeps the fields ordered by key, so enumeration yields them in
        /// ascending column-id order.
        /// </summary>
        SortedDictionary<Int32, IField> m_values;
        UInt16 m_slotId;
        [NonSerialized]
        readonly CoreRowHandle m_coreRow;
		
        #endregion Variables

        #region Interface Member Functions

        public IEnumerator GetEnumerator()
        {
            LazyReadCoreRow();
            return m_values.Values.GetEnumerator();
        }

        System.Collections.Generic.IEnumerator<IField> System.Collections.Generic.IEnumerable<IField>.GetEnumerator()
        {
            LazyReadCoreRow();
            return m_values.Values.GetEnumerator();
        }

        public int Count
        {
            get
            {
                LazyReadCoreRow();
                return m_values.Count;
            }
        }

        public SortedDictionary<int, IField>.KeyCollection ColumnIds
        {
            get
            {
                LazyReadCoreRow();
                return m_values.Keys;
            }
        }

        public SortedDictionary<int, IField>.ValueCollection Fields
        {
            get
            {
                LazyReadCoreRow();
                return m_values.Values;
            }
        }

        /// <summary>
        /// Linear scan with ordinal, case-sensitive string equality that returns the first match,
        /// or null when none matches. The foreach casts each value to Field, which throws
        /// InvalidCastException for any other IField type.
        /// </summary>
        public IField this[string columnName]
        {
            get
            {
                foreach (Field field in Fields)
                {
                    if (field.Name == columnName)
                    {
                        return field;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Returns null for an unknown id, whereas Table's indexer throws.
        /// </summary>
        public IField this[int colid]
        {
            get
            {
                LazyReadCoreRow();
                if (m_values.ContainsKey(colid))
                {
                    return m_values[colid];
                }

                return null;
            }
        }

        /// <summary>
        /// A row counts as valid only if loading produced at least one field.
        /// </summary>
        public Boolean IsValid
        {
            get
            {
                LazyReadCoreRow();
                return m_values.Count > 0;
            }
        }

        public ITable Table
        {
            get
            {
                return m_table;
            }
        }

        public ushort SlotId
        {
            get
            {
                return m_slotId;
            }
        }


        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            LazyReadCoreRow();
            Utility.SerializeAllMembers(this, info, context);
        }
		
        #endregion Interface Member Functions

        #region Factories

        static internal unsafe Row Create(ITable table, CoreRow* coreRow, ushort slotId)
        {
            return new Row(table, coreRow, slotId);
        }

        #endregion Factories

        #region Lazy Initialization

        internal void ScheduleLazyInitialization()
        {
            // Queues the load with a weak reference to this row. Queuing retries on failure and
            // can throw BackupException after repeated failures.
            Utility.ThreadPoolUnsafeQueueUserWorkItemWithRetry(s_lazyInitializationCallback, new WeakReference(this));
        }


		void LazyInitialization()
		{
            LazyReadCoreRow();
		}

        static private void InvokeLazyInitializationWorkMethod(Object state)
        {
            // Target is null once the row has been collected, and then the work item does nothing.
            Row row = (state as WeakReference).Target as Row;
            if (!object.ReferenceEquals(row, null))
            {
                row.LazyReadCoreRow();
            }
        }

        #endregion Lazy Initialization

        #region Dispose Pattern Implementation

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The core row handle is released inside a finally block, so a thread abort cannot
                // interrupt it.
                try
                {
                }
                finally
                {
                    m_coreRow.Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);

            // This statement notifies the garbage collector to not call the finalizer method on an object that is already destructed
            GC.SuppressFinalize(this);
        }
        #endregion Dispose Pattern Implementation
    }
}
