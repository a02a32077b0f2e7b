/*
 * Binding identified by a table Id and a column Id.
 */
namespace SSASLoader.MetadataModels.Server.Other.Binding.ColumnBinding
{
    public class ColumnBindingMetadata : BindingMetadata
    {
        public string ColumnId { get; set; }
        public string TableId { get; set; }
    }
}
