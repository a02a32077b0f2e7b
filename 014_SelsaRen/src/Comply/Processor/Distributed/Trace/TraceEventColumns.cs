using System.Collections.Generic;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared;
using System.Data.SqlClient;

namespace SelsaRen.Comply.Processor.Distributed.Trace
{
    /// <summary>
    /// Static class to define audit trace event columns for events. Use <see cref="TraceManager"/> to use this information.
    /// </summary>
    public static class TraceEventColumns
    {
        static TraceEventColumns()
        {
            // The map starts empty; TraceManager reads the columns per event from it.
            ColumnsPerEvent = new Dictionary<TraceEventId, TraceColumnId[]>();
        }

        /// <summary>
        /// Collection of trace column ids per event id
        /// </summary>
        internal static Dictionary<TraceEventId, TraceColumnId[]> ColumnsPerEvent;
    }
}
