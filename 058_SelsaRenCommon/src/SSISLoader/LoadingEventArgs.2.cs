using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// The loading event arguments.
    /// </summary>
    public class LoadingEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        /// Lets a handler report back that loading should stop; the raiser reads this after the
        /// handlers return.
        /// </summary>
        private bool canceled;
        #endregion

        #region Constructors

        internal LoadingEventArgs()
        {

        }
        /// <summary>
        /// Sets the starting value of Canceled; the parameterless constructor starts it as false.
        /// </summary>
        internal LoadingEventArgs(bool canceled)
        {
            this.canceled = canceled;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the canceled property.
        /// </summary>
        public bool Canceled
        {
            get { return this.canceled; }
            set { this.canceled = value; }
        }
        #endregion
    }
}
