/*
 * Drives a whole server comparison. It holds the master and target loaders, a ComparisonOptions
 * object with a default instance, and the latest result list, and it exposes two events raised
 * through its internal Notify methods. Compare wires the options to this engine and to a new
 * result set, then hands both loaders to ServerComparer.
 */
using System;
using System.Collections.Generic;
using SM = SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Server comparison engine.
    /// </summary>
    public class ServerComparerEngine
    {
        #region Private members

        private string m_connectionStringMaster = null, m_connectionStringTarget = null;
        private SM.Loader m_laderMaster, m_laderTarget;

        /// <summary>
        /// Gets or sets the comparison options.
        /// </summary>
        /// <value>
        /// The comparison options.
        /// </value>
        public ComparisonOptions Options { get; set; } = new ComparisonOptions();

        #endregion

        public ServerComparerEngine(string connectionStringMaster, string connectionStringTarget)
        {
            m_connectionStringMaster = connectionStringMaster;
            m_connectionStringTarget = connectionStringTarget;
            // The connection-string constructor builds both loaders with LoadAllProperties; the
            // other constructor takes loaders that were built elsewhere.
            m_laderMaster = new SelsaRen.Common.ServerLoader.Loader(m_connectionStringMaster, ServerLoader.DefaultInitFieldsBehaviour.LoadAllProperties);
            m_laderTarget = new SelsaRen.Common.ServerLoader.Loader(m_connectionStringTarget, ServerLoader.DefaultInitFieldsBehaviour.LoadAllProperties);
        }

        public ServerComparerEngine(SM.Loader master, SM.Loader target)
        {
            m_laderMaster = master;
            m_laderTarget = target;
        }

        #region Compare methods

        /// <summary>
        /// Gets the compare results.
        /// </summary>
        /// <value>
        /// The compare results.
        /// </value>
        public List<ComparedObject> CompareResult { get; private set; }

        /// <summary>
        /// Performs the server compare and generates a list of compare results.
        /// </summary>
        public void Compare()
        {
            ServerComparer CompareRootObject = new ServerComparer();
            Options.Engine = this;
            // A new CompareResultset is made on each call, so entries from an earlier Compare are
            // not added to again; CompareResult stays null until Compare has run.
            Options.Resultset = new CompareResultset(this);
            CompareResult = CompareRootObject.CompareServers(m_laderMaster, m_laderTarget, Options);
        }

        #endregion

        #region Events

        public delegate void ComparisonProgressEventHandler(ServerComparerEngine sender, ComparisonProgressEvent e);
        public event ComparisonProgressEventHandler OnCompareProgress;

        /// <summary>
        /// Raises OnCompareProgress only when a handler is attached; with none, the call does
        /// nothing.
        /// </summary>
        internal void NotifyCompareProgress(ComparedObject obj)
        {
            if (OnCompareProgress != null)
            {
                OnCompareProgress(this, new ComparisonProgressEvent(obj));
            }
        }

        public delegate void ExceptionEventHandler(Exception ex);
        public event ExceptionEventHandler OnException;

        /// <summary>
        /// Same pattern as NotifyCompareProgress, but handlers get only the exception, without the
        /// engine as sender.
        /// </summary>
        internal void NotifyException(Exception ex)
        {
            if (OnException != null)
            {
                OnException(ex);
            }
        }

        #endregion
    }
}
