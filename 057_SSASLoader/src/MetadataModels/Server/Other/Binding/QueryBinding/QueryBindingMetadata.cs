/*
 * Binding that holds a query definition string and a data source Id.
 */
namespace SSASLoader.MetadataModels.Server.Other.Binding.QueryBinding
{
    public class QueryBindingMetadata : BindingMetadata
    {
        public string DataSourceId { get; set; }
        public string QueryDefinition { get; set; }
    }
}
