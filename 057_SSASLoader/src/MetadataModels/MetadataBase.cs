/*
 * Shared identity and timestamp properties, inherited here by ServerMetadata, ServerRoleMetadata
 * and TraceMetadata.
 */
using System;

namespace SSASLoader.MetadataModels
{
    public class MetadataBase
    {
        public DateTime CreatedTimestamp { get; set; }
        public string Description { get; set; }
        public string Id { get; set; }
        public bool IsLoaded { get; set; }
        public DateTime LastSchemaUpdate { get; set; }
    }
}
