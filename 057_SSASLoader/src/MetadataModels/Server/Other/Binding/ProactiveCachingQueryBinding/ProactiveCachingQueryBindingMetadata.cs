/*
 * Query-based proactive caching binding that carries only a TimeSpan refresh interval.
 */
using System;

namespace SSASLoader.MetadataModels.Server.Other.Binding.ProactiveCachingQueryBinding
{
    public class ProactiveCachingQueryBindingMetadata : BindingMetadata
    {
        public TimeSpan RefreshInterval { get; set; }
    }
}
