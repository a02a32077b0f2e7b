/*
 * Binding to a dimension through a data source Id. It also holds a persistence type, a refresh
 * policy and a refresh interval stored as a TimeSpan.
 */
using System;
using SSASLoader.MetadataEnums;

namespace SSASLoader.MetadataModels.Server.Other.Binding.DimensionBinding
{
    public class DimensionBindingMetadata : BindingMetadata
    {
        public string DataSourceId { get; set; }
        public string DimensionId { get; set; }
        public PersistenceTypeMetadata Persistence { get; set; }
        public TimeSpan RefreshInterval { get; set; }
        public RefreshPolicyMetadata RefreshPolicy { get; set; }
    }
}
