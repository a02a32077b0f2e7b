/*
 * Binding that refers to a cube dimension by its Id.
 */
namespace SSASLoader.MetadataModels.Server.Other.Binding.MeasureGroupDimensionBinding
{
    public class MeasureGroupDimensionBindingMetadata : BindingMetadata
    {
        public string CubeDimensionId { get; set; }
    }
}
