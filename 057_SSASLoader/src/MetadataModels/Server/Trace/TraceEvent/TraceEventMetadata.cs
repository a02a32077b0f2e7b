/*
 * Pairs a trace event class with its list of trace columns.
 */
using System.Collections.Generic;
using SSASLoader.MetadataEnums;

namespace SSASLoader.MetadataModels.Server.Trace.TraceEvent
{
    public class TraceEventMetadata
    {
        public List<TraceColumnMetadata> Columns { get; set; }
        public TraceEventClassMetadata EventId { get; set; }
    }
}
