/*
 * Binding that refers to a table by its Id and nothing more.
 */
namespace SSASLoader.MetadataModels.Server.Other.Binding.RowBinding
{
    public class RowBindingMetadata : BindingMetadata
    {
        public string TableId { get; set; }
    }
}
