/*
 * Proactive caching binding whose only added field is a refresh interval stored as a TimeSpan.
 */
using System;

namespace SSASLoader.MetadataModels.Server.Other.Binding.ProactiveCachingIncrementalProcessingBinding
{
    public class ProactiveCachingIncrementalProcessingBindingMetadata : BindingMetadata
    {
        public TimeSpan RefreshInterval { get; set; }
    }
}
