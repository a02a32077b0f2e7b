/*
 * Proactive caching configuration: an enabled flag, aggregation storage and online mode enums, and
 * four TimeSpan settings for latency, silence, silence override and forced rebuild intervals.
 */
using System;
using SSASLoader.MetadataEnums;

namespace SSASLoader.MetadataModels.Server.Other
{
    public class ProactiveCachingMetadata
    {
        public ProactiveCachingAggregationStorageMetadata AggregationStorage { get; set; }
        public bool Enabled { get; set; }
        public TimeSpan ForceRebuildInterval { get; set; }
        public TimeSpan Latency { get; set; }
        public ProactiveCachingOnlineModeMetadata OnlineMode { get; set; }
        public TimeSpan SilenceInterval { get; set; }
        public TimeSpan SilenceOverrideInterval { get; set; }
    }
}
