/*
 * Binding that refers only to a cube dimension Id.
 */
using SSASLoader.MetadataModels.Server.Other.Binding;

namespace SSASLoader.MetadataModels.Server.Other
{
    public class MeasureGroupDimensionBindingMetadata : BindingMetadata
    {
        public string CubeDimensionId { get; set; }
    }
}
