using SSASLoader.MetadataModels.Server.Other.Binding;

namespace SSASLoader.MetadataModels.Server.Other
{
    public class DataSourceViewBindingMetadata : BindingMetadata
    {
        public string DataSourceViewId { get; set; }
    }
}
