/*
 * Event data that carries one settable cancel flag for event handlers.
 */
using System;

namespace SelsaRen.Common.Extensibility.Windows
{
    public class BeforeQueryExecutionEventArgs : System.EventArgs
    {
        /// <summary>
        /// Starts false until a handler assigns true.
        /// </summary>
        public bool IsCancel { get; set; } = false;
    }
}
