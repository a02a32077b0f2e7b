/*
 * Trace model: audit and auto-restart flags, a started flag, a stop time, the list of events, and
 * XML filter and XEvent nodes. It also holds the log file name, size, append and rollover
 * settings, and a back-reference to its ServerMetadata, whose Traces getter produces lists of
 * these by mapping.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using SSASLoader.MetadataModels.Server.Trace.TraceEvent;

namespace SSASLoader.MetadataModels.Server.Trace
{
    public class TraceMetadata : MetadataBase
    {
        public bool Audit { get; set; }
        public bool AutoRestart { get; set; }
        public List<TraceEventMetadata> Events { get; set; }
        public XmlNode Filter { get; set; }
        public bool IsStarted { get; set; }
        public bool LogFileAppend { get; set; }
        public string LogFileName { get; set; }
        public bool LogFileRollover { get; set; }
        public long LogFileSize { get; set; }
        public string Name { get; set; }
        public ServerMetadata Parent { get; set; }
        public DateTime StopTime { get; set; }
        public XmlNode XEvent { get; set; }
    }
}
