/*
 * Binding to a cube dimension by cube and cube-dimension Ids, with a data source Id and a filter
 * string.
 */
namespace SSASLoader.MetadataModels.Server.Other.Binding.CubeDimensionBinding
{
    public class CubeDimensionBindingMetadata : BindingMetadata
    {
        public string CubeDimensionId { get; set; }
        public string CubeId { get; set; }
        public string DataSourceId { get; set; }
        public string Filter { get; set; }
    }
}
