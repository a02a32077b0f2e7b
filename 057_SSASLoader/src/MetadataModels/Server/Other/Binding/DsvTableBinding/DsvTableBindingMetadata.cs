/*
 * Binding to a table inside a data source view, with an enum saying how its data is embedded.
 */
using SSASLoader.MetadataEnums;

namespace SSASLoader.MetadataModels.Server.Other.Binding.DsvTableBinding
{
    public class DsvTableBindingMetadata : BindingMetadata
    {
        public DataEmbeddingStyleMetadata DataEmbeddingStyle { get; set; }
        public string DataSourceViewId { get; set; }
        public string TableId { get; set; }
    }
}
