using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Data about package load task progress
    /// </summary>
    public class LoadingEventArgs : EventArgs
    {
        /// <summary>
        /// Set by the constructor or the public setter; the getter only reads the field.
        /// </summary>
        bool canceled;

        internal LoadingEventArgs()
        {
        }

        /// <summary>
        /// The default constructor leaves Canceled false, so this overload is the one used to
        /// report a cancelled load.
        /// </summary>
        internal LoadingEventArgs(bool canceled)
        {
            this.canceled = canceled;
        }

        /// <summary>
        /// Indicates whether the asynchronous was canceled.
        /// </summary>
        public bool Canceled
        {
            get { return canceled; }
            set { canceled = value; }
        }
    }
}
