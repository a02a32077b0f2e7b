using System;

using SelsaRen.Common;

namespace SelsaRen.Engine
{
    /// <summary>
    /// Reads a log starting from any given point.
    /// </summary>
    public sealed class LogRandomReader :
        ILogOperationSourceRandomReader, IDisposable
    {
        /// <summary>
        /// The source to read from.
        /// </summary>
        private LogSource m_source;

        /// <summary>
        /// The core reader.
        /// </summary>
        private CoreLogReader m_coreReader;

        /// <summary>
        /// The reading hint.
        /// </summary>
        private LogReadingHint m_readingHint;

        #region ILogOperationSourceRandomReader Members

        /// <summary>
        /// Gets the source.
        /// </summary>
        /// <value>The source.</value>
        public ILogOperationSource Source { get { return m_source; } }

        /// <summary>
        /// Gets the reading hint.
        /// </summary>
        /// <value>The reading hint.</value>
        public LogReadingHint ReadingHint { get { return m_readingHint; } }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="bDisposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected void Dispose(bool bDisposing)
        {
            if (bDisposing && m_coreReader != null)
            {
                m_coreReader.Dispose();
                m_coreReader = null;
            }
        }

        /// <summary>
        /// Merhod for resource disposal.
        /// </summary>
        public void Dispose()
        {
            // Calls the protected overload with true, the path meant to release managed and
            // unmanaged resources alike.
            Dispose(true);
            // Tells the runtime that no finalization is needed for this object once it has been
            // disposed.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
