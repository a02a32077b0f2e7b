using System;

namespace SelsaRen.Common.Extensibility.Windows
{
    /// <summary>
    /// Provides data for the before query execution event.
    /// </summary>
    public class BeforeQueryExecutionEventArgs : EventArgs
    {
        /// <summary>
        /// Indicates whether query is cancelled
        /// </summary>
        public bool IsCancel { get; set; }
    }
}
