/*
 * Binding that refers to a measure by its Id.
 */
namespace SSASLoader.MetadataModels.Server.Other.Binding.MeasureBinding
{
    public class MeasureBindingMetadata : BindingMetadata
    {
        public string MeasureId { get; set; }
    }
}
