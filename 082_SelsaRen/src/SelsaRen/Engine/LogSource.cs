/*
 * Represents a sequence of log records and hands out sequential readers over it, each guided by a
 * reading hint and either bounded by lower and upper LSNs or unbounded. It also reports which
 * combinations of operation type and log context it can turn into operation objects. It owns a
 * core source handle that is released on disposal.
 */
using System;
using Com = SelsaRen.Common;
using Cor = SelsaRen.EngineCore;
using System.Runtime;

namespace SelsaRen.Engine
{
    /// <summary>
    /// This class represents a sequence of log records. It is implementing
    /// ILogOperationSource interface. Other interface objects are based on
    /// instances of this class.
    /// </summary>
    public sealed partial class LogSource : ILogOperationSource, IDisposable
    {
        private const int TRANSACTIONS_CACHE_SIZE = 10000;
        private Database m_database = null;
        readonly private Com.LogSourceHandle m_coreSource = null;
        private Com.ObjectCache<TransactionId, Transaction> m_transactionsCache = null;
        private object m_monitor = null;

        public ILogOperationSourceSequentialReader CreateSequentialReader(LogReadingHint readingHint, Lsn lowerLimit, Lsn upperLimit)
        {
            return new LogSequentialReader(this, readingHint, lowerLimit, upperLimit);
        }

        public ILogOperationSourceSequentialReader CreateSequentialReader(LogReadingHint readingHint)
        {
            return new LogSequentialReader(this, readingHint);
        }

        public bool CanCreateOperation(Cor.LogOperationType type, Cor.LogContext context)
        {
            // True for LOP_SET_BITS in any context. Otherwise the type must be insert, modify,
            // format page or delete rows, and the context must be heap, clustered or index leaf.
            // For example, LOP_MODIFY_ROW in LCX_HEAP passes, while LOP_INSERT_ROWS in any other
            // context fails.
            return ((context == Cor.LogContext.LCX_HEAP || context == Cor.LogContext.LCX_CLUSTERED || context == Cor.LogContext.LCX_INDEX_LEAF)
                && (type == Cor.LogOperationType.LOP_INSERT_ROWS || type == Cor.LogOperationType.LOP_MODIFY_ROW || type == Cor.LogOperationType.LOP_FORMAT_PAGE || type == Cor.LogOperationType.LOP_DELETE_ROWS))
            || type == Cor.LogOperationType.LOP_SET_BITS;
        }
        public void ResetSourceState()
        {
        }
        #region IDisposable implementation
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                {
                    // The empty try places the disposal in a finally block, which a thread abort
                    // cannot interrupt on the .NET Framework.
                    try
                    {
                    }
                    finally
                    {
                        m_coreSource.Dispose();
                    }
                }
                return;
            }
        }
        /// <summary>
        /// Releases all unmanaged resources and performs other
        /// cleanup operations before the object is reclaimed by
        /// garbage collection.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }

}
