/*
 * Holds the identity of one log record: its LSN, the LSN of the previous operation and its
 * transaction id, filled from native core structures by the protected constructor. Equality,
 * hashing and ordering all rest on the LSN alone. The Transaction object is looked up lazily
 * through the source that created the record, under a per-instance lock. It is forced before
 * serialization because the source itself is not serialized.
 */
using System;
using System.Runtime.Serialization;
using Com = SelsaRen.Common;
using Cor = SelsaRen.EngineCore;

namespace SelsaRen.Engine
{
    /// <summary>
    /// Base class for log record objects.
    /// </summary>
    [Serializable]
    public abstract class LogOperation : ILogOperation
    {
        [NonSerialized]
        protected object m_monitor = null;

        /// <summary>
        /// Source used to resolve the transaction id; it is excluded from serialization, so only
        /// the resolved m_transaction travels with a serialized record.
        /// </summary>
        [NonSerialized]
        private ILogOperationSource m_source = null;
        private Lsn m_lsn;
        private Lsn m_previousLsn;
        private TransactionId m_transId;
        /// <summary>
        /// Stays null until the first read of Transaction or until serialization begins.
        /// </summary>
        private Transaction m_transaction = null;

        /// <summary>
        /// Accept visitor.
        /// </summary>
        /// <param name="visitor">A visitor instance.</param>
        public abstract object Accept(ILogOperationVisitor visitor);

        /// <summary>
        /// LSN of the log record.
        /// </summary>
        public virtual Lsn Lsn => m_lsn;

        /// <summary>
        /// LSN of the previous log operation.
        /// </summary>
        public virtual Lsn PreviousOperationLsn => m_previousLsn;

        /// <summary>
        /// ID of the transaction context.
        /// </summary>
        public virtual TransactionId TransId => m_transId;

        /// <summary>
        /// Transaction context.
        /// </summary>
        public virtual Transaction Transaction
        {
            get
            {
                this.LazyTransactionInitialization();
                return this.m_transaction;
            }
        }

        /// <exclude/>
        public override int GetHashCode()
        {
            // Hashes the LSN only, matching Equals, which compares LSNs through CompareTo.
            return m_lsn.GetHashCode();
        }

        /// <exclude/>
        public virtual bool Equals(ILogOperation other)
        {
            return (CompareTo(other) == 0);
        }

        /// <exclude/>
        public override bool Equals(object other)
        {
            return this.Equals(other as ILogOperation);
        }

        /// <exclude/>
        public virtual int CompareTo(ILogOperation other)
        {
            // A null operand sorts before this one, so Equals(null) and Equals with an object that
            // is not an ILogOperation both return false.
            if (object.ReferenceEquals(other, null))
                return 1;

            Lsn otherL = other.Lsn;
            return m_lsn.CompareTo(otherL);
        }
        /// <exclude/>
        public virtual int CompareTo(object other)
        {
            return (CompareTo(other as ILogOperation));
        }

        #region Internal instance definitions

        [OnSerializing()]
        internal void OnSerializingMethod(StreamingContext context)
        {
            // Resolves the transaction while m_source is still present, since a deserialized copy
            // has no source to look it up.
            LazyTransactionInitialization();
        }

        internal void SetupMonitor()
        {
            m_monitor = new object();
        }

        /// <exclude/>
        unsafe protected LogOperation(ILogOperationSource source, Cor.LSN* coreLsn, Cor.LSN* corePreviousLsn, Cor.TransactionId* coreTransactionId)
        {
            m_monitor = new object();

            m_source = source;

            // Dereferences the caller's native structures at once, so the pointers need only be
            // valid during this call.
            TransactionId trId = global::CoreConversion.ToTransactionId(*coreTransactionId);
            Lsn lsn = global::CoreConversion.ToLsn(*coreLsn);
            Lsn prevLsn = global::CoreConversion.ToLsn(*corePreviousLsn);

            m_lsn = lsn;
            m_previousLsn = prevLsn;
            m_transId = trId;
        }

        /// <exclude/>
        protected LogOperation() { }

        #endregion

        #region Private instance definitions

        private void LazyTransactionInitialization()
        {
            // The unlocked null test skips the lock once the transaction is resolved, and the
            // second test inside the lock keeps two threads from both calling GetTransaction.
            if (this.m_transaction == null)
                using (var lck = new Com.Lock(this.m_monitor))
                    if (this.m_transaction == null)
                        this.m_transaction = this.m_source.GetTransaction(this.m_transId);
        }
        #endregion
    }
}
