/*
 * Binding to a measure group, keyed by cube and measure group Ids. It carries a data source Id, a
 * filter string, a persistence type, and a refresh policy with its TimeSpan interval.
 */
using System;
using SSASLoader.MetadataEnums;

namespace SSASLoader.MetadataModels.Server.Other.Binding.MeasureGroupBinding
{
    public class MeasureGroupBindingMetadata : BindingMetadata
    {
        public string CubeId { get; set; }
        public string DataSourceId { get; set; }
        public string Filter { get; set; }
        public string MeasureGroupId { get; set; }
        public PersistenceTypeMetadata Persistence { get; set; }
        public TimeSpan RefreshInterval { get; set; }
        public RefreshPolicyMetadata RefreshPolicy { get; set; }
    }
}
