/*
 * Binding that refers to a calculated measure by its name.
 */
namespace SSASLoader.MetadataModels.Server.Other.Binding.CalculatedMeasureBinding
{
    public class CalculatedMeasureBindingMetadata : BindingMetadata
    {
        public string MeasureName { get; set; }
    }
}
