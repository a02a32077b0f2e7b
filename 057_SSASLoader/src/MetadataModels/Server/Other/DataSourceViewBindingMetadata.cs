/*
 * Binding that names a data source view by Id and by name, together with its data source Id.
 */
using SSASLoader.MetadataModels.Server.Other.Binding;

namespace SSASLoader.MetadataModels.Server.Other
{
    public class DataSourceViewBindingMetadata : BindingMetadata
    {
        public string DataSourceId { get; set; }

        public string Name { get; set; }

        public string DataSourceViewId { get; set; }
    }
}
