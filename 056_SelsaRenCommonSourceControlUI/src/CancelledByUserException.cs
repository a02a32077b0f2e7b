using System;

namespace SelsaRen.Common.SourceControl.UI
{
    /// <summary>
    /// This exceptions denotes an action that involves user confirmation on using a feature
    /// </summary>
    public class CancelledByUserException : Exception
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public CancelledByUserException() : base("Operation was cancelled by user.")
        {
        }
    }
}
