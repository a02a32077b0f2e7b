using System;

namespace SelsaRen.Comply.Shared.Event
{
    /// <summary>
    /// Type of event source
    /// </summary>
    public enum EventSources
    {
        /// <summary>
        /// Trace is 0 and thus the default value of an unset field.
        /// </summary>
        Trace,
        Internal,
        BeforeAfter,
    }
}
