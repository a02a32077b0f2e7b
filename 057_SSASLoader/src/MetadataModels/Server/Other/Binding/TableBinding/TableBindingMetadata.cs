/*
 * Binding to a database table, given by schema name and table name, under a data source Id.
 */
namespace SSASLoader.MetadataModels.Server.Other.Binding.TableBinding
{
    public class TableBindingMetadata : BindingMetadata
    {
        public string DataSourceId { get; set; }
        public string DbSchemaName { get; set; }
        public string DbTableName { get; set; }
    }
}
